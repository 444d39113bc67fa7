/*
 * A popup with a title and a message. The Unlock button runs the action last passed to
 * OnShowDialog, and Close calls OnHideDialog.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class UnlockPopup : MonoSingleton<UnlockPopup> {
	public Text title;
	public Text message;
	public GameObject unlockButton;

	private Action onUnlock;

	private void Awake() {
		unlockButton.GetComponent<Button>().onClick.AddListener(() => onUnlock());
	}

	public void OnShowDialog(string _title, string _message, Action _onUnlock) {
		title.text = _title;
		message.text = _message;
		onUnlock = _onUnlock;
		gameObject.SetActive(true);
	}

	public void OnHideDialog() {
		gameObject.SetActive(false);
	}
}
