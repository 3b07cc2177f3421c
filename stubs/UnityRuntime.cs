// Stand-in for the Unity engine's time, input, screen, application, saved settings, camera, sound and
// animation (UnityEngine is a whole engine and can't be had here). Nothing is drawn or heard: sounds
// and clips only keep their state and length, and Debug.Log prints a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		/// <summary>Scaled time since the start.</summary>
		public static float time;
		public static float unscaledDeltaTime => Engine.frameTime;
		public static float realtimeSinceStartup;
	}

	public enum KeyCode { None, R, Escape }

	/// <summary>The host sets the pointer, whether button 0 is held, and the keys pressed this frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		static bool wasHeld;

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !wasHeld;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && wasHeld;
		public static bool GetKeyDown(KeyCode key) => keysPressed.Contains(key);

		internal static void EndFrame()
		{
			wasHeld = mouseHeld;
			keysPressed.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		/// <summary>An Android game: Escape is its back key.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(string name) => Engine.levelToLoad = name;
	}

	/// <summary>Integers kept in a file, one "key=value" a line, so that they outlive a run.</summary>
	public static class PlayerPrefs
	{
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "playerprefs.txt");
		static Dictionary<string, int> values;

		public static string path { get => file; set { file = value; values = null; } }

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>A perspective camera that looks down its local z; camera space looks down -z.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		float tanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		float aspect => (float)Screen.width / Screen.height;

		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * tanHalf * aspect, (2 * p.y / Screen.height - 1) * tanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>Pixel x and y, and the depth in front of the camera as z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (local.z * tanHalf * aspect) + 1) / 2 * Screen.width, (local.y / (local.z * tanHalf) + 1) / 2 * Screen.height, local.z);
		}

		public Matrix4x4 cameraToWorldMatrix => new Matrix4x4 { c0 = transform.right, c1 = transform.up, c2 = -transform.forward, c3 = transform.position };
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds.</summary>
		public float length;
	}

	/// <summary>Plays nothing: a source is playing from Play until its clip's length has passed in unscaled time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		float endTime = float.NegativeInfinity;

		public void Play() => endTime = Time.realtimeSinceStartup + (clip?.length ?? 0);
		public void Stop() => endTime = float.NegativeInfinity;
		public bool isPlaying => clip != null && Time.realtimeSinceStartup < endTime;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1f;
	}

	/// <summary>Keeps the clips and which one was played last; nothing moves.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
		public int GetClipCount() => states.Count;
		public bool IsPlaying(string name) => playing == name;
		public void Stop() => playing = null;

		public bool Play(string name)
		{
			if(!states.ContainsKey(name))
			{
				Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			playing = name;
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class TrailRenderer : Component
	{
		public float time, startWidth, endWidth;
	}
}
