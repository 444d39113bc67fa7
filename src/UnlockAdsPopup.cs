/// <summary>
/// Its close button hides it.
/// </summary>
public class UnlockAdsPopup : MonoSingleton<UnlockAdsPopup> {
	public void OnShowDialog() {
		gameObject.SetActive(true);
	}
}
