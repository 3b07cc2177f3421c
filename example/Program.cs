// The example host: it plays Unity's part for the scripts in src/. It registers the scenes that the
// code loads by name, loads the one named by its argument (Menu when there is none), then reads typed
// input from standard input, one command a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		// The same draws each run, so that a typed session plays the same way again.
		UnityEngine.Random.InitState(1);
		Engine.LoadLevel(args.Length > 0 ? args[0] : "Menu");
		for(string line; (line = Console.ReadLine()) != null;)
			Run(line);
	}

	/// <summary>The scene's object of that name, active or not.</summary>
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return;
		string rest = string.Join(" ", words.Skip(1));
		switch(words[0])
		{
			case "down":
			case "move":
			case "up":
				if(words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y))
				{
					Input.mousePosition = new Vector3(x, y, 0);
					Input.mouseHeld = words[0] != "up";
					Engine.Frame();
					return;
				}
				break;
			case "key":
				if(Enum.TryParse(rest, out KeyCode key) && key != KeyCode.None)
				{
					Input.keysPressed.Add(key);
					Engine.Frame();
					return;
				}
				break;
			case "wait":
				if(int.TryParse(rest, out int frames))
				{
					for(int i = 0; i < frames; i++)
						Engine.Frame();
					return;
				}
				break;
			case "send":
				if(words.Length >= 3)
				{
					string name = string.Join(" ", words.Skip(1).SkipLast(1));
					GameObject target = Find(name);
					if(target == null)
						Console.WriteLine("No object named " + name);
					else
						Engine.Frame(() => target.SendMessage(words[^1]));
					return;
				}
				break;
			case "show":
				Show(rest);
				return;
		}
		Console.WriteLine("Unknown command: " + line);
	}

	static void Show(string name)
	{
		GameObject go = Find(name);
		if(go == null)
		{
			Console.WriteLine("No object named " + name);
			return;
		}
		string line = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position;
		Camera camera = Camera.main;
		if(camera != null)
		{
			Vector3 pixel = camera.WorldToScreenPoint(go.transform.position);
			line += pixel.z > 0 ? string.Format(CultureInfo.InvariantCulture, " pixel ({0:F0}, {1:F0})", pixel.x, pixel.y) : " behind the camera";
		}
		UILabel label = go.GetComponent<UILabel>();
		if(label != null)
			line += " text \"" + label.text + "\"";
		Console.WriteLine(line);
	}
}
