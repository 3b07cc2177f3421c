using System;
using System.IO;
using UnityEngine;

/// <summary>Loads a scene of the example as the program does, with fresh saved stats and seeded draws.</summary>
static class Host
{
	static Host() => NewPrefs(0, 0);

	public static void Load(string scene, GameManager.GamePlay mode = GameManager.GamePlay.KickOff)
	{
		Scenes.Register();
		UnityEngine.Random.InitState(1);
		(Time.timeScale, AudioListener.volume, Input.mouseHeld) = (1f, 1f, false);
		(GameManager.SoundOn, GameManager.gamePlay) = (true, mode);
		Engine.LoadLevel(scene);
		Engine.Frame();
	}

	public static void NewPrefs(int goal, int shoot)
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		PlayerPrefs.SetInt("Goal", goal);
		PlayerPrefs.SetInt("Shoot", shoot);
	}

	public static GameObject Find(string name) => Program.Find(name);
	public static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();
	public static string Text(string name) => Get<UILabel>(name).text;
	public static bool Active(string name) => Find(name).activeInHierarchy;

	public static void Run(params string[] lines)
	{
		foreach(string line in lines)
			Program.Run(line);
	}

	/// <summary>Frames until done holds, at most that many.</summary>
	public static void Until(Func<bool> done, int frames = 900)
	{
		for(int i = 0; i < frames && !done(); i++)
			Engine.Frame();
	}

	/// <summary>A swipe from the ball, which the camera always shows at (640, 266), by (dx, dy) pixels.</summary>
	public static void Swipe(int dx, int dy) => Run("down 640 266", $"move {640 + dx / 2} {266 + dy / 2}", $"move {640 + dx} {266 + dy}", $"up {640 + dx} {266 + dy}");

	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		try { action(); } finally { Console.SetOut(console); }
		return writer.ToString();
	}
}
