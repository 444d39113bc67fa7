/*
 * Dresses and moves the character. The body sprite sits on its own Image, and each worn part is a
 * child object with an Image and a ComponentObject, kept in the dictionary with one entry per
 * component ID. Adding a part first removes the one with the same ID. OnDrag moves the character
 * only while dragging is enabled.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Character : MonoBehaviour, IDragHandler {
	private bool canDrag;

	/// <summary>
	/// The worn parts by componentID. A part destroyed elsewhere equals null once its frame ends.
	/// </summary>
	private Dictionary<string, ComponentObject> parts = new Dictionary<string, ComponentObject>();

	public void AddBodyToObject(Sprite _sprite) {
		GetComponent<Image>().sprite = _sprite;
	}

	public void AddComponentObject(ComponentDetailConfig _componentDC) {
		RemoveComponent(GetComponentInCharacterWithID(_componentDC.componentID));

		ComponentConfig component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
		GameObject partObject = new GameObject(component.componentName);
		partObject.transform.SetParent(transform);
		partObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("cloths/" + component.componentName.Trim() + "/" + _componentDC.componentDetailPath.Trim());

		ComponentObject part = partObject.AddComponent<ComponentObject>();
		part.componentID = _componentDC.componentID;
		part.componentDetailID = _componentDC.componentDetailID;
		parts[part.componentID] = part;
	}

	public void RemoveComponent(Component _part) {
		// The bool test skips null and destroyed parts; any other Component must be a
		// ComponentObject, or the cast throws.
		if (_part) {
			parts.Remove(((ComponentObject)_part).componentID);
			// Destroy takes effect at frame end, but the entry goes now, so a part added in the
			// same frame finds its slot free.
			Destroy(_part.gameObject);
		}
	}

	public bool IsComponentInCharacterWithID(string _componentID) {
		return GetComponentInCharacterWithID(_componentID) != null;
	}

	public ComponentObject GetComponentInCharacterWithID(string _componentID) {
		ComponentObject part;
		parts.TryGetValue(_componentID, out part);
		return part;
	}

	public void EnableMoveDrag() {
		canDrag = true;
	}

	public void DisableMoveDrag() {
		canDrag = false;
	}

	public void OnDrag(PointerEventData _eventData) {
		if (canDrag) {
			transform.localPosition = new Vector3(transform.localPosition.x + _eventData.delta.x, transform.localPosition.y + _eventData.delta.y, transform.localPosition.z);
		}
	}
}
