/*
 * Walks the list bank menu through filling its boxes, a paid surprise, undo, an empty category,
 * and closing and reopening. The coin balance is set through PlayerPrefs between steps.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ListBankTests : Play {
	[Fact]
	public void ListBanksMenuFillsItsBoxesSurprisesForCoinsAndUndoes() {
		Do("tap Play", "wait 1", "tap anna", "tap ListC00001", "wait 1");
		Transform[] boxes = ListPositionCtrl.Instance.transform.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "hair1", "hair3", "hair2" }, boxes.Select(x => x.GetComponent<Image>().sprite.name));
		// The numbering of the boxes follows their order, 1 to 3.
		Assert.Equal(new[] { "1", "2", "3" }, boxes.Select(x => x.GetComponentInChildren<Text>().text));

		Do("tap ListC00006", "wait 1", "tap ListSurprise");
		// With no coins the surprise puts nothing on.
		Assert.False(Character.IsComponentInCharacterWithID("C00006"));
		PlayerPrefs.SetInt("Coin", 10);
		Do("tap ListSurprise");
		Assert.True(Character.IsComponentInCharacterWithID("C00006"));
		// The surprise costs all 10 coins.
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		Do("tap ListUndo");
		Assert.False(Character.IsComponentInCharacterWithID("C00006"));
		PlayerPrefs.SetInt("Coin", 10);
		Do("tap ListSurprise", "tap bella", "tap ListUndo");
		// An undo after switching character keeps bella's defaults rather than taking anything
		// off.
		Assert.Equal(new[] { "CD0103", "CD0702", "CD0801", "CD0302", "CD0503" }, Worn());

		ListBank.Instance.AddListComponentDetails("C00011");
		Do("wait 1");
		Assert.Equal(0, ListPositionCtrl.Instance.transform.childCount);

		Do("tap ListC00001", "wait 1", "tap ListClose");
		Assert.False(ListBank.Instance.gameObject.activeSelf);
		Do("tap ListOpen");
		Assert.True(ListBank.Instance.gameObject.activeSelf);
		// Reopening the menu shows no boxes until a category is chosen.
		Assert.Equal(0, ListPositionCtrl.Instance.transform.childCount);
	}
}
