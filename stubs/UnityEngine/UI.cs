// Stand-in for Unity's UI, events and drag input: only what the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public class UnityEvent {
		private Action listeners;

		public void AddListener(Action _call) {
			listeners += _call;
		}

		public void Invoke() {
			if (listeners != null) {
				listeners();
			}
		}
	}

	public class UnityEvent<T0> {
		private Action<T0> listeners;

		public void AddListener(Action<T0> _call) {
			listeners += _call;
		}

		public void Invoke(T0 _value) {
			if (listeners != null) {
				listeners(_value);
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 delta;
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public bool preserveAspect;
	}

	public class Text : MonoBehaviour {
		public string text;
	}

	public class Button : MonoBehaviour {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : MonoBehaviour {
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		private bool on;
		private ToggleGroup toggleGroup;

		public ToggleGroup group {
			get { return toggleGroup; }
			// Setting null throws here, and the toggle stays listed in any earlier group, unlike
			// Unity, which accepts null and moves a toggle out of its old group.
			set {
				toggleGroup = value;
				value.toggles.Add(this);
			}
		}

		/// <summary>
		/// Turning a toggle on turns the others of its group off first.
		/// </summary>
		public bool isOn {
			get { return on; }
			set {
				if (on == value) {
					return;
				}
				if (value && toggleGroup != null) {
					foreach (Toggle other in toggleGroup.toggles) {
						if (other != this) {
							other.isOn = false;
						}
					}
				}
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : MonoBehaviour {
		internal List<Toggle> toggles = new List<Toggle>();

		public void SetAllTogglesOff() {
			foreach (Toggle toggle in toggles) {
				toggle.isOn = false;
			}
		}
	}

	public class ScrollRect : MonoBehaviour {
		public float horizontalNormalizedPosition;
	}

	public class LayoutElement : MonoBehaviour {
		public float minWidth;
	}
}
