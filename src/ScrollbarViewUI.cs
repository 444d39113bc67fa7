using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one status menu at a time, in order.
/// </summary>
public class ScrollbarViewUI : MonoBehaviour {
	public ItemMenuTween[] menus;

	private int index;

	/// <summary>
	/// Game play opens on the first menu, the choose-character one.
	/// </summary>
	private void OnEnable() {
		index = 0;
		transform.localPosition = Vector3.zero;
		ShowScreen();
	}

	public void AddButtons(GameObject _nextButton, GameObject _prevButton) {
		_nextButton.GetComponent<Button>().onClick.AddListener(NextScreen);
		_prevButton.GetComponent<Button>().onClick.AddListener(PrevScreen);
	}

	public void NextScreen() {
		MoveScreen(1);
	}

	public void PrevScreen() {
		MoveScreen(-1);
	}

	private void MoveScreen(int _step) {
		if (index + _step < 0 || index + _step >= menus.Length) {
			return;
		}
		menus[index].OnEndMenu();
		index += _step;
		// The menus stand side by side, one width apart; the next one starts once it is in view.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.4f, "islocal", true, "position", new Vector3(-index * GetComponent<RectTransform>().rect.width, 0, 0), "easetype", iTween.EaseType.linear, "oncomplete", "ShowScreen"));
	}

	private void ShowScreen() {
		for (int i = 0; i < menus.Length; i++) {
			menus[i].gameObject.SetActive(i == index);
		}
		menus[index].OnStartMenu();
	}
}
