/*
 * Drives a slide-in menu for dressing a character. It lists the component detail configs of one
 * selected componentID as tappable icons, applies a tapped or randomly picked detail to the
 * character, and records each applied batch so it can be stepped back. Choosing a new category
 * through AddListComponentDetails slides the panel out; OnMoveOutComplete then reloads and sorts
 * componentDetails, rebuilds the content panel and slides back in. Taps, the surprise button and
 * undo share one set of rules: C00002 and the C00007/C00008 pair displace each other, C00010 only
 * swaps the background sprite, and C00003 is reapplied even when unchanged.
 * componentDetailCurrentAdd holds the latest applied state, and componentDetailHistory stacks
 * earlier snapshots for ReAddComponentToCharacter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class ItemMenuOpen : MonoSingleton<ItemMenuOpen>
{
	public Character character;
	public Image background;
	public GameObject surpriseButton;
	public RectTransform contentPanel;
	public ScrollRect scrollRect;
	/// <summary>
	/// Details shown in the menu for componentID. On each category change this is replaced by a
	/// fresh list from ResourceLoader and sorted by lock value.
	/// </summary>
	public List<ComponentDetailConfig> componentDetails;
	/// <summary>
	/// Each entry is an earlier value of componentDetailCurrentAdd, pushed when a newer batch
	/// replaced it. ReAddComponentToCharacter pops one entry to step back.
	/// </summary>
	public Stack<List<ComponentDetailConfig>> componentDetailHistory;
	/// <summary>
	/// Details applied by the latest step (initial setup, tap, surprise or undo). After
	/// OnHistoryChange, this also includes the earlier items the new batch did not displace.
	/// </summary>
	public List<ComponentDetailConfig> componentDetailCurrentAdd;
	/// <summary>
	/// Selected category. Empty means none is selected, and it is reset to empty after a plain
	/// slide-out.
	/// </summary>
	public string componentID;
	/// <summary>
	/// On-screen local position, captured in Start. positionEnd is the off-screen position to its
	/// right.
	/// </summary>
	private Vector3 positionBegin;
	private Vector3 positionEnd;
	/// <summary>
	/// World position of the screen's top-right corner, used only to place positionEnd.
	/// </summary>
	private Vector3 maxWorldPos;
	private ComponentDetailConfig componentDC;
	/// <summary>
	/// Set by OnMoveOut and read when the slide-out finishes. True reloads the list and slides back
	/// in; false just clears componentID.
	/// </summary>
	private bool activeChangeMenu;


    

	/// <summary>
	/// Lists are created here so the other methods never meet null collections. The surprise
	/// listener reads componentID at click time, so it always uses the category selected then. The
	/// button starts hidden.
	/// </summary>
	void Awake()
	{
		componentDetailCurrentAdd = new List<ComponentDetailConfig>();
		componentDetails = new List<ComponentDetailConfig>();
		componentDetailHistory = new Stack<List<ComponentDetailConfig>>();
		surpriseButton.GetComponent<Button>().onClick.AddListener(() =>
			{
				OnSurpriseHandleClick(componentID);
			});
		OnSurpriseShow(false);
		componentID = string.Empty;
	}

	/// <summary>
	/// Merges the new batch with every previous item whose componentID the batch does not cover, so
	/// the current list describes the whole outfit. Example: previous {C00002 x, C00005 y} and new
	/// {C00007 a, C00008 b} give {a, b, y}. x is dropped because the pair excludes it. An empty
	/// batch leaves history and current state untouched.
	/// </summary>
	public void OnHistoryChange(List<ComponentDetailConfig> _componentDCS)
	{
		if(_componentDCS.Count > 0)
		{
			// The previous state is pushed only when it has items, so an empty start never leaves
			// an empty snapshot to return to.
			if(componentDetailCurrentAdd.Count > 0)
			{
				componentDetailHistory.Push(componentDetailCurrentAdd);

			}
			foreach (ComponentDetailConfig componentDC in componentDetailCurrentAdd)
			{
				if(_componentDCS.Find(x=>x.componentID.Equals(componentDC.componentID)) == null) /*This is LINQ to select element from _componentDCS which have the same componentID with componentDC*/
				{
					if(componentDC.componentID.Equals("C00002"))
					{
						// A carried-over C00002 survives only if the new batch has neither C00007
						// nor C00008, matching how those ids remove each other on the character.
						if(_componentDCS.Find(x=>x.componentID.Equals("C00008") || x.componentID.Equals("C00007")) == null)
						{
							_componentDCS.Add(componentDC);
						}
					}
					else if(componentDC.componentID.Equals("C00008") || componentDC.componentID.Equals("C00007"))
					{
						if(_componentDCS.Find(x=>x.componentID.Equals("C00002")) == null)
						{
							_componentDCS.Add(componentDC);
						}
					}
					else
					{
						_componentDCS.Add(componentDC);
					}
				}
			}
			// The caller's list is extended in place and then adopted as the current state.
			componentDetailCurrentAdd = _componentDCS;
		}
		
	}

	private void OnSurpriseShow(bool isShow)
	{
		if(surpriseButton != null)
		{
			if(isShow)
			{
				surpriseButton.SetActive(true);
			}
			else
			{
				surpriseButton.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Until the FirstSurprise key exists, a confirm dialog is shown first. On yes, the first time,
	/// a random detail of _componentID is applied free and the key is saved; the same branch then
	/// also tries the 10-coin purchase. Once the key exists, every click goes straight to spending
	/// 10 coins. A failed payment offers to open the shop popup.
	/// </summary>
	private void OnSurpriseHandleClick(string _componentID)
	{
		Debug.LogError("Tron ngau nhien component");
		if(!PlayerPrefs.HasKey("FirstSurprise"))
		{
			MonoSingleton<Dialog>.Instance.OnShowDialog("Want to surprise item?! \n You could get any item, event if it's LOCKED!\n Try it for FREE right now!", DialogOption.DO_YES_NO, (ResultOption _rs) =>
			{
				if(_rs == ResultOption.RS_YES)
				{
					// The key is checked again when the player answers. If several dialogs were
					// opened before any answer, only the first yes gets the free pick.
					if(!PlayerPrefs.HasKey("FirstSurprise"))
					{
						/*Get Random DC from componentDC with id*/
						AddComponentToCharacter(MonoSingleton<ResourceLoader>.Instance.GetRandomComponentDetailConfig(_componentID));


						PlayerPrefs.SetInt("FirstSurprise", 1);	
						PlayerPrefs.Save();
					}

					if(MonoSingleton<ShopController>.Instance.UseCoin(10))
					{
						/*Get Random DC from componentDC with id*/
						AddComponentToCharacter(MonoSingleton<ResourceLoader>.Instance.GetRandomComponentDetailConfig(_componentID));
					}
					else
					{

						MonoSingleton<Dialog>.Instance.OnShowDialog("Uh oh\n You don't have enough coins. \n Do you want to buy coins?", DialogOption.DO_YES_NO, (ResultOption _rs1) =>
						{
							if(_rs1 == ResultOption.RS_YES)
							{
								MonoSingleton<ShopPopup>.Instance.OnShowDialog();
							}
						});
					}
				}
			});
		}
		else
		{
			if(MonoSingleton<ShopController>.Instance.UseCoin(10))
				{
					/*Get Random DC from componentDC with id*/
					AddComponentToCharacter(MonoSingleton<ResourceLoader>.Instance.GetRandomComponentDetailConfig(_componentID));
				}
				else
				{

					MonoSingleton<Dialog>.Instance.OnShowDialog("Uh oh\n You don't have enough coins. \n Do you want to buy coins?", DialogOption.DO_YES_NO, (ResultOption _rs) =>
						{
							if(_rs == ResultOption.RS_YES)
							{
								MonoSingleton<ShopPopup>.Instance.OnShowDialog();
							}
						});
				}
		}
	}

	/// <summary>
	/// Applies a detail with the same rules as a tap, but skips the lock check. It returns early on
	/// null, or when the character already wears this exact detail under its componentID, except
	/// for C00003. The applied items form a batch that is handed to OnHistoryChange for undo.
	/// </summary>
	private void AddComponentToCharacter(ComponentDetailConfig _componentDC)
	{
		if(_componentDC == null)
		{
			return;
		}
		var character = MonoSingleton<ItemMenuOpen>.Instance.character;
		var component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
		if(character.IsComponentInCharacterWithID(component.componentID) && character.GetComponentInCharacterWithID(component.componentID).componentDetailID.Equals(_componentDC.componentDetailID) && !component.componentID.Equals("C00003"))
		{
			return;
		}
		List<ComponentDetailConfig> currentComponentAdds = new List<ComponentDetailConfig>();
		currentComponentAdds.Add(_componentDC);

		// C00010 changes only the background sprite, loaded from
		// cloths/<componentName>/<componentDetailPath>. Nothing is added to the character, but the
		// detail is still recorded in the batch.
		if(_componentDC.componentID.Equals("C00010"))
		{
			string relativePath = "cloths/" + component.componentName.Trim() + "/";
			relativePath += _componentDC.componentDetailPath.Trim();
			Sprite spriteBody = Resources.Load<Sprite>(relativePath);
			MonoSingleton<ItemMenuOpen>.Instance.background.sprite = spriteBody;
		}
		else if(_componentDC.componentID.Equals("C00002"))
		{
			Component mouthUpComponent = character.GetComponentInCharacterWithID("C00007");
			if(mouthUpComponent)
			{
				character.RemoveComponent(mouthUpComponent);
			}
			mouthUpComponent = character.GetComponentInCharacterWithID("C00008");
			if(mouthUpComponent)
			{
				character.RemoveComponent(mouthUpComponent);
			}
			character.AddComponentObject(_componentDC);
		}
		else if(_componentDC.componentID.Equals("C00007") || _componentDC.componentID.Equals("C00008"))
		{
			Component mouthComponent = character.GetComponentInCharacterWithID("C00002");
			if(mouthComponent)
			{
				character.RemoveComponent(mouthComponent);
			}
			character.AddComponentObject(_componentDC);
			// C00007 and C00008 are kept together. Adding one without the other also adds the
			// first detail of the missing id whose componentLock is non-zero. That detail joins
			// the batch so a later undo treats both as one step.
			if(_componentDC.componentID.Equals("C00007"))
			{
				if(!character.IsComponentInCharacterWithID("C00008"))
				{
					ComponentDetailConfig unLockDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00008").Find(x=>x.componentLock != 0); /*LINQ find out an item unlocked*/
					character.AddComponentObject(unLockDC);
					currentComponentAdds.Add(unLockDC);
				}
			}
			else
			{
				if(!character.IsComponentInCharacterWithID("C00007"))
				{
					ComponentDetailConfig unLockDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00007").Find(x=>x.componentLock != 0); /*LINQ find out an item unlocked*/
					character.AddComponentObject(unLockDC);
					currentComponentAdds.Add(unLockDC);
				}
			}
		}
		else
		{
			character.AddComponentObject(_componentDC);
		}

		OnHistoryChange(currentComponentAdds);
	}

	/// <summary>
	/// Clears the character's child objects and the history, sets the body from
	/// boss/&lt;characterName&gt;, and adds each configured detail. The resulting list becomes the
	/// current state without being pushed, so undo stops at this outfit.
	/// </summary>
	public void InitCharacter(CharacterConfig _characterCF)
	{
		ClearComponentInCharacter();
		componentDetailHistory.Clear();
		/*Init head*/
		var listDC = MonoSingleton<ResourceLoader>.Instance.GetCharacterDetailConfigs(_characterCF.characterID);
		string relativePath = "boss/" + _characterCF.characterName.Trim();
		Sprite spriteBody = Resources.Load<Sprite>(relativePath);
		character.AddBodyToObject(spriteBody);
		ComponentDetailConfig componentDC;
		List<ComponentDetailConfig> currentComponentAdds = new List<ComponentDetailConfig>();
		foreach (var child in listDC)
		{
			componentDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfig(child.componentDetailID);
			character.AddComponentObject(componentDC);
			currentComponentAdds.Add(componentDC);
		}
		componentDetailCurrentAdd = currentComponentAdds;
	}

	/// <summary>
	/// Pops the latest snapshot and removes from the character each current item whose componentID
	/// is absent from it. C00010 is skipped because it lives on the background, not the character.
	/// Every snapshot item is then reapplied under the shared rules. Example: current {C00005 y,
	/// C00009 z} and snapshot {C00005 x}: z is removed, then x is added. With an empty history
	/// nothing happens.
	/// </summary>
	public void ReAddComponentToCharacter()
	{
		if(componentDetailHistory.Count > 0)
		{
			List<ComponentDetailConfig> lastOutComponents = componentDetailHistory.Pop();
			foreach (ComponentDetailConfig componentDC in componentDetailCurrentAdd)
			{
				if(lastOutComponents.Find(x=>x.componentID.Equals(componentDC.componentID)) == null && !componentDC.componentID.Equals("C00010"))
				{
					character.RemoveComponent(character.GetComponentInCharacterWithID(componentDC.componentID));
				}
			}
			componentDetailCurrentAdd = lastOutComponents;
			Debug.Log("ComponentDC SL: " + lastOutComponents.Count);
			string relativePath;
			foreach(ComponentDetailConfig componentDC in lastOutComponents)
			{
				if(componentDC.componentID.Equals("C00010"))
				{
					ComponentConfig component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(componentDC.componentID);
					relativePath = "cloths/" + component.componentName.Trim() + "/";
					relativePath += componentDC.componentDetailPath.Trim();
					Sprite spriteBody = Resources.Load<Sprite>(relativePath);
					MonoSingleton<ItemMenuOpen>.Instance.background.sprite = spriteBody;
				}
				else if(componentDC.componentID.Equals("C00002"))
				{
					Component mouthUpComponent = character.GetComponentInCharacterWithID("C00007");
					if(mouthUpComponent)
					{
						character.RemoveComponent(mouthUpComponent);
					}
					mouthUpComponent = character.GetComponentInCharacterWithID("C00008");
					if(mouthUpComponent)
					{
						character.RemoveComponent(mouthUpComponent);
					}
					character.AddComponentObject(componentDC);
				}
				else if(componentDC.componentID.Equals("C00007") || componentDC.componentID.Equals("C00008"))
				{
					Debug.Log("sao lai vao day");
					Component mouthComponent = character.GetComponentInCharacterWithID("C00002");
					if(mouthComponent)
					{
						character.RemoveComponent(mouthComponent);
					}
					character.AddComponentObject(componentDC);
				}
				else if(componentDC.componentID.Equals("C00003"))
				{
					// For C00003 the existing component is removed explicitly before the snapshot
					// detail is added.
					Component eyebrowComponent = character.GetComponentInCharacterWithID("C00003");
					if(eyebrowComponent )
					{
						character.RemoveComponent(eyebrowComponent);
					}
					character.AddComponentObject(componentDC);
				}
				else
				{
					character.AddComponentObject(componentDC);
				}
			}
		}
	}

	/// <summary>
	/// Unity's Destroy is deferred to the end of the frame, so childCount stays constant while this
	/// loop indexes through the children.
	/// </summary>
	private void ClearComponentInCharacter()
	{
		/*Clear other component of character*/
		for(int i=0;i<character.transform.childCount;i++)
		{
			Transform tempTF = character.transform.GetChild(i);
			Destroy(tempTF.gameObject);
		}
	}

	/// <summary>
	/// Hides at once: it starts a slide-out with activeChangeMenu false, deactivates, snaps to
	/// positionEnd and stops the tween. The next OnMoveIn then starts from off screen with no
	/// pending reload.
	/// </summary>
	public void DeActive()
	{
		OnMoveOut(false);
		componentDetails.Clear();
		gameObject.SetActive(false);
		transform.localPosition = positionEnd;
		OnSurpriseShow(false);
		iTween.Stop(gameObject);
		/*Disable Drag And Move*/
		character.DisableMoveDrag();
	}

	/// <summary>
	/// Shows the panel but sends it toward positionEnd, so the menu stays off screen until a
	/// category is chosen.
	/// </summary>
	public void Active()
	{
		OnMoveOut(false);
		componentDetails.Clear();
		gameObject.SetActive(true);
		/*Enable Drag And Move*/
		character.EnableMoveDrag();
	}
	
	/// <summary>
	/// Positions must be captured here before any slide; OnMoveIn and OnMoveOut read them.
	/// positionEnd.x is the world x of the screen's right edge plus the panel's rect width.
	/// Example: edge at 5 and width 300 give 305.
	/// </summary>
	void Start()
	{
		maxWorldPos = Camera.main.ScreenToWorldPoint(new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight));
		positionBegin = transform.localPosition;
		positionEnd = new Vector3(maxWorldPos.x + GetComponent<RectTransform>().rect.width, positionBegin.y, positionBegin.z);
	}

	/// <summary>
	/// Runs a 0.4 s linear tween to positionBegin in local space. iTween calls the named oncomplete
	/// method on this object when the tween finishes.
	/// </summary>
	public void OnMoveIn()
	{
		OnSurpriseShow(true);
		iTween.MoveTo(gameObject, 
			iTween.Hash("time", 0.4f, "islocal", true, 
				"position", positionBegin, "easetype", iTween.EaseType.linear, 
				"oncomplete", "OnMoveInComplete"));
	}

	/// <summary>
	/// _isMoveIn true means "slide out, then refresh the list and come back". False means "slide
	/// out and stay", which also hides the surprise button.
	/// </summary>
	public void OnMoveOut(bool _isMoveIn)
	{
		activeChangeMenu = _isMoveIn;
		if(!activeChangeMenu)
		{
			OnSurpriseShow(false);
		}
		iTween.MoveTo(gameObject, 
			iTween.Hash("time", 0.4f, "islocal", true, 
				"position", positionEnd, "easetype", iTween.EaseType.linear, 
				"oncomplete", "OnMoveOutComplete"));
	}

	void OnMoveInComplete()
	{
		
	}

	/// <summary>
	/// Runs when the slide-out tween ends. If a category change is pending, it rebuilds the list;
	/// an empty category hides the panel and clears the icons. The flag is reset so a later plain
	/// slide-out does not reload.
	/// </summary>
	void OnMoveOutComplete()
	{

		if(activeChangeMenu)
		{
			componentDetails.Clear();
			componentDetails = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs(componentID);
			SortComponentByLock();
			if(componentDetails.Count > 0)
			{
				AddItemToContentPanel(componentDetails);
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
				ClearContent();
			}
			OnMoveIn();
			activeChangeMenu = false;
		}
		else
		{
			componentID = string.Empty;
		}
		
	}

	/// <summary>
	/// Rebuilds the icons from scratch, one per detail. UnlockComponent also calls it to redraw
	/// lock overlays. ResetScroll is invoked 0.2 s later rather than immediately, returning the
	/// view to the left end.
	/// </summary>
	public void AddItemToContentPanel(List<ComponentDetailConfig> _componentDetails)
	{
		ClearContent();
		if(_componentDetails.Count > 0)
		{
			GameObject componentObject;
			foreach (ComponentDetailConfig componentDC in _componentDetails)
			{
				componentObject = CreateItem(componentDC);
				componentObject.GetComponent<RectTransform>().SetParent(contentPanel);
				componentObject.GetComponent<RectTransform>().localScale = Vector3.one;
			}
			Invoke("ResetScroll", 0.2f);
		}
		else
		{
			
		}
	}

	void ResetScroll()
	{
		scrollRect.horizontalNormalizedPosition = 0;
	}

	/// <summary>
	/// Destroy is deferred, so DetachChildren unparents the old icons right away. Without it, icons
	/// created in the same frame would share the panel with the old ones.
	/// </summary>
	private void ClearContent()
	{
		if(contentPanel.childCount > 0)
		{
			for(int i=0;i<contentPanel.childCount;i++)
			{
				Transform trans = contentPanel.GetChild(i);
				Destroy(trans.gameObject);
			}
			contentPanel.DetachChildren();
		}
	}

	/// <summary>
	/// The icon is loaded from cloths/&lt;componentName&gt;/small/&lt;smallCDPath&gt;. The 100
	/// minimum width sizes it in the panel's layout, and the click listener captures this detail.
	/// </summary>
	private GameObject CreateItem(ComponentDetailConfig _componentDC)
	{
		var component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
		string relativePath = "cloths/" + component.componentName.Trim() + "/small/" + _componentDC.smallCDPath.Trim();
		Sprite spriteSmallComponent = Resources.Load<Sprite>(relativePath);

		GameObject itemGameObject = new GameObject("Item");
		Image image = itemGameObject.AddComponent<Image>();
		image.sprite = spriteSmallComponent;
		image.preserveAspect = true;
		itemGameObject.AddComponent<LayoutElement>().minWidth = 100;

		RectTransform imageRectTransform = itemGameObject.GetComponent<RectTransform>();
		itemGameObject.AddComponent<Button>().onClick.AddListener(()=>OnComponentClickHandle(_componentDC));
		
		// Zero means locked here: the overlay appears only when both the detail and its category
		// have componentLock zero. OnComponentClickHandle uses the same test.
		if(_componentDC.componentLock == 0 && component.componentLock == 0)
		{
			//add lock and bg for item - canvasGroup or curtain.
			CreateLock(imageRectTransform);
		}
		else
		{
		}
		return itemGameObject;
	}

	/// <summary>
	/// The overlay stretches across the parent horizontally and covers 24% to 73% of its height.
	/// blocksRaycasts is false so taps still reach the item's Button underneath.
	/// </summary>
	private GameObject CreateLock(RectTransform _parent)
	{
		string relativePath = "ui/store/lockSmall";
		Sprite spriteSmallComponent = Resources.Load<Sprite>(relativePath);
		GameObject lockGameObject = new GameObject("Lock");
		lockGameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
		Image image = lockGameObject.AddComponent<Image>();
		image.sprite = spriteSmallComponent;
		image.preserveAspect = true;

		RectTransform rectTransform = lockGameObject.GetComponent<RectTransform>();
		rectTransform.SetParent(_parent);
		rectTransform.localScale = Vector3.one;
		//offset
		rectTransform.sizeDelta = Vector2.zero;
		//no offset
		rectTransform.anchoredPosition = Vector2.zero;
		//anchor
		rectTransform.anchorMin = new Vector2(0, 0.24f);
		rectTransform.anchorMax = new Vector2(1, 0.73f);
		//pivot
		rectTransform.pivot = new Vector2(0.5f, 0.5f);

		return null;
	}

	/// <summary>
	/// A non-zero lock on the detail or its category applies the detail, using the same rules and
	/// history step as AddComponentToCharacter. A doubly locked item instead opens UnlockPopup,
	/// whose confirm unlocks the whole category.
	/// </summary>
	private void OnComponentClickHandle(ComponentDetailConfig _componentDC)
	{
		if(_componentDC != null)
		{
			ComponentConfig componentCF = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
			/* Check item unlocked or not*/
			 if(_componentDC.componentLock != 0 || componentCF.componentLock != 0)
			{
				/*Check componentDC in character is existed*/
				var character = MonoSingleton<ItemMenuOpen>.Instance.character;
				if(character.IsComponentInCharacterWithID(componentCF.componentID) && character.GetComponentInCharacterWithID(componentCF.componentID).componentDetailID.Equals(_componentDC.componentDetailID) && !componentCF.componentID.Equals("C00003")/*Dont have eyebrownComponent*/)
				{
					return;
				}

				string relativePath ;
				List<ComponentDetailConfig> currentComponentAdds = new List<ComponentDetailConfig>();
				currentComponentAdds.Add(_componentDC);

				if(_componentDC.componentID.Equals("C00010"))
				{
					relativePath = "cloths/" + componentCF.componentName.Trim() + "/";
					relativePath += _componentDC.componentDetailPath.Trim();
					Sprite spriteBody = Resources.Load<Sprite>(relativePath);
					MonoSingleton<ItemMenuOpen>.Instance.background.sprite = spriteBody;
				}
				else if(_componentDC.componentID.Equals("C00002"))
				{
					Component mouthUpComponent = character.GetComponentInCharacterWithID("C00007");
					if(mouthUpComponent)
					{
						character.RemoveComponent(mouthUpComponent);
					}
					mouthUpComponent = character.GetComponentInCharacterWithID("C00008");
					if(mouthUpComponent)
					{
						character.RemoveComponent(mouthUpComponent);
					}
					character.AddComponentObject(_componentDC);
				}
				else if(_componentDC.componentID.Equals("C00007") || _componentDC.componentID.Equals("C00008"))
				{
					Component mouthComponent = character.GetComponentInCharacterWithID("C00002");
					if(mouthComponent)
					{
						character.RemoveComponent(mouthComponent);
					}
					character.AddComponentObject(_componentDC);
					if(_componentDC.componentID.Equals("C00007"))
					{
						if(!character.IsComponentInCharacterWithID("C00008"))
						{
							ComponentDetailConfig unLockDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00008").Find(x=>x.componentLock != 0); /*LINQ find out an item unlocked*/
							character.AddComponentObject(unLockDC);
							currentComponentAdds.Add(unLockDC);
						}
					}
					else
					{
						if(!character.IsComponentInCharacterWithID("C00007"))
						{
							ComponentDetailConfig unLockDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00007").Find(x=>x.componentLock != 0); /*LINQ find out an item unlocked*/
							character.AddComponentObject(unLockDC);
							currentComponentAdds.Add(unLockDC);
						}
					}
				}
				else
				{
					character.AddComponentObject(_componentDC);
				}

				OnHistoryChange(currentComponentAdds);
			}
			else
			{
				Debug.LogError("Chua duoc unlock");
				if(!string.IsNullOrEmpty(_componentDC.componentID))
				{

					Debug.Log("origianl name : " + componentCF.componentName);
					string newNameItem = GameConfig.getNameItemYouWant(componentCF.componentName);
					Debug.Log("new name : " + newNameItem);

					string titleUnlock = newNameItem;
					string message = "Unlock " + newNameItem + "?";
					
					MonoSingleton<UnlockPopup>.Instance.OnShowDialog(titleUnlock, message, () =>
						{
							UnlockComponent(componentCF);
						});
				}
			}
		}

		
	}

	/// <summary>
	/// Marks the category unlocked in memory, redraws the current list so its overlays vanish,
	/// closes the popup and persists the change through ResourceLoader. The detail's own lock stays
	/// zero, but one non-zero lock is enough for CreateItem and taps.
	/// </summary>
	private void UnlockComponent(ComponentConfig _componentCF)
	{
		Debug.Log("Da mo khoa component: " + _componentCF.componentName);
		_componentCF.componentLock = 1;
		AddItemToContentPanel(componentDetails);
		MonoSingleton<UnlockPopup>.Instance.OnHideDialog();
		MonoSingleton<ResourceLoader>.Instance.SaveComponentConfigData();
	}

	/// <summary>
	/// Picking the already selected category is ignored. Any other id slides the menu out and
	/// reloads it when the slide finishes.
	/// </summary>
	public void AddListComponentDetails(string _componentID)
	{
		if(!componentID.Equals(_componentID))
		{
			componentID = _componentID;
			OnMoveOut(true);
		}
	}
	/// <summary>
	/// Sorts descending, so unlocked items (non-zero lock) come first and locked zero-lock items
	/// last. OrderByDescending is stable, so ties keep ResourceLoader's order.
	/// </summary>
	public void SortComponentByLock()
	{
		if(componentDetails.Count > 0)
		{
			componentDetails = componentDetails.OrderByDescending(x => x.componentLock).ToList(); /*LINQ sort componentdetails descending with componentLock*/
		}
		
	}
	/// <summary>
	/// index must lie in 0 to getListLength() - 1; List indexing throws ArgumentOutOfRangeException
	/// otherwise.
	/// </summary>
	public ComponentDetailConfig GetComponentDC(int index)
	{
		return componentDetails[index];
	}
	public int getListLength()
	{
		return componentDetails.Count;
	}
}
