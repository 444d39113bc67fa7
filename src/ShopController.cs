using UnityEngine;

public class ShopController : MonoSingleton<ShopController> {
	/// <summary>
	/// Takes the coins when the saved balance covers them; otherwise changes nothing.
	/// </summary>
	public bool UseCoin(int _coin) {
		int coin = PlayerPrefs.GetInt("Coin");
		if (coin < _coin) {
			return false;
		}
		PlayerPrefs.SetInt("Coin", coin - _coin);
		PlayerPrefs.Save();
		return true;
	}
}
