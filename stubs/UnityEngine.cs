// Stand-in for the Unity engine: only the members that the scripts and the example's host call.
// Engine is the player's loop: scenes by build index, their objects, Awake, Start and Update.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static int scene;
		public static int? pending;
		public static bool quit;

		// Replaces the scene's objects, keeping those passed to DontDestroyOnLoad; Awake goes to all before Start to any.
		public static void Load(int index)
		{
			objects.RemoveAll(o => !o.keep);
			int first = objects.Count;
			scene = index;
			scenes[index]();
			List<Component> added = objects.Skip(first).SelectMany(o => o.components).ToList();
			// Unlike Unity, which calls Awake and Start only on components of active objects, this
			// stub sends both to every component the scene built, inactive panels included.
			Send(added, "Awake");
			Send(added, "Start");
		}

		public static void Frame(float seconds)
		{
			if (pending != null)
			{
				int index = pending.Value;
				pending = null;
				Load(index);
			}
			Time.deltaTime = seconds;
			Send(objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList(), "Update");
		}

		static void Send(List<Component> components, string message)
		{
			foreach (Component c in components)
			{
				c.GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.Invoke(c, null);
			}
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// The object leaves Engine.objects at once in this stub; Unity destroys it only after the
		/// current Update loop.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			Engine.objects.Remove(obj);
		}

		public static void DontDestroyOnLoad(GameObject obj)
		{
			obj.keep = true;
		}
	}

	public class GameObject : Object
	{
		public List<Component> components = new List<Component>();
		public Transform transform;
		public string tag;
		public bool activeSelf = true;
		public bool keep;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable, and Awake on first
		/// activation.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
	}

	public class Camera : Component
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	// Ints kept by key; Save writes them to the file that the setting PLAYERPREFS names, read back at the next start.
	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		static Dictionary<string, int> values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string identifier;

		public static void OpenURL(string url)
		{
			Console.WriteLine("open: " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Hands every call on to the active platform: a local one, whose player is not signed in, until another is activated.
	public static class Social
	{
		public static ISocialPlatform Active = new Local();

		public static ILocalUser localUser => Active.localUser;

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		bool underage { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowAchievementsUI();
		void ReportScore(long score, string board, Action<bool> callback);
	}

	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public bool authenticated => false;
		public string userName => "";
		public string id => "";
		public bool underage => false;

		public void Authenticate(Action<bool> callback)
		{
			callback(false);
		}

		public void ShowAchievementsUI()
		{
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(false);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		float fill = 1;

		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}

	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public Action onClick;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene loads at the start of the next frame.
		public static void LoadSceneAsync(int index)
		{
			Engine.pending = index;
		}
	}
}
