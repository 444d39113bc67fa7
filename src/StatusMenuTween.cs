/*
 * Slides its panel with iTween over 0.4 seconds, between its Awake position and one panel height
 * below it. A down move may carry a callback, which runs when the slide ends.
 */
using System;

using UnityEngine;

public class StatusMenuTween : MonoBehaviour {
	private Vector3 positionUp;
	private Action onMoveDownComplete;

	private void Awake() {
		positionUp = transform.localPosition;
	}

	public void OnMoveUp() {
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.4f, "islocal", true, "position", positionUp, "easetype", iTween.EaseType.linear));
	}

	public void OnMoveDown() {
		OnMoveDown(null);
	}

	/// <summary>
	/// Slides the menu out of view, one height down, then calls the callback.
	/// </summary>
	public void OnMoveDown(Action _callback) {
		// A new down move replaces any pending callback, and OnMoveDown() clears it.
		onMoveDownComplete = _callback;
		// Worked example: with a height of 300 and an up position at y 0, the panel ends at y
		// -300.
		Vector3 positionDown = new Vector3(positionUp.x, positionUp.y - GetComponent<RectTransform>().rect.height, positionUp.z);
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.4f, "islocal", true, "position", positionDown, "easetype", iTween.EaseType.linear, "oncomplete", "OnMoveDownComplete"));
	}

	private void OnMoveDownComplete() {
		if (onMoveDownComplete != null) {
			onMoveDownComplete();
		}
	}
}
