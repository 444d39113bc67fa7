/*
 * Holds the end animation object and shows it on request.
 */
using UnityEngine;

public class GameController : MonoSingleton<GameController> {
	public GameObject endAnimation;

	public void OnShowAnimation() {
		endAnimation.SetActive(true);
	}
}
