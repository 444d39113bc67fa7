/*
 * A shared dialog. OnShowDialog sets the message, shows No only for DO_YES_NO, keeps the callback
 * and shows the panel. Either button hides it and passes RS_YES or RS_NO to that callback.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoSingleton<Dialog> {
	public Text message;
	public GameObject yesButton;
	public GameObject noButton;

	private Action<ResultOption> callback;

	private void Awake() {
		yesButton.GetComponent<Button>().onClick.AddListener(() => OnResult(ResultOption.RS_YES));
		noButton.GetComponent<Button>().onClick.AddListener(() => OnResult(ResultOption.RS_NO));
	}

	public void OnShowDialog(string _message, DialogOption _option, Action<ResultOption> _callback) {
		message.text = _message;
		noButton.SetActive(_option == DialogOption.DO_YES_NO);
		callback = _callback;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides first, so that a dialog which the callback opens stays up.
	/// </summary>
	private void OnResult(ResultOption _rs) {
		gameObject.SetActive(false);
		callback(_rs);
	}
}
