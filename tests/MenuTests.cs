/*
 * Steps through the play, end and save menus and checks their slides, sounds, popups and dialogs.
 * It also checks the picture files written to the test's save folder and the screenshot name
 * format.
 */
using System.IO;
using System.Text.RegularExpressions;

using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void NextAndPrevStartEachMenuAsItsTypeSays() {
		Do("tap Play", "wait 1", "tap anna", "tap Next", "wait 0.2");
		// The status menu slides in from below: y is below 0 mid-move and 0 after a second.
		Assert.True(StatusMenuY < 0);
		Do("wait 1");
		Assert.Equal(0, StatusMenuY);
		Assert.True(ItemMenu.gameObject.activeSelf);

		Do("tap C00001", "wait 1", "tap Next", "wait 1", "tap C00006", "wait 1", "tap Prev", "wait 1");
		Assert.Contains("PlayMenu1", Screen);
		// Going back a menu, and forward again, leaves no category toggle on.
		Assert.DoesNotContain("(on)", Screen);
		Do("tap Next", "wait 1");
		Assert.DoesNotContain("(on)", Screen);

		Do("tap Prev", "wait 1", "tap Prev", "wait 1");
		Assert.Contains("ChooseCharacterMenu", Screen);
		Assert.False(Character.gameObject.activeSelf);
		Assert.False(ItemMenu.gameObject.activeSelf);
	}

	[Fact]
	public void TheEndPlaysTheMagicShowsTheAnimationAndTheAdsPopupOnlyOnce() {
		Do("tap Play", "wait 1", "tap anna", "tap Next", "wait 1", "tap Next", "wait 1");
		Assert.Contains("sound: magic", Printed("tap Next", "wait 1"));
		Assert.False(ItemMenu.gameObject.activeSelf);
		Assert.Contains("EndAnimation", Screen);
		Assert.Contains("UnlockAdsPopup", Screen);

		// After the popup has been closed, returning to the end menu does not show it again.
		Do("tap Close", "tap Prev", "wait 1", "tap Next", "wait 1");
		Assert.DoesNotContain("UnlockAdsPopup", Screen);
	}

	[Fact]
	public void SavingWritesNumberedPicturesAndAsksBeforeSavingAgain() {
		ToEndMenu();
		Do("tap Close", "tap Save", "wait 0.2");
		Assert.True(StatusMenuY < 0);
		Do("wait 1");
		Assert.True(File.Exists(Path.Combine(saveFolder, "Screen0.PNG")));
		Assert.Contains("Save your picture success!", Screen);

		Do("tap Yes", "tap Save");
		Assert.Contains("Your picture already exists!", Screen);
		Do("tap Yes", "wait 1");
		// Confirming the already-exists question writes the next number, Screen1.
		Assert.True(File.Exists(Path.Combine(saveFolder, "Screen1.PNG")));

		NewStart();
		ToEndMenu();
		Do("tap Save", "wait 1");
		// The number goes on at Screen2 after a restart, since the save folder is kept.
		Assert.True(File.Exists(Path.Combine(saveFolder, "Screen2.PNG")));
	}

	[Fact]
	public void SharingHandsThePictureToTheShareSheet() {
		ToEndMenu();
		string printed = Printed("tap Share", "wait 1");
		// The printed share line joins the picture path and the three GameConfig strings with " |
		// ".
		Assert.Contains("share: " + Path.Combine(saveFolder, "Share.PNG") + " | " + GameConfig.SHARE_SUBJECT + " | " + GameConfig.SHARE_TITLE + " | " + GameConfig.SHARE_MESSAGE, printed);
		Assert.DoesNotContain("Dialog", Screen);

		Do("tap Save", "wait 1", "tap Yes", "tap Share", "tap No", "tap Prev", "wait 1", "tap Next", "wait 1", "tap Save", "wait 1");
		// After leaving and returning to the end menu, a new save writes Screen2 with the success
		// message, not the already-exists question.
		Assert.True(File.Exists(Path.Combine(saveFolder, "Screen2.PNG")));
		Assert.Contains("Save your picture success!", Screen);
	}

	[Fact]
	public void HomeAsksToSaveAnUnsavedPictureAndPutsTheFirstBackgroundBack() {
		OpenCategory("C00010");
		Do("tap Item 2", "tap Next", "wait 1", "tap Close", "tap Home");
		Assert.Contains("Do you want to save your picture?", Screen);
		Do("tap Yes", "wait 1");
		Assert.True(File.Exists(Path.Combine(saveFolder, "Screen0.PNG")));
		Assert.Contains("EndMenu", Screen);

		Do("tap Yes", "tap Home");
		// Home resets the background to background1 even after C00010's second background was
		// chosen.
		Assert.Equal("background1", BackgroundSprite);
		Assert.Contains("StartScreen", Screen);
		Assert.DoesNotContain("GamePlay", Screen);
		Assert.False(Character.gameObject.activeSelf);
	}

	[Fact]
	public void HomeGoesHomeWithoutSavingOnNo() {
		ToEndMenu();
		Do("tap Close", "tap Home", "tap No");
		Assert.Contains("StartScreen", Screen);
		Assert.DoesNotContain("GamePlay", Screen);
		// Answering No goes home without writing any picture.
		Assert.False(File.Exists(Path.Combine(saveFolder, "Screen0.PNG")));
	}

	[Fact]
	public void TheScreenShotNameHoldsTheSizeAndTheTime() {
		// The expected name is saveFolder/screen_WIDTHxHEIGHT_yyyy-MM-dd_HH-mm-ss.png, with width
		// and height 1080 and 1920.
		Assert.Matches("^" + Regex.Escape(saveFolder) + @"/screen_1080x1920_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.png$", ItemMenuTween.ScreenShotName(1080, 1920));
	}
}
