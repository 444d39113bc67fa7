using UnityEngine;

/// <summary>
/// A part worn by the character.
/// </summary>
public class ComponentObject : MonoBehaviour {
	public string componentID;
	public string componentDetailID;
}
