using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;

	/// <summary>
	/// Found at first use, inactive objects too, and found again once that one is destroyed.
	/// Subclasses such as ItemMenuOpen keep their own Awake, so nothing waits for one here.
	/// </summary>
	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
