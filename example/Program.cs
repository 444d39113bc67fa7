// The start: it does Unity's part and no more. It builds the game's scene in code as Unity would load it,
// runs frames and reads the player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code and drives it from text commands. Tap, Drag and Show each walk the
/// hierarchy from root; tap and drag then run one frame, and wait runs its own frames.
/// </summary>
public static class Scene {
	/// <summary>
	/// The scene's top object, null until Build runs.
	/// </summary>
	public static GameObject root;

	/// <summary>
	/// Every field is set under an inactive root, so it is there before the objects wake.
	/// </summary>
	public static void Build() {
		root = new GameObject("Scene");
		root.SetActive(false);
		Transform scene = root.transform;
		Make("Main Camera", scene).AddComponent<Camera>();
		Make("ResourceLoader", scene).AddComponent<ResourceLoader>();
		Make("ShopController", scene).AddComponent<ShopController>();
		GameObject sound = Make("SoundController", scene);
		SoundController soundController = sound.AddComponent<SoundController>();
		soundController.audioSource = sound.AddComponent<AudioSource>();
		soundController.magicClip = Resources.Load<AudioClip>("sounds/magic");

		GameObject gameStart = Make("StartScreen", scene);
		GameObject gamePlay = Make("GamePlay", scene);
		// Hidden until Play is tapped, so its components first wake then; ScrollbarViewUI's
		// OnEnable, for one, picks the first menu at that moment.
		gamePlay.SetActive(false);
		MakeButton("Play", gameStart.transform, () => {
			gameStart.SetActive(false);
			gamePlay.SetActive(true);
		});

		Image background = Make("Background", gamePlay.transform).AddComponent<Image>();
		background.sprite = Resources.Load<Sprite>("cloths/background/background1");
		GameObject characterObject = Make("Character", gamePlay.transform);
		characterObject.AddComponent<Image>();
		Character character = characterObject.AddComponent<Character>();

		GameObject itemPanel = Make("ItemMenuOpen", gamePlay.transform);
		itemPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 200);
		ItemMenuOpen itemMenuOpen = itemPanel.AddComponent<ItemMenuOpen>();
		itemMenuOpen.character = character;
		itemMenuOpen.background = background;
		itemMenuOpen.contentPanel = Make("Content", itemPanel.transform).GetComponent<RectTransform>();
		itemMenuOpen.scrollRect = itemPanel.AddComponent<ScrollRect>();
		// No listener is given here, so tapping it runs only the listeners its owner adds at
		// runtime.
		itemMenuOpen.surpriseButton = MakeButton("Surprise", itemPanel.transform, null);

		GameObject listPanel = Make("ListBank", gamePlay.transform);
		listPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 200);
		ListBank listBank = listPanel.AddComponent<ListBank>();
		listBank.character = character;
		listBank.background = background;
		// ListPositionCtrl.Instance is set in its Awake, so it stays null until this panel, active
		// under GamePlay, first wakes on Play.
		Make("ListPositionCtrl", listPanel.transform).AddComponent<ListPositionCtrl>();
		// With the prefix "List" the group is "ListCategories" and the toggles are "ListC00001" to
		// "ListC00010", so their tap names differ from the play menus' toggles.
		MakeCategories("List", listPanel.transform, 1, 10, listBank.AddListComponentDetails);
		listBank.surpriseButton = MakeButton("ListSurprise", listPanel.transform, null);
		MakeButton("ListUndo", listPanel.transform, listBank.ReAddComponentToCharacter);
		MakeButton("ListClose", listPanel.transform, listBank.DeActive);
		MakeButton("ListOpen", gamePlay.transform, listBank.Active);

		GameObject statusMenu = Make("StatusMenu", gamePlay.transform);
		// StatusMenuTween slides down by this height: from its Awake position y to y - 300.
		statusMenu.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 300);
		StatusMenuTween statusMenuTween = statusMenu.AddComponent<StatusMenuTween>();
		GameObject menusObject = Make("Menus", statusMenu.transform);
		// ScrollbarViewUI steps by this width: reaching menu 2 slides Menus to x = -2 * 1080 =
		// -2160.
		menusObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 300);
		ScrollbarViewUI scrollbarView = menusObject.AddComponent<ScrollbarViewUI>();
		string[] menuNames = { "ChooseCharacterMenu", "PlayMenu1", "PlayMenu2", "EndMenu" };
		scrollbarView.menus = new ItemMenuTween[menuNames.Length];
		// The cast ties each menuNames index to ItemMenuType, so index 0 is TM_SL_CHARACTER and
		// index 3 is TM_GAME_END; the two orders must match.
		for (int i = 0; i < menuNames.Length; i++) {
			GameObject menuObject = Make(menuNames[i], menusObject.transform);
			ItemMenuTween menu = scrollbarView.menus[i] = menuObject.AddComponent<ItemMenuTween>();
			menu.itemMenuType = (ItemMenuType)i;
			menu.statusMenuTween = statusMenuTween;
			menu.scrollbarView = scrollbarView;
			// Prev and Next get no listener here; ScrollbarViewUI.AddButtons is the method that
			// can connect such a pair to NextScreen and PrevScreen.
			menu.prevButton = MakeButton("Prev", menuObject.transform, null);
			menu.nextButton = MakeButton("Next", menuObject.transform, null);
		}
		Make("ChooseCharacter", scrollbarView.menus[0].transform).AddComponent<ChooseCharacter>();
		// Play menu 1 gets C00001 to C00005 and play menu 2 gets C00006 to C00010, both
		// unprefixed, so each toggle name appears once among them.
		MakeCategories("", scrollbarView.menus[1].transform, 1, 5, itemMenuOpen.AddListComponentDetails);
		MakeCategories("", scrollbarView.menus[2].transform, 6, 10, itemMenuOpen.AddListComponentDetails);
		ItemMenuTween endMenu = scrollbarView.menus[3];
		endMenu.saveButton = MakeButton("Save", endMenu.transform, null);
		endMenu.replayButton = MakeButton("Replay", endMenu.transform, null);
		endMenu.homeButton = MakeButton("Home", endMenu.transform, null);
		endMenu.shareButton = MakeButton("Share", endMenu.transform, null);
		endMenu.gameStart = gameStart;
		endMenu.gamePlay = gamePlay;
		GameObject endAnimation = Make("EndAnimation", endMenu.transform);
		// It stays hidden until GameController.OnShowAnimation activates it.
		endAnimation.SetActive(false);
		Make("GameController", scene).AddComponent<GameController>().endAnimation = endAnimation;

		// Popups start inactive, so the Awake of Dialog and of UnlockPopup, which adds their
		// button listeners, first runs on the first OnShowDialog.
		GameObject dialogObject = MakePopup("Dialog", scene);
		Dialog dialog = dialogObject.AddComponent<Dialog>();
		dialog.message = Make("Message", dialogObject.transform).AddComponent<Text>();
		dialog.yesButton = MakeButton("Yes", dialogObject.transform, null);
		dialog.noButton = MakeButton("No", dialogObject.transform, null);

		GameObject unlockObject = MakePopup("UnlockPopup", scene);
		UnlockPopup unlockPopup = unlockObject.AddComponent<UnlockPopup>();
		unlockPopup.title = Make("Title", unlockObject.transform).AddComponent<Text>();
		unlockPopup.message = Make("Message", unlockObject.transform).AddComponent<Text>();
		unlockPopup.unlockButton = MakeButton("Unlock", unlockObject.transform, null);
		MakeButton("Close", unlockObject.transform, unlockPopup.OnHideDialog);

		GameObject shopObject = MakePopup("ShopPopup", scene);
		shopObject.AddComponent<ShopPopup>();
		// The shop and ads popups close by a plain hide, with no component method.
		MakeButton("Close", shopObject.transform, () => shopObject.SetActive(false));
		GameObject unlockAdsObject = MakePopup("UnlockAdsPopup", scene);
		unlockAdsObject.AddComponent<UnlockAdsPopup>();
		MakeButton("Close", unlockAdsObject.transform, () => unlockAdsObject.SetActive(false));

		// Activating the root wakes every object that is itself active, each object's behaviours
		// before its children's; GamePlay and the popups stay asleep until first shown.
		root.SetActive(true);
		// Run(0) still runs one frame, so each awake behaviour gets Start and a first Update
		// before the first show.
		Host.Run(0);
	}

	private static GameObject Make(string _name, Transform _parent) {
		GameObject gameObject = new GameObject(_name);
		// A child parented under an inactive object stays asleep; SetParent wakes it only when its
		// activeInHierarchy changes.
		gameObject.transform.SetParent(_parent);
		return gameObject;
	}

	/// <summary>
	/// A button whose persistent listener, if any, is the given call.
	/// </summary>
	private static GameObject MakeButton(string _name, Transform _parent, Action _onClick) {
		GameObject gameObject = Make(_name, _parent);
		gameObject.AddComponent<Image>();
		Button button = gameObject.AddComponent<Button>();
		if (_onClick != null) {
			button.onClick.AddListener(_onClick);
		}
		return gameObject;
	}

	private static GameObject MakePopup(string _name, Transform _parent) {
		GameObject popup = Make(_name, _parent);
		popup.SetActive(false);
		return popup;
	}

	/// <summary>
	/// Category toggles in a group, each calling open with its component ID, as the inspector wires them.
	/// </summary>
	private static void MakeCategories(string _prefix, Transform _parent, int _first, int _last, Action<string> _open) {
		GameObject groupObject = Make(_prefix + "Categories", _parent);
		ToggleGroup group = groupObject.AddComponent<ToggleGroup>();
		for (int i = _first; i <= _last; i++) {
			// The format pads to five digits: i = 7 gives "C00007".
			string componentID = "C" + i.ToString("00000");
			Toggle toggle = Make(_prefix + componentID, groupObject.transform).AddComponent<Toggle>();
			toggle.group = group;
			// componentID is declared inside the loop, so each listener keeps its own ID. The
			// listener ignores _isOn, so open runs both when a toggle turns on and when it turns
			// off.
			toggle.onValueChanged.AddListener(_isOn => _open(componentID));
		}
	}

	/// <summary>
	/// Runs one command: tap NAME [N], drag DX DY, wait SECONDS or show. Returns what it prints.
	/// </summary>
	public static string Command(string _line) {
		// Empty entries are dropped, so "tap  Play" and "tap Play" are the same command.
		string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string said = "";
		// An empty line has no first word and falls through to the help text.
		switch (words.Length > 0 ? words[0] : "") {
			case "tap":
				// N counts matches from 1; without it the first match is tapped.
				said = Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
				break;
			case "drag":
				said = Drag(Number(words[1]), Number(words[2]));
				break;
			case "wait":
				// Runs about SECONDS / Host.frameTime frames: "wait 0.4" runs 8. It skips the
				// extra frame below.
				Host.Run(Number(words[1]));
				return said;
			case "show":
				StringBuilder screen = new StringBuilder();
				Show(root, 0, screen);
				return screen.ToString();
			default:
				return "commands: tap NAME [N], drag DX DY, wait SECONDS, show, quit\n";
		}
		// One frame after a tap or drag lets Start, Update and deferred Destroy calls take effect
		// before the next command.
		Host.Run(0);
		return said;
	}

	private static float Number(string _word) {
		// Invariant culture, so "0.5" parses the same in any locale.
		return float.Parse(_word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Depth first, each parent before its children. An inactive object hides its whole subtree, so
	/// buttons on hidden screens or popups are never found.
	/// </summary>
	private static IEnumerable<GameObject> ActiveObjects(GameObject _object) {
		if (_object.activeSelf) {
			yield return _object;
			foreach (Transform child in _object.transform) {
				foreach (GameObject active in ActiveObjects(child.gameObject)) {
					yield return active;
				}
			}
		}
	}

	private static string Tap(string _name, int _nth) {
		// Picks the Nth active object with that name and a Button or Toggle, in that order: "tap
		// Close 2" picks the second visible Close. An N of 0 or less acts as 1.
		GameObject target = ActiveObjects(root).Where(x => x.name == _name && (x.GetComponent<Button>() != null || x.GetComponent<Toggle>() != null)).Skip(_nth - 1).FirstOrDefault();
		if (target == null) {
			return "nothing to tap: " + _name + "\n";
		}
		if (target.GetComponent<Button>() != null) {
			target.GetComponent<Button>().onClick.Invoke();
		}
		else {
			// A toggle is flipped through isOn, not by calling its listeners, so they run only as
			// the Toggle itself fires them.
			target.GetComponent<Toggle>().isOn = !target.GetComponent<Toggle>().isOn;
		}
		return "";
	}

	private static string Drag(float _x, float _y) {
		// The first active drag handler, in the same order, gets the whole delta at once;
		// Character moves only after EnableMoveDrag.
		GameObject target = ActiveObjects(root).FirstOrDefault(x => x.GetComponent<IDragHandler>() != null);
		if (target == null) {
			return "nothing to drag\n";
		}
		target.GetComponent<IDragHandler>().OnDrag(new PointerEventData { delta = new Vector2(_x, _y) });
		return "";
	}

	/// <summary>
	/// The screen's stand-in: the active objects with their sprites, texts, toggles and moved positions.
	/// </summary>
	private static void Show(GameObject _object, int _depth, StringBuilder _screen) {
		if (!_object.activeSelf) {
			return;
		}
		// Two spaces for each level of depth.
		_screen.Append(new string(' ', 2 * _depth)).Append(_object.name);
		Image image = _object.GetComponent<Image>();
		if (image != null && image.sprite != null) {
			_screen.Append(" [" + image.sprite.name + "]");
		}
		Text text = _object.GetComponent<Text>();
		if (text != null) {
			// A null text prints as "", and newlines are escaped, so each object stays on one
			// line.
			_screen.Append(" \"" + (text.text ?? "").Replace("\n", "\\n") + "\"");
		}
		Toggle toggle = _object.GetComponent<Toggle>();
		if (toggle != null && toggle.isOn) {
			_screen.Append(" (on)");
		}
		Vector3 position = _object.transform.localPosition;
		// Only a moved object shows its position; a change in z alone does not count.
		if (position.x != 0 || position.y != 0) {
			_screen.Append(" at " + position);
		}
		_screen.AppendLine();
		foreach (Transform child in _object.transform) {
			Show(child.gameObject, _depth + 1, _screen);
		}
	}
}

public static class Program {
	/// <summary>
	/// Prints the first screen, then reads commands until input ends or a line trims to "quit".
	/// </summary>
	public static void Main() {
		Scene.Build();
		Console.Write(Scene.Command("show"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.Write(Scene.Command(line));
		}
	}
}
