/// <summary>
/// The coin shop's panel; its close button hides it. Buying is the billing service's.
/// </summary>
public class ShopPopup : MonoSingleton<ShopPopup> {
	public void OnShowDialog() {
		gameObject.SetActive(true);
	}
}
