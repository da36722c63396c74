// A stand-in for the Unity engine, with no rendering, sound or physics: objects, their components
// and behaviours, and the coroutines that the game's scripts start. Only what src/ and the start
// call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies original with each of its components into the running scene; a field of the copy
		/// that pointed at the original or one of its components points at the copy's own.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name);
			copy.components.Clear();
			foreach (Component component in original.components)
				copy.components.Add((Component)component.MemberwiseClone());
			foreach (Component component in copy.components) {
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(component);
						int index = original.components.IndexOf(value as Component);
						if (value == original)
							field.SetValue(component, copy);
						else if (index >= 0)
							field.SetValue(component, copy.components[index]);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Application.runningObjects.Add(copy);
			return copy;
		}

		public static void Destroy (GameObject obj) {
			Destroy(obj, 0f);
		}

		/// <summary>Takes obj out of the running scene at the end of the frame t seconds from now.</summary>
		public static void Destroy (GameObject obj, float t) {
			obj.destroyAt = Math.Min(obj.destroyAt, Time.now + t);
		}
	}

	/// <summary>Made with new, it is a prefab, which does not run until it is instantiated.</summary>
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal double destroyAt = double.MaxValue;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public Renderer renderer {
			get { return (Renderer)GetComponent(typeof(Renderer)); }
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent (Type type) {
			foreach (Component component in components) {
				if (type.IsInstanceOfType(component))
					return component;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Renderer renderer {
			get { return gameObject.renderer; }
		}

		public AudioSource audio {
			get { return (AudioSource)gameObject.GetComponent(typeof(AudioSource)); }
		}

		public Rigidbody2D rigidbody2D {
			get { return (Rigidbody2D)gameObject.GetComponent(typeof(Rigidbody2D)); }
		}

		public GUIText guiText {
			get { return (GUIText)gameObject.GetComponent(typeof(GUIText)); }
		}
	}

	public sealed class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	/// <summary>Application.RunFrame calls its private Start once before its first Update, and Update once a frame.</summary>
	public class MonoBehaviour : Component {
		/// <summary>Runs routine up to its first yield; the frames go on with the rest.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine(this, routine);
			coroutine.Step();
			if (!coroutine.done)
				Application.coroutines.Add(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines () {
			foreach (Coroutine coroutine in Application.coroutines) {
				if (coroutine.owner == this)
					coroutine.done = true;
			}
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal bool done;
		IEnumerator routine;
		Coroutine waitFor;
		double wakeAt;
		int frame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary>Runs the routine to its next yield and notes what it waits for: a frame, a time or another coroutine.</summary>
		internal void Step () {
			if (!routine.MoveNext()) {
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waitFor = routine.Current as Coroutine;
			wakeAt = Time.now + (wait == null ? 0 : wait.seconds);
			frame = Time.frameCount;
		}

		internal bool Due () {
			return !done && Time.frameCount > frame && Time.now >= wakeAt && (waitFor == null || waitFor.done) && owner.gameObject.destroyAt > Time.now;
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
