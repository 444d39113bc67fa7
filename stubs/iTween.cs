// Small working replacement of the iTween plug-in: the linear local move that the game asks for.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear
	}

	private bool moving;
	private Vector3 from;
	private Vector3 to;
	private float time;
	private float elapsed;
	private string oncomplete;

	public static Hashtable Hash(params object[] _args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < _args.Length; i += 2) {
			hash[_args[i]] = _args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Replaces the move running on the target. Every caller moves in local space ("islocal" true).
	/// </summary>
	public static void MoveTo(GameObject _target, Hashtable _args) {
		iTween tween = _target.GetComponent<iTween>() ?? _target.AddComponent<iTween>();
		tween.moving = true;
		tween.from = _target.transform.localPosition;
		tween.to = (Vector3)_args["position"];
		tween.time = (float)_args["time"];
		tween.elapsed = 0;
		tween.oncomplete = (string)_args["oncomplete"];
	}

	public static void Stop(GameObject _target) {
		iTween tween = _target.GetComponent<iTween>();
		if (tween != null) {
			tween.moving = false;
		}
	}

	private void Update() {
		if (!moving) {
			return;
		}
		elapsed += Host.frameTime;
		transform.localPosition = Vector3.Lerp(from, to, System.Math.Min(1, elapsed / time));
		if (elapsed >= time) {
			moving = false;
			if (oncomplete != null) {
				SendMessage(oncomplete);
			}
		}
	}
}
