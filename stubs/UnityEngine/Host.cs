// Stand-in for the Unity engine (UnityEngine), which this project does not have. Host is the part
// the engine itself plays and that the game never calls: it keeps the scenes (built in code, as
// the engine would load them), runs frames (Awake, Start, Update, coroutines, OnPostRender), and
// takes the mouse, the screen size and the device's answers from the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;

		public class Shape
		{
			public int mode;
			public List<Vector3> vertices = new List<Vector3>();
			public List<Color> colors = new List<Color>();
		}

		public class Sound
		{
			public AudioClip clip;
			public float volume;
		}

		internal class SceneEntry
		{
			public int index;
			public string name;
			public Action build;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static int deferAwake;
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<SceneEntry> scenes = new List<SceneEntry>();
		static readonly List<KeyValuePair<SceneEntry, AsyncOperation>> loads = new List<KeyValuePair<SceneEntry, AsyncOperation>>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		// What GL drew and what the audio sources played, oldest first.
		public static readonly List<Shape> Drawn = new List<Shape>();
		public static readonly List<Sound> Played = new List<Sound>();

		static Host() { Reset(); }

		// Forgets every object, scene, preference and recording, as a fresh install would start.
		public static void Reset()
		{
			Restart();
			PlayerPrefs.values.Clear();
			Parse.ParseUser.accounts.Clear();
			Parse.ParseUser.CurrentUser = null;
		}

		// Ends the running game but keeps the saved preferences, the sign-in service's accounts and the
		// device's cached session, as quitting and starting again would.
		public static void Restart()
		{
			objects.Clear();
			destroyQueue.Clear();
			pendingAwake.Clear();
			scenes.Clear();
			loads.Clear();
			deferAwake = 0;
			Drawn.Clear();
			Played.Clear();
			Social.Active = null;
			Time.frames = 0;
			Application.loadedLevel = -1;
			Application.loadedLevelName = string.Empty;
			SetScreen(1024, 768);
			Release(0);
			ClearEdges();
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes.Add(new SceneEntry { index = index, name = name, build = build });
		}

		internal static SceneEntry Scene(int index)
		{
			return scenes.FirstOrDefault(s => s.index == index) ?? new SceneEntry { index = index, name = string.Empty };
		}

		internal static SceneEntry Scene(string name)
		{
			return scenes.First(s => s.name == name);
		}

		// Loads a registered scene at once, in place of all but the objects kept with DontDestroyOnLoad.
		public static void LoadScene(int index) { Load(Scene(index), false); }
		public static void LoadScene(string name) { Load(Scene(name), false); }

		// Builds objects beside the loaded ones, waking them once all are built, as a scene load does.
		public static void Build(Action build)
		{
			deferAwake++;
			build();
			deferAwake--;
			FlushAwake();
		}

		internal static AsyncOperation QueueLoad(SceneEntry scene, bool additive)
		{
			AsyncOperation op = additive ? new AsyncOperation() : null;
			loads.Add(new KeyValuePair<SceneEntry, AsyncOperation>(scene, op));
			return op;
		}

		static void Load(SceneEntry scene, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.persistent) Remove(go);
				Application.loadedLevel = scene.index;
				Application.loadedLevelName = scene.name;
			}
			if (scene.build != null) Build(scene.build);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void Press(float x, float y, int button = 0)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.held[button] = true;
			Input.down[button] = true;
		}

		public static void Move(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }

		public static void Release(int button = 0)
		{
			if (Input.held[button]) Input.up[button] = true;
			Input.held[button] = false;
		}

		static void ClearEdges()
		{
			for (int i = 0; i < 3; i++) Input.down[i] = Input.up[i] = false;
		}

		// The user types text into an input field: its value changes and its listeners hear of it.
		public static void Type(UIInput input, string text)
		{
			input.value = text;
			UIInput previous = UIInput.current;
			UIInput.current = input;
			EventDelegate.Execute(input.onChange);
			UIInput.current = previous;
		}

		// The page shown in a web view sends a message (a uniwebview:// address).
		public static void WebMessage(UniWebView view, string rawMessage) { view.Receive(new UniWebViewMessage(rawMessage)); }

		// The user asks the web view to close (the device's back button).
		public static bool WebClose(UniWebView view) { return view.AskToClose(); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			Time.frames++;
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "Update");
			RunCoroutines(false);
			foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().ToArray())
			{
				if (!cam.enabled || !cam.gameObject.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in cam.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(mb, "OnPostRender");
			}
			RunCoroutines(true);
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject) Remove((GameObject)o);
				else if (o is Component) RemoveComponent((Component)o);
			}
			destroyQueue.Clear();
			foreach (KeyValuePair<SceneEntry, AsyncOperation> load in loads.ToArray())
			{
				loads.Remove(load);
				Load(load.Key, load.Value != null);
				if (load.Value != null) load.Value.isDone = true;
			}
			ClearEdges();
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => mb).ToArray();
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Coroutine c in mb.coroutines.ToArray())
					if (mb && !c.done && mb.coroutines.Contains(c) && c.Ready(endOfFrame)) c.Step();
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || !mb.gameObject.activeInHierarchy) return;
			if (deferAwake > 0)
			{
				if (!pendingAwake.Contains(mb)) pendingAwake.Add(mb);
				return;
			}
			mb.awoken = true;
			Send(mb, "Awake");
		}

		static void FlushAwake()
		{
			if (deferAwake > 0) return;
			while (pendingAwake.Count > 0)
			{
				MonoBehaviour mb = pendingAwake[0];
				pendingAwake.RemoveAt(0);
				if (mb) Awake(mb);
			}
		}

		static void Remove(GameObject go)
		{
			go.transform.SetParentKeepLocal(null);
			foreach (Transform t in go.transform.SelfAndDescendants().ToArray())
			{
				foreach (Component c in t.gameObject.components.ToArray()) RemoveComponent(c);
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		static void RemoveComponent(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour) ((MonoBehaviour)c).coroutines.Clear();
			if (!(c is Transform)) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
		}

		// Calls a message method of the script, private ones too; an IEnumerator runs as a coroutine.
		static void Send(MonoBehaviour mb, string message)
		{
			string key = mb.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (System.Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null) return;
			object result;
			try
			{
				result = method.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
		}

		internal static System.Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				System.Type t = a.GetType("UnityEngine." + name) ?? a.GetType(name);
				if (t != null) return t;
			}
			return null;
		}
	}
}
