// The host's side of the engine stand-in, not Unity's API: it sends the message methods and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Host {
		public const float frameTime = 0.05f;

		internal static float time;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		internal static List<Action> endOfFrame = new List<Action>();
		internal static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

		/// <summary>
		/// The host's call: runs frames for the given time, one frame at least.
		/// </summary>
		public static void Run(float _seconds) {
			for (int i = Math.Max(1, (int)Math.Round(_seconds / frameTime)); i > 0; i--) {
				Frame();
			}
		}

		private static void Frame() {
			time += frameTime;
			// A coroutine resumes in the frame after its yield; as in Unity, an inactive or destroyed object's stop.
			coroutines.RemoveAll(x => !x.Key.gameObject.activeInHierarchy);
			foreach (var coroutine in coroutines.ToList()) {
				if (!coroutine.Value.MoveNext()) {
					coroutines.Remove(coroutine);
				}
			}
			foreach (GameObject gameObject in objects.ToList()) {
				foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) {
					if (gameObject.activeInHierarchy && behaviour) {
						if (!behaviour.started) {
							behaviour.started = true;
							Call(behaviour, "Start");
						}
						Call(behaviour, "Update");
					}
				}
			}
			foreach (var invoke in invokes.Where(x => x.Key <= time).ToList()) {
				invokes.Remove(invoke);
				invoke.Value();
			}
			foreach (Action action in endOfFrame.ToList()) {
				endOfFrame.Remove(action);
				action();
			}
			foreach (Object dead in destroyed.ToList()) {
				destroyed.Remove(dead);
				Kill(dead);
			}
		}

		private static void Kill(Object _object) {
			if (_object is Component) {
				(_object as Component).gameObject.components.Remove(_object as Component);
			}
			else {
				GameObject gameObject = _object as GameObject;
				foreach (Transform child in gameObject.transform) {
					Kill(child.gameObject);
				}
				gameObject.SetActive(false);
				gameObject.transform.SetParent(null);
				objects.Remove(gameObject);
				gameObject.components.ForEach(x => x.destroyed = true);
			}
			_object.destroyed = true;
		}

		internal static void Enable(MonoBehaviour _behaviour) {
			if (!_behaviour.awoken) {
				_behaviour.awoken = true;
				Call(_behaviour, "Awake");
			}
			Call(_behaviour, "OnEnable");
		}

		/// <summary>
		/// Awake and OnEnable, or OnDisable, for an object that became active or inactive and for its active children.
		/// </summary>
		internal static void Activate(GameObject _object, bool _enable) {
			foreach (MonoBehaviour behaviour in _object.components.OfType<MonoBehaviour>().ToList()) {
				if (_enable) {
					Enable(behaviour);
				}
				else {
					Call(behaviour, "OnDisable");
				}
			}
			foreach (Transform child in _object.transform) {
				if (child.gameObject.activeSelf) {
					Activate(child.gameObject, _enable);
				}
			}
		}

		/// <summary>
		/// Calls a message method by name, whatever its access.
		/// </summary>
		internal static object Call(object _target, string _method) {
			MethodInfo method = null;
			for (Type type = _target.GetType(); method == null && type != null; type = type.BaseType) {
				method = type.GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			try {
				return method == null ? null : method.Invoke(_target, null);
			}
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
