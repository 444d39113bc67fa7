/*
 * Drives one menu panel of the game's UI. On Awake it gives the next and previous buttons to the
 * scroll view, hooks up the save, share, replay and home buttons, and restores the screenshot
 * counter from PlayerPrefs. OnStartMenu turns other singleton menus on or off according to
 * itemMenuType, then slides the status menu up. Saving and sharing follow one path: a click passes
 * CaptureScreenShot to statusMenuTween.OnMoveDown, and that callback starts the OnSaveImage
 * coroutine, which writes the PNG. The saveComplete and sharing flags carry state between the
 * click handlers, the dialog callbacks and that coroutine.
 */
using System.Collections;
using System.IO;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

/*
 * 
 * Script này lưu trữ the dependency giữa ui và hiệu ứng animation
 * 
 * */

public class ItemMenuTween : MonoBehaviour
{
	/// <summary>
	/// Optional. When it is unassigned, OnStartMenu and OnEndMenu skip it, and the save and share
	/// clicks start no capture, because CaptureScreenShot is only reached as its OnMoveDown
	/// callback.
	/// </summary>
	public StatusMenuTween statusMenuTween;

	public ScrollbarViewUI scrollbarView;

	public GameObject nextButton;
	public GameObject prevButton;
	public GameObject saveButton;
	public GameObject replayButton;
	public GameObject reloadPopup;
	public GameObject homeButton;

	public GameObject shareButton;

	public GameObject gameStart;
	public GameObject gamePlay;

	public ItemMenuType itemMenuType;
	/// <summary>
	/// Number used in the next Screen file name. It is read in Awake and incremented and stored
	/// after every capture, shared ones included.
	/// </summary>
	private int imageIndex;
	/// <summary>
	/// Becomes true once a non-shared capture starts. The next save then asks before writing again,
	/// and the home button leaves without the save prompt. It is reset when a TM_GAME_END menu
	/// starts.
	/// </summary>
	private bool saveComplete = false;
	private bool sharing = false;

	/// <summary>
	/// Size used by OnTakeAPhoto, taken from the screen when the component is created, so later
	/// resolution changes are not seen.
	/// </summary>
	private int resWidth = Screen.width;
	private int resHeight = Screen.height;

	private void Awake() {
		AddButtonsToScrollView();

		// With no stored ImageIndex, the first file is Screen0.PNG.
		imageIndex = PlayerPrefs.HasKey("ImageIndex") == true ? PlayerPrefs.GetInt("ImageIndex") : 0;
	}

	public void OnStartMenu() {
		// TM_SL_CHARACTER hides the character and the item menu and re-runs the character chooser.
		// TM_GAME_END plays the end animation. TM_GAME_PLAY_1 and every other type show the item
		// menu with all toggles of the child ToggleGroup turned off.
		if (itemMenuType.Equals(ItemMenuType.TM_SL_CHARACTER)) {
			MonoSingleton<ItemMenuOpen>.Instance.character.gameObject.SetActive(false);
			MonoSingleton<ItemMenuOpen>.Instance.DeActive();
			MonoSingleton<ChooseCharacter>.Instance.OnEnable();
		}
		else if (itemMenuType.Equals(ItemMenuType.TM_GAME_END)) {
			saveComplete = false;
			MonoSingleton<SoundController>.Instance.MagicSound();
			MonoSingleton<ItemMenuOpen>.Instance.DeActive();
			MonoSingleton<GameController>.Instance.OnShowAnimation();

			// The unlock popup shows only while the FirstCharacter key is absent, and the key is
			// written right after it, so it appears once.
			if (PlayerPrefs.HasKey("FirstCharacter") == false) {
				MonoSingleton<UnlockAdsPopup>.Instance.OnShowDialog();
				PlayerPrefs.SetInt("FirstCharacter", 1);
				PlayerPrefs.Save();
			}
		}
        else if (itemMenuType.Equals(ItemMenuType.TM_GAME_PLAY_1))
        {
            Debug.Log("Da vao day");
            MonoSingleton<ItemMenuOpen>.Instance.Active();
            GetComponentInChildren<ToggleGroup>().SetAllTogglesOff();
        }
        else {
			MonoSingleton<ItemMenuOpen>.Instance.Active();
			GetComponentInChildren<ToggleGroup>().SetAllTogglesOff();
		}

		if (statusMenuTween) {
			statusMenuTween.OnMoveUp();
		}
	}

	public void OnEndMenu() {
		if (statusMenuTween) {
			statusMenuTween.OnMoveDown();
		}
	}

	public void OnNextMenuShow() {
		scrollbarView.NextScreen();
	}

	private void AddButtonsToScrollView() {
		scrollbarView.AddButtons(nextButton, prevButton);

		if (saveButton != null) {
			saveButton.GetComponent<Button>().onClick.AddListener(OnSaveImageClickHandle);
		}

		if (replayButton != null) {
			replayButton.GetComponent<Button>().onClick.AddListener(OnReplayClickHandle);
		}

		if (homeButton != null) {
			homeButton.GetComponent<Button>().onClick.AddListener(OnHomeClickHandle);
		}

		if (shareButton != null) {
			shareButton.GetComponent<Button>().onClick.AddListener(OnShareClickHandle);
		}
	}

	private void OnShareClickHandle() {
		// Set before saving, so OnSaveImage writes Share.PNG and opens the share sheet instead of
		// the success dialog. OnSaveImage, or No to the "already exists" question, clears the flag.
		sharing = true;

		OnSaveImageClickHandle();
	}

	private void OnReplayClickHandle() {
		MonoSingleton<ItemMenuOpen>.Instance.ReAddComponentToCharacter();
	}

	private void OnSaveImageClickHandle() {
		if (saveComplete == true) {
			// A repeat save must be confirmed. Answering No also clears sharing, so a later plain
			// save is not sent to the share sheet.
			MonoSingleton<Dialog>.Instance.OnShowDialog("Your picture already exists!\nDo you want to save it?", DialogOption.DO_YES_NO, (ResultOption _rs) => {
				if (_rs == ResultOption.RS_YES) {
					if (statusMenuTween) {
						statusMenuTween.OnMoveDown(CaptureScreenShot);
					}
				}
				else {
					sharing = false;
				}
			});
		}
		else {
			if (statusMenuTween) {
				statusMenuTween.OnMoveDown(CaptureScreenShot);
			}
		}
    }

	/// <summary>
	/// Example: with imageIndex 3 and no sharing, it writes Screen3.PNG and stores 4. When sharing,
	/// it writes Share.PNG but still increments the counter.
	/// </summary>
	IEnumerator OnSaveImage() {
		string path = "Screen" + imageIndex + ".PNG";

		if (sharing) {
			path = "Share.PNG";
		}

		// The name is relative; the share branch below reads the file back from
		// persistentDataPath.
		Application.CaptureScreenshot(path);

		// Waits one frame, so the dialog or share sheet opened below comes after the frame being
		// captured.
		yield return null;

		PlayerPrefs.SetInt("ImageIndex", ++imageIndex);
		PlayerPrefs.Save();

		if (sharing) {
			sharing = false;

			GameConfig.ShareImage(Application.persistentDataPath + "/" + "Share.PNG", GameConfig.SHARE_SUBJECT, GameConfig.SHARE_TITLE, GameConfig.SHARE_MESSAGE); 
		}
		else {			
			MonoSingleton<Dialog>.Instance.OnShowDialog("Save your picture success!", DialogOption.DO_YES, (ResultOption _resultObject) => {
				Debug.Log("Ket qua: " + _resultObject);
			});
		}
	}

	private void OnHomeClickHandle() {
		// Unsaved work prompts first. Yes only saves and stays on this screen; No leaves the same
		// way the already-saved branch does.
		if (saveComplete == false) {
			MonoSingleton<Dialog>.Instance.OnShowDialog("Do you want to save your picture?", DialogOption.DO_YES_NO, delegate(ResultOption _rs) {
				if (_rs == ResultOption.RS_YES) {		
					OnSaveImageClickHandle();
				}
				else {
					if (gameStart != null) {
						// Resets the background to the first C00010 detail, loaded from Resources
						// at cloths/<trimmed component name>/<trimmed detail path>.
						var backgroundDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00010").FirstOrDefault();
						var component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(backgroundDC.componentID);
						string bgPath = "cloths" + "/" + component.componentName.Trim() + "/";
						bgPath = bgPath + backgroundDC.componentDetailPath.Trim();
						Sprite bg = Resources.Load<Sprite>(bgPath);

						MonoSingleton<ItemMenuOpen>.Instance.background.sprite = bg;

						gameStart.SetActive(true);
					}

					if (gamePlay != null) {
						OnEndMenu();

						MonoSingleton<ItemMenuOpen>.Instance.character.gameObject.SetActive(false);
						gamePlay.SetActive(false);
					}
				}
			});
		}
		else {
			if (gameStart != null) {
				var backgroundDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00010").FirstOrDefault();
				var component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(backgroundDC.componentID);
				string bgPath = "cloths" + "/" + component.componentName.Trim() + "/";
				bgPath = bgPath + backgroundDC.componentDetailPath.Trim();
				Sprite bg = Resources.Load<Sprite>(bgPath);

				MonoSingleton<ItemMenuOpen>.Instance.background.sprite = bg;

				gameStart.SetActive(true);
			}
			
			if (gamePlay != null) {
				OnEndMenu();

				MonoSingleton<ItemMenuOpen>.Instance.character.gameObject.SetActive(false);
				gamePlay.SetActive(false);
			}
		}
	}

	private void CaptureScreenShot() {
		// Sharing does not count as saving, so after a share the save and home prompts still
		// behave as unsaved.
		if (sharing == false) {
			saveComplete = true;
		}
		
		// The coroutine is started by name, so it must keep the name OnSaveImage.
		StartCoroutine("OnSaveImage");
	}

	/// <summary>
	/// Gives a path in persistentDataPath of the form screen_1080x1920_yyyy-MM-dd_HH-mm-ss.png for
	/// a 1080 by 1920 size.
	/// </summary>
	public static string ScreenShotName(int width, int height) {
		return string.Format("{0}/screen_{1}x{2}_{3}.png", 
			Application.persistentDataPath, 
			width, height, 
			System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}

	/// <summary>
	/// Renders Camera.main once into an off-screen RenderTexture with a 24-bit depth buffer and
	/// copies it into an RGB24 texture through RenderTexture.active. It then restores the camera
	/// target and the active texture, and writes the PNG to a ScreenShotName path.
	/// </summary>
	private void OnTakeAPhoto() {
		RenderTexture renderTexture = new RenderTexture(resWidth, resHeight, 24);
		Camera.main.targetTexture = renderTexture;
		Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		Camera.main.Render();
		RenderTexture.active = renderTexture;
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		screenShot.Apply();
		Camera.main.targetTexture = null;
		RenderTexture.active = null;
		Object.Destroy(renderTexture);

		byte[] bytes = screenShot.EncodeToPNG();
		string fileName = ScreenShotName(resWidth, resHeight);
		File.WriteAllBytes(fileName, bytes);
	}
}
