/*
 * Rebuilds ListBank's boxes. It first clears the old ones, then adds one box per list entry, with
 * the detail's small sprite and a text label taken from ListBank. Awake publishes Instance, which
 * stays null until then.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boxes of ListBank's list.
/// </summary>
public class ListPositionCtrl : MonoBehaviour {
	public static ListPositionCtrl Instance;

	private void Awake() {
		Instance = this;
	}

	public void InitialContent() {
		RemoveContent();
		for (int i = 0; i < ListBank.Instance.getListLength(); i++) {
			ComponentDetailConfig componentDC = ListBank.Instance.GetComponentDC(i);
			ComponentConfig component = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(componentDC.componentID);

			GameObject box = new GameObject("Box");
			box.transform.SetParent(transform);
			box.AddComponent<Image>().sprite = Resources.Load<Sprite>("cloths/" + component.componentName.Trim() + "/small/" + componentDC.smallCDPath.Trim());

			GameObject label = new GameObject("Label");
			label.transform.SetParent(box.transform);
			label.AddComponent<Text>().text = ListBank.Instance.getListContent(i);
		}
	}

	public void RemoveContent() {
		foreach (Transform box in transform) {
			Destroy(box.gameObject);
		}
		// Destroy waits for frame end, so detaching at once leaves the child list empty for the
		// boxes added in the same call.
		transform.DetachChildren();
	}
}
