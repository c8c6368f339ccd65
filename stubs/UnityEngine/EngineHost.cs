// Stand-in for the game engine's player: the host's own members, to step frames, register scenes
// and assets, and say which keys are held.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Drives the stub engine from outside, with no Unity counterpart: each Step advances time,
	/// runs one frame, records the held keys so GetKeyDown sees only new presses, and then performs
	/// a load requested during the frame, destroying unkept root objects before building the scene.
	/// </summary>
	public static class EngineHost
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
		static string pendingLevel;

		public static string loadedLevel { get; private set; }

		/// <summary>Ends the run: every object, routine, held key and saved value goes.</summary>
		public static void Reset()
		{
			PlayerLoop.Clear();
			pendingLevel = null;
			held.Clear();
			heldBefore.Clear();
			Physics2D.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1f;
			Random.InitState(1);
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void RegisterResource(string name, GameObject asset)
		{
			MarkAsset(asset);
			asset.kept = true;
			resources[name] = asset;
		}

		internal static Object Resource(string name)
		{
			Object found;
			return resources.TryGetValue(name, out found) ? found : null;
		}

		public static void MarkAsset(GameObject go)
		{
			go.asset = true;
		}

		public static bool IsAsset(GameObject go)
		{
			return go.isAsset;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
			{
				held.Add(key);
			}
			else
			{
				held.Remove(key);
			}
		}

		/// <summary>Runs the action with Awake held back, then wakes what it made.</summary>
		public static void Build(Action build)
		{
			PlayerLoop.building++;
			try
			{
				build();
			}
			finally
			{
				PlayerLoop.building--;
			}
			foreach (GameObject go in Live())
			{
				PlayerLoop.AwakeTree(go);
			}
		}

		public static void LoadNow(string name)
		{
			foreach (GameObject go in Live())
			{
				if (go.transform.parent == null && !go.kept && !go.destroyed)
				{
					PlayerLoop.DestroyNow(go);
				}
			}
			loadedLevel = name;
			Build(scenes[name]);
		}

		internal static void RequestLoad(string name)
		{
			pendingLevel = name;
		}

		public static void Step()
		{
			Time.Advance();
			PlayerLoop.Frame();
			heldBefore.Clear();
			heldBefore.UnionWith(held);
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				LoadNow(name);
			}
		}

		public static List<GameObject> Live()
		{
			return PlayerLoop.Live();
		}
	}
}
