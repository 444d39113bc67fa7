/*
 * Holds the dress-up state of the character on screen and the sliding panel that lists component
 * details to pick from. AddComponentToCharacter puts a chosen detail on the character and keeps
 * C00002 from being worn with C00007 or C00008. OnHistoryChange then records the full worn set and
 * pushes the previous set onto a stack; ReAddComponentToCharacter pops that stack to undo.
 * AddListComponentDetails slides the panel out with iTween, and OnMoveOutComplete reloads and
 * sorts componentDetails for the new componentID before sliding it back in. Instance is set in
 * Awake so callers can reach the object statically.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class ListBank : MonoBehaviour {
	/// <summary>
	/// Set in Awake; the last ListBank to wake overwrites it.
	/// </summary>
	public static ListBank Instance;

	public Character character;
	public Image background;

	public GameObject surpriseButton;

	/// <summary>
	/// Ten fixed values, read only by getListContent.
	/// </summary>
	private int[] contents = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }; 

	public List<ComponentDetailConfig> componentDetails;
	/// <summary>
	/// Earlier worn sets, newest on top. Each entry is a whole set, so one pop restores a full
	/// outfit.
	/// </summary>
	public Stack<List<ComponentDetailConfig>> componentDetailHistory;

	/// <summary>
	/// The full set of details currently worn, background included.
	/// </summary>
	public List<ComponentDetailConfig> componentDetailCurrentAdd;

	/// <summary>
	/// Component whose details the panel lists. Empty means none is selected, so
	/// AddListComponentDetails opens any component.
	/// </summary>
	public string componentID;

	private Vector3 positionBegin;
	private Vector3 positionEnd;
	private Vector3 maxWorldPos;

	/// <summary>
	/// Tells OnMoveOutComplete whether to reload the list and slide back in.
	/// </summary>
	private bool activeChangeMenu;

	private void Awake() {
		Instance = this;

		componentDetailCurrentAdd = new List<ComponentDetailConfig>();
		componentDetails = new List<ComponentDetailConfig> ();
		componentDetailHistory = new Stack<List<ComponentDetailConfig>> ();

		// The lambda reads componentID at click time. The random pick therefore follows whichever
		// component the panel shows, not the empty value set below.
		surpriseButton.GetComponent<Button> ().onClick.AddListener (() => OnSurpriseHandleClick(componentID));
		OnSurpriseShow (false);

		componentID = string.Empty;
	}

	public void OnHistoryChange(List<ComponentDetailConfig> _componentDCS) {
		// An empty change leaves both the current set and the history untouched.
		if (_componentDCS.Count > 0) {
			if (componentDetailCurrentAdd.Count > 0) {
				componentDetailHistory.Push (componentDetailCurrentAdd);
			}

			// Carries over worn details whose component the change does not replace, except across
			// the mouth conflict. Example: worn {C00002, C00005} and change {C00007, C00008} give
			// {C00007, C00008, C00005}. The passed list itself is extended and becomes the current
			// set.
			foreach (ComponentDetailConfig componentDC in componentDetailCurrentAdd) {
				if (_componentDCS.Find(x => x.componentID.Equals(componentDC.componentID)) == null) {
					if (componentDC.componentID.Equals ("C00002")) {
						if (_componentDCS.Find (x => x.componentID.Equals ("C00008") || x.componentID.Equals ("C00007")) == null) {
							_componentDCS.Add (componentDC);	
						}
					}
					else if (componentDC.componentID.Equals ("C00008") || componentDC.componentID.Equals ("C00007")) {
						if (_componentDCS.Find (x => x.componentID.Equals ("C00002")) == null) {
							_componentDCS.Add (componentDC);
						}
					}
					else {
						_componentDCS.Add (componentDC);							
					}
				}
			}

			componentDetailCurrentAdd = _componentDCS;
		}
	}

	private void OnSurpriseShow(bool isShow) {
		if (surpriseButton != null) {
			if (isShow == true) {
				surpriseButton.SetActive (true);
			}
			else {
				surpriseButton.SetActive (false);
			}
		}
	}

	private void OnSurpriseHandleClick(string _componentID) {
		Debug.LogError ("Tron ngau nhien component");

		// A random detail is drawn only when UseCoin(10) returns true.
		if (MonoSingleton<ShopController>.Instance.UseCoin (10)) {
			AddComponentToCharacter (MonoSingleton<ResourceLoader>.Instance.GetRandomComponentDetailConfig (_componentID));
		}
	}

	private void AddComponentToCharacter(ComponentDetailConfig _componentDC) {
		if (_componentDC == null) {
			return;
		}

		Character character = Instance.character;
		ComponentConfig component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);

		// Picking the detail already worn for that component does nothing and records no history.
		if (character.IsComponentInCharacterWithID(component.componentID)) {
			if (character.GetComponentInCharacterWithID (component.componentID).componentDetailID.Equals(_componentDC.componentDetailID)) {
				return;				
			}
		}

		List<ComponentDetailConfig> currentComponentAdds = new List<ComponentDetailConfig>();
		currentComponentAdds.Add(_componentDC);

		// C00010 is the background: it only changes the background sprite and is never added to
		// the character.
		if (_componentDC.componentID.Equals ("C00010")) {
			string bgPath = "cloths" + "/" + component.componentName.Trim () + "/";
			bgPath = bgPath + _componentDC.componentDetailPath.Trim ();
			Sprite bg = Resources.Load<Sprite> (bgPath);

			Instance.background.sprite = bg;
		}	
		else if (_componentDC.componentID.Equals ("C00002")) {
			Component mouthUpComponent = character.GetComponentInCharacterWithID ("C00007");
			if (mouthUpComponent) {
				character.RemoveComponent (mouthUpComponent);
			}

			mouthUpComponent = character.GetComponentInCharacterWithID ("C00008");
			if (mouthUpComponent) {
				character.RemoveComponent (mouthUpComponent);
			}

			character.AddComponentObject (_componentDC);
		}
		else if (_componentDC.componentID.Equals ("C00007") || _componentDC.componentID.Equals ("C00008")) {
			Component mouthComponent = character.GetComponentInCharacterWithID("C00002");
			if (mouthComponent) {
				character.RemoveComponent (mouthComponent);
			}

			character.AddComponentObject (_componentDC);

			// C00007 and C00008 are worn as a pair. A missing partner is filled with its first
			// detail whose componentLock is not 0. It is added to currentComponentAdds so undo
			// removes or restores both together.
			if (_componentDC.componentID.Equals ("C00007")) {
				if (character.IsComponentInCharacterWithID ("C00008") == false) {
					ComponentDetailConfig unLockDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs ("C00008").Find (x => x.componentLock != 0);

					character.AddComponentObject (unLockDC);
					currentComponentAdds.Add (unLockDC);
				}
			}
			else {
				if (character.IsComponentInCharacterWithID ("C00007") == false) {
					ComponentDetailConfig unLockDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs ("C00007").Find (x => x.componentLock != 0);

					character.AddComponentObject (unLockDC);
					currentComponentAdds.Add (unLockDC);
				}
			}
		}
		else {
			character.AddComponentObject (_componentDC);
		}

		OnHistoryChange(currentComponentAdds);
	}

	public void InitCharacter(CharacterConfig _characterCF) {
		// Clearing history means undo cannot go back past a character switch. The default outfit
		// becomes the current set without being pushed.
		ClearComponentInCharacter ();
		componentDetailHistory.Clear ();

		List<CharacterDetailConfig> characterDCS = MonoSingleton<ResourceLoader>.Instance.GetCharacterDetailConfigs (_characterCF.characterID);

		// The body sprite comes from Resources at boss/<trimmed character name>.
		Sprite spriteBody = Resources.Load<Sprite> ("boss" + "/" + _characterCF.characterName.Trim ());
		character.AddBodyToObject (spriteBody);

		ComponentDetailConfig componentDC;
		List<ComponentDetailConfig> currentComponentAdds = new List<ComponentDetailConfig> ();

		foreach (CharacterDetailConfig characterDC in characterDCS) {
			componentDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfig (characterDC.componentDetailID);
			character.AddComponentObject (componentDC);	

			currentComponentAdds.Add (componentDC);
		}

		componentDetailCurrentAdd = currentComponentAdds;
	}

	/// <summary>
	/// Undoes the last change. It removes worn details whose component is absent from the popped
	/// set, then re-applies every detail of that set with the same background and mouth rules as
	/// AddComponentToCharacter. It does not pair C00007 with C00008 or push history. An empty stack
	/// does nothing.
	/// </summary>
	public void ReAddComponentToCharacter() {
		if (componentDetailHistory.Count > 0) {
			List<ComponentDetailConfig> lastOutComponents = componentDetailHistory.Pop ();

			foreach (ComponentDetailConfig componentDC in componentDetailCurrentAdd) {
				// Components that are also in the popped set are left here for the loop below to
				// re-add.
				if (lastOutComponents.Find(x => x.componentID.Equals(componentDC.componentID)) == null) {
					character.RemoveComponent (character.GetComponentInCharacterWithID (componentDC.componentID));		
				}
			}

			componentDetailCurrentAdd = lastOutComponents;
			Debug.Log ("ComponentDC SL: " + lastOutComponents.Count);

			foreach (ComponentDetailConfig componentDC in lastOutComponents) {
				if (componentDC.componentID.Equals ("C00010")) {
					var component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(componentDC.componentID);
					string bgPath = "cloths" + "/" + component.componentName.Trim() + "/";
					bgPath = bgPath + componentDC.componentDetailPath.Trim();
					Sprite bg = Resources.Load<Sprite>(bgPath);

					Instance.background.sprite = bg;
				}
				else if (componentDC.componentID.Equals ("C00002")) {
					Component mouthUpComponent = character.GetComponentInCharacterWithID ("C00007");
					if (mouthUpComponent) {
						character.RemoveComponent (mouthUpComponent);
					}

					mouthUpComponent = character.GetComponentInCharacterWithID ("C00008");
					if (mouthUpComponent) {
						character.RemoveComponent (mouthUpComponent);
					}

					character.AddComponentObject (componentDC);
				}
				else if (componentDC.componentID.Equals ("C00007") || componentDC.componentID.Equals ("C00008")) {
					Component mouthComponent = character.GetComponentInCharacterWithID("C00002");
					if (mouthComponent) {
						character.RemoveComponent (mouthComponent);
					}

					character.AddComponentObject (componentDC);
				}
				else {
					character.AddComponentObject (componentDC);
				}
			}		
		}
	}

	private void ClearComponentInCharacter() {
		foreach (Transform child in character.transform) {
			GameObject.Destroy (child.gameObject);
		}
	}

	public void DeActive() {
		componentDetails.Clear ();

		gameObject.SetActive (false);
		// Parks the panel at its off-screen end position, so the next OnMoveIn slides it in from
		// there.
		transform.localPosition = positionEnd;

		OnSurpriseShow (false);

		iTween.Stop (gameObject);
	}

	public void Active() {
		componentDetails.Clear ();
		ListPositionCtrl.Instance.RemoveContent ();

		gameObject.SetActive (true);
	}

	private void Start() {
		// Top-right corner of the screen in world units.
		maxWorldPos = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight));

		positionBegin = transform.localPosition;
		// Off-screen position: same y and z as the start, with x set to that corner's x plus the
		// panel's rect width.
		positionEnd = new Vector3 (maxWorldPos.x + GetComponent<RectTransform> ().rect.width, positionBegin.y, positionBegin.z);
	}

	public void OnMoveIn() {
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.4f, "islocal", true, "position", positionBegin, "easetype", iTween.EaseType.linear, "oncomplete", "OnMoveInComplete"));
	}

	/// <summary>
	/// True makes the panel return with new content; false leaves it out and clears the selection.
	/// </summary>
	public void OnMoveOut(bool _isMoveIn) {
		activeChangeMenu = _isMoveIn;
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.4f, "islocal", true, "position", positionEnd, "easetype", iTween.EaseType.linear, "oncomplete", "OnMoveOutComplete"));
	}

	private void OnMoveInComplete() {
		
	}

	private void OnMoveOutComplete() {
		if (activeChangeMenu) {
			componentDetails.Clear ();

			componentDetails = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs (componentID);

			SortComponentByLock ();

			// A component with no details empties the list view instead of building it.
			if (componentDetails.Count > 0) {
				ListPositionCtrl.Instance.InitialContent ();
			}
			else {
				ListPositionCtrl.Instance.RemoveContent ();
			}

			OnMoveIn ();

			activeChangeMenu = false;
		}
		else {
			OnSurpriseShow (false);
			// Clearing componentID lets the same component be opened again later.
			componentID = string.Empty;
		}
	}

	public void AddListComponentDetails(string _componentID) {
		// Choosing the component already shown does nothing.
		if (componentID.Equals(_componentID) == false) {
			OnSurpriseShow (true);

			componentID = _componentID;
			OnMoveOut (true);
		}
	}

	public void SortComponentByLock() {
		if (componentDetails.Count > 0) {
			// LINQ orderby is stable, so equal componentLock values keep their loaded order.
			// Example: locks 0, 2, 1, 2 sort to 2, 2, 1, 0, with the two 2s in their original
			// order.
			componentDetails = (from t in componentDetails
				orderby t.componentLock descending 
				select t).ToList();
		}
	}

	public ComponentDetailConfig GetComponentDC(int index) {
		// Indexes into the sorted list; an index outside 0 to Count minus 1 throws.
		return componentDetails [index];
	}

	public string getListContent(int index)
	{
		// contents has 10 entries, so valid indexes are 0 to 9; index 3 returns "4".
		return contents[index].ToString();
	}

	public int getListLength()
	{
		// The length comes from componentDetails, not from contents.
		return componentDetails.Count;
	}
}
