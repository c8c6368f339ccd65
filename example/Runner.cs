/*
 * A Runner resets the host and sends every Debug line to log and to the optional echo. It then
 * registers three scenes and one resource, all under names that pass through Screens.Decode, and
 * loads the first scene at once. Run splits its input into lines and each line into words, and
 * Execute acts on the first word, advancing the host one EngineHost.Step per frame. Click, Find
 * and Show all walk EngineHost.Live and skip objects the host marks as assets, so template copies
 * are never pressed, found or listed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does the engine's part: registers the screens and the sound prefab, opens the home screen, and
	/// runs typed commands (key, touch, click, open, wait, show).
	/// </summary>
	public class Runner
	{
		/// <summary>
		/// Holds every line logged through Debug, in order, for the whole life of the Runner.
		/// </summary>
		public readonly List<string> log = new List<string>();
		public Action<string> echo;

		public Runner()
		{
			EngineHost.Reset();
			// The hook is set before the first LoadNow, so lines logged while the home scene loads
			// are captured too.
			Debug.output = line =>
			{
				log.Add(line);
				echo?.Invoke(line);
			};
			EngineHost.RegisterScene(Screens.Decode("AVshIg=="), Screens.Home);
			EngineHost.RegisterScene(Screens.Decode("G1EtIxE="), Screens.Ready);
			EngineHost.RegisterScene(Screens.Decode("BFUlKQ=="), Screens.Level);
			EngineHost.Build(() => EngineHost.RegisterResource(Screens.Decode("Gls5KQw5KFotIA0G"), Screens.SoundPrefab()));
			EngineHost.LoadNow(Screens.Decode("AVshIg=="));
		}

		public void Run(string commands)
		{
			foreach (string line in commands.Split('\n'))
			{
				// Trim and RemoveEmptyEntries turn "  key  Space " into ["key", "Space"], and a
				// blank line gives no words and is skipped.
				string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length > 0)
				{
					try
					{
						Execute(words);
					}
					catch (Exception e)
					{
						// A failure, such as a bad number or an unknown key name, becomes one
						// logged error line, and the remaining lines still run.
						Debug.LogError(e.GetType().Name + ": " + e.Message);
					}
				}
			}
		}

		void Execute(string[] words)
		{
			// The optional third word is a frame count: "key Space 5" holds Space for 5 steps, and
			// "key Space" holds it for 1. It is parsed for every command, so a non-numeric third
			// word fails even where it is not used.
			int frames = words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 1;
			switch (words[0])
			{
				case "key":
					KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
					EngineHost.SetKey(key, true);
					Wait(frames);
					EngineHost.SetKey(key, false);
					break;
				case "touch":
					// "touch Jump" reads MainScene.btn_PlayerJump from the current instance. An
					// unknown suffix makes GetField return null, and the GetValue call then
					// throws.
					ETCButton button = (ETCButton)typeof(MainScene).GetField("btn_Player" + words[1]).GetValue(MainScene.Instance);
					button.onDown.Invoke();
					// onPressed fires once before each step, so a count of 3 gives three presses
					// and three steps between onDown and onUp.
					for (int i = 0; i < frames; i++)
					{
						button.onPressed.Invoke();
						EngineHost.Step();
					}
					button.onUp.Invoke();
					break;
				case "click":
					Click(words[1]);
					break;
				case "open":
					Find(words[1]).SetActive(true);
					break;
				case "wait":
					Wait(int.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "show":
					Debug.Log(Show());
					break;
				default:
					Debug.Log("unknown command: " + string.Join(" ", words));
					break;
			}
		}

		static void Wait(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				EngineHost.Step();
			}
		}

		/// <summary>Calls a public method on the first active component of the named type, as a screen button does.</summary>
		static void Click(string target)
		{
			string[] parts = target.Split('.');
			// parts[0] is tried as a type name, then inside the PriraDor namespace, and parts[1]
			// is the method name. Because the target is split on every dot, a namespaced type name
			// cannot be passed.
			Type type = typeof(MainScene).Assembly.GetType(parts[0]) ?? typeof(MainScene).Assembly.GetType("PriraDor." + parts[0]);
			foreach (GameObject go in EngineHost.Live())
			{
				Component component = go.activeInHierarchy ? go.GetComponent(type) : null;
				if (component != null && !EngineHost.IsAsset(go))
				{
					MethodInfo method = type.GetMethod(parts[1]);
					// Only the first match is invoked. Every argument is null, which reflection
					// turns into the default value for value-type parameters.
					method.Invoke(component, new object[method.GetParameters().Length]);
					return;
				}
			}
			Debug.Log("nothing to click: " + target);
		}

		/// <summary>An object of the screen by name, active or not (a menu button showing a popup).</summary>
		static GameObject Find(string name)
		{
			// Unlike Click, this also accepts inactive objects, which is how a hidden popup gets
			// opened. When no name matches it returns null, so "open" throws in SetActive and Run
			// logs the error.
			return EngineHost.Live().Find(go => go.name == name && !EngineHost.IsAsset(go));
		}

		public string Show()
		{
			StringBuilder text = new StringBuilder("screen " + EngineHost.loadedLevel + "\n");
			// Each public field of GameContex is read with a null target and appended to the
			// header line.
			foreach (FieldInfo f in typeof(GameContex).GetFields())
			{
				text.Append(f.Name + "=" + f.GetValue(null) + " ");
			}
			foreach (GameObject go in EngineHost.Live())
			{
				if (!go.activeInHierarchy || EngineHost.IsAsset(go))
				{
					continue;
				}
				text.Append("\n" + go.name + " " + go.transform.position);
				UILabel label = go.GetComponent<UILabel>();
				UnityEngine.UI.Text uiText = go.GetComponent<UnityEngine.UI.Text>();
				tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
				UISprite sprite = go.GetComponent<UISprite>();
				tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
				AudioSource audio = go.GetComponent<AudioSource>();
				text.Append(label != null ? " text " + label.text : "");
				text.Append(uiText != null ? " text " + uiText.text : "");
				text.Append(mesh != null ? " text " + mesh.text : "");
				text.Append(sprite != null ? " sprite " + sprite.spriteName : "");
				text.Append(animator != null && animator.playing != null ? " anim " + animator.playing : "");
				text.Append(audio != null && audio.isPlaying ? " playing" : "");
			}
			return text.ToString();
		}
	}
}
