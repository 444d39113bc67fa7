// Stand-in for the Unity engine's objects, components and transforms: only what the game calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public string name { get; set; }

		// As in Unity, a destroyed object equals null and is false.
		public static implicit operator bool(Object _object) {
			return !ReferenceEquals(_object, null) && !_object.destroyed;
		}

		public static bool operator ==(Object _a, Object _b) {
			if (!_a || !_b) {
				return !_a && !_b;
			}
			return ReferenceEquals(_a, _b);
		}

		public static bool operator !=(Object _a, Object _b) {
			return !(_a == _b);
		}

		public static void Destroy(Object _object) {
			Host.destroyed.Add(_object);
		}

		public static T FindObjectOfType<T>() where T : Object {
			// This stub searches every object, inactive ones too, unlike Unity's FindObjectOfType,
			// which skips inactive objects.
			return Host.objects.SelectMany(x => x.components).OfType<T>().FirstOrDefault(x => x);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string _name) {
			name = _name;
			// Every object gets a RectTransform here; in Unity, new GameObject gets a plain
			// Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour) {
				Host.Enable(component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) {
				return default(T);
			}
			T found = GetComponent<T>();
			foreach (Transform child in transform) {
				if (found == null) {
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		public void SetActive(bool _value) {
			bool wasActive = activeInHierarchy;
			active = _value;
			if (wasActive != activeInHierarchy) {
				Host.Activate(this, !wasActive);
			}
		}

		public void SendMessage(string _method) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
				Host.Call(behaviour, _method);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string _method) {
			gameObject.SendMessage(_method);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;

		public void Invoke(string _method, float _time) {
			Host.invokes.Add(new KeyValuePair<float, System.Action>(Host.time + _time, () => Host.Call(this, _method)));
		}

		public void StartCoroutine(string _method) {
			IEnumerator routine = (IEnumerator)Host.Call(this, _method);
			if (routine.MoveNext()) {
				Host.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			}
		}
	}

	public class Transform : Component, IEnumerable {
		private List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get; private set; }

		public int childCount {
			get { return children.Count; }
		}

		public void SetParent(Transform _parent) {
			bool wasActive = gameObject.activeInHierarchy;
			if (parent != null) {
				parent.children.Remove(this);
			}
			parent = _parent;
			if (parent != null) {
				parent.children.Add(this);
			}
			if (wasActive != gameObject.activeInHierarchy) {
				Host.Activate(gameObject, !wasActive);
			}
		}

		public Transform GetChild(int _index) {
			return children[_index];
		}

		public void DetachChildren() {
			foreach (Transform child in children) {
				child.parent = null;
			}
			children.Clear();
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
		public Vector2 anchorMin;
		public Vector2 anchorMax;
		public Vector2 pivot;

		public Rect rect {
			// This stub gives sizeDelta placed at (0, 0). Unity's rect also counts anchors, parent
			// size and pivot, so its x is -pivot.x * width.
			get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); }
		}
	}
}
