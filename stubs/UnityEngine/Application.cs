// A stand-in for the Unity engine, with no rendering, sound or physics: the frame loop and scene
// loading, time, the pointer, the camera and its ray test, saved preferences and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class Application {
		public static int loadedLevel { get; private set; }
		/// <summary>The start's part: LoadLevel asks it to build scene n.</summary>
		public static Action<int> sceneBuilder;
		public static readonly List<GameObject> runningObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<MonoBehaviour, Action> updates = new Dictionary<MonoBehaviour, Action>();
		static int levelToLoad = -1;

		public static void LoadLevel (int level) {
			levelToLoad = level;
		}

		public static void OpenURL (string url) {
			Console.WriteLine("Opening " + url);
		}

		/// <summary>
		/// Runs one frame of the given length: the pointer's edges, Start and Update of the running
		/// behaviours, then the coroutines that are due, the destroys and a pending level load.
		/// </summary>
		public static void RunFrame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.now += deltaTime;
			Time.frameCount++;
			Input.NextFrame();
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject obj in runningObjects) {
				foreach (Component component in obj.components) {
					if (component is MonoBehaviour)
						behaviours.Add((MonoBehaviour)component);
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!updates.ContainsKey(behaviour)) {
					updates[behaviour] = Method(behaviour, "Update");
					Action start = Method(behaviour, "Start");
					if (start != null)
						start();
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Action update = updates[behaviour];
				if (update != null)
					update();
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.Due())
					coroutine.Step();
			}
			coroutines.RemoveAll(coroutine => coroutine.done || coroutine.owner.gameObject.destroyAt <= Time.now);
			runningObjects.RemoveAll(obj => obj.destroyAt <= Time.now);
			if (levelToLoad >= 0) {
				runningObjects.Clear();
				coroutines.Clear();
				updates.Clear();
				loadedLevel = levelToLoad;
				levelToLoad = -1;
				sceneBuilder(loadedLevel);
			}
		}

		static Action Method (MonoBehaviour behaviour, string name) {
			MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), behaviour, method);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		internal static double now;
		internal static int frameCount;
	}

	public static class Input {
		/// <summary>The start's pointer: where it is, in screen pixels, and whether button 0 is held.</summary>
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		static bool wasHeld, down, up;

		internal static void NextFrame () {
			down = mouseHeld && !wasHeld;
			up = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && up;
		}
	}

	/// <summary>One orthographic camera at (0, 0, -100), looking along +z at a 480 x 800 pixel screen 10 world units high.</summary>
	public sealed class Camera {
		public static readonly Camera main = new Camera();
		const float unitsPerPixel = 10f / 800;

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return new Vector3((position.x - 240) * unitsPerPixel, (position.y - 400) * unitsPerPixel, -100 + position.z);
		}

		/// <summary>A ray from the world point under the pixel, along +z.</summary>
		public Ray ScreenPointToRay (Vector3 position) {
			Ray ray = new Ray();
			ray.origin = ScreenToWorldPoint(position);
			return ray;
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		/// <summary>Hits the running object nearest the camera whose BoxCollider (its position plus or minus half its scale, in x and y) holds the ray's point.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach (GameObject obj in Application.runningObjects) {
				Transform box = obj.transform;
				if (obj.GetComponent(typeof(BoxCollider)) != null
					&& Math.Abs(ray.origin.x - box.position.x) <= box.localScale.x / 2
					&& Math.Abs(ray.origin.y - box.position.y) <= box.localScale.y / 2
					&& (hit.transform == null || box.position.z < hit.transform.position.z))
					hit.transform = box;
			}
			return hit.transform != null;
		}
	}

	/// <summary>Kept in a small file in the working folder, so that it lasts from one run to the next.</summary>
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";

		public static float GetFloat (string key) {
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					if (line.StartsWith(key + "="))
						return float.Parse(line.Substring(key.Length + 1), CultureInfo.InvariantCulture);
				}
			}
			return 0f;
		}

		public static void SetFloat (string key, float value) {
			List<string> lines = new List<string>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					if (!line.StartsWith(key + "="))
						lines.Add(line);
				}
			}
			lines.Add(key + "=" + value.ToString("R", CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}
}
