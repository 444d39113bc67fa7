/*
 * Drives the dressing screens through Play's tap, wait and drag commands and checks the
 * character's worn details, the item panel's slide and order, undo and dragging. Each step that
 * starts a move is followed by a wait so the tween has finished before the assertion.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressingTests : Play {
	private static readonly string[] annaBaseline = { "CD0101", "CD0201", "CD0301", "CD0401", "CD0501" };

	[Fact]
	public void ChoosingACharacterDressesItInItsDefaultsAsTheBaseline() {
		OpenCategory("C00001");
		Do("tap Item 2", "tap Prev", "wait 1");
		Assert.Contains("anna [anna]", Screen);
		Do("tap bella");
		Assert.Equal("bella", Character.GetComponent<Image>().sprite.name);
		Assert.Equal(new[] { "CD0103", "CD0702", "CD0801", "CD0302", "CD0503" }, Worn());
		// Three Next taps reach the end menu, where Replay undoes. Bella's defaults survive it, so
		// choosing a character resets the baseline rather than adding to the history.
		Do("tap Next", "wait 1", "tap Next", "wait 1", "tap Next", "wait 1", "tap Replay");
		Assert.Equal(new[] { "CD0103", "CD0702", "CD0801", "CD0302", "CD0503" }, Worn());
	}

	[Fact]
	public void OpeningACategorySlidesThePanelOutAndInWithItsItemsUnlockedFirst() {
		OpenCategory("C00001");
		Assert.Equal(0, ItemMenu.transform.localPosition.x);
		Transform[] items = ItemMenu.contentPanel.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "hair1", "hair3", "hair2" }, items.Select(x => x.GetComponent<Image>().sprite.name));
		// Only hair2 has a child, and it is listed last, after the two childless items.
		Assert.Equal(new[] { 0, 0, 1 }, items.Select(x => x.childCount));
		Assert.True(ItemMenu.surpriseButton.activeSelf);

		// Tapping the open category again leaves the panel in place and keeps the same item
		// objects instead of rebuilding them.
		Do("tap C00001", "wait 0.2");
		Assert.Equal(0, ItemMenu.transform.localPosition.x);
		Assert.Same(items[0], ItemMenu.contentPanel.GetChild(0));

		// After 0.2 of a second the panel is still partway through its slide, so x is above 0.
		Do("tap C00002", "wait 0.2");
		Assert.True(ItemMenu.transform.localPosition.x > 0);

		ItemMenu.AddListComponentDetails("C00011");
		Do("wait 1");
		Assert.False(ItemMenu.gameObject.activeSelf);
	}

	[Fact]
	public void PickingAnItemWearsItOnceAndABackgroundChangesTheBackground() {
		OpenCategory("C00001");
		Do("tap Item 2");
		Assert.Equal("CD0103", Character.GetComponentInCharacterWithID("C00001").componentDetailID);
		Do("tap Item 2");
		// Picking the worn item a second time adds nothing to the history.
		Assert.Single(ItemMenu.componentDetailHistory);

		// C00010 is listed only on the second play menu, which is reached with Next.
		Do("tap Next", "wait 1", "tap C00010", "wait 1", "tap Item 2");
		Assert.Equal("background2", BackgroundSprite);
	}

	[Fact]
	public void TheMouthAndTheMouthPairTakeEachOtherOff() {
		OpenCategory("C00008");
		Do("tap Item");
		Assert.Equal(new[] { "CD0101", "CD0301", "CD0401", "CD0501", "CD0801", "CD0702" }, Worn());

		Do("tap Prev", "wait 1", "tap C00002", "wait 1", "tap Item");
		Assert.Equal(new[] { "CD0101", "CD0301", "CD0401", "CD0501", "CD0201" }, Worn());
	}

	[Fact]
	public void UndoBringsBackTheOutfitBeforeTheLastChangeAndStopsAtTheBaseline() {
		OpenCategory("C00001");
		Do("tap Item 2", "tap Next", "wait 1", "tap C00007", "wait 1", "tap Item", "tap Next", "wait 1");

		Do("tap Replay");
		// There are two changes (hair, then C00007). The first undo removes the C00007 change, and
		// the later two return to the baseline and then stop there.
		Assert.Equal(new[] { "CD0103", "CD0201", "CD0301", "CD0401", "CD0501" }, Worn().OrderBy(x => x));
		Do("tap Replay", "tap Replay");
		Assert.Equal(annaBaseline, Worn().OrderBy(x => x));
	}

	[Fact]
	public void TheCharacterDragsOnlyWhileTheItemMenuIsActive() {
		Do("tap Play", "wait 1", "tap anna", "drag 5 5");
		Assert.Equal(0, Character.transform.localPosition.x);
		Do("tap Next", "wait 1", "drag 10 20");
		Assert.Equal(20, Character.transform.localPosition.y);
		Do("tap Next", "wait 1", "tap Next", "wait 1", "drag 10 20");
		Assert.Equal(20, Character.transform.localPosition.y);
	}
}
