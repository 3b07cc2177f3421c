// The scenes that the code loads by name, built as objects in place of Unity's scene files: only the
// objects that the scripts look up or are handed, with the names, tags, layers and colliders that
// their code tests. Metres; the goal line is at x = -52, its centre at z = 0.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static readonly Vector3 goalCentre = new Vector3(-52, 1.22f, 0);
	public const float ballRadius = 0.11f;

	public static void Register()
	{
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Stadium2"] = Stadium2;
		Engine.scenes["Training"] = Training;
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.SetActive(active);
		return go;
	}

	static GameObject Box(string name, Vector3 centre, Vector3 size, bool trigger = false, int layer = 0, Transform parent = null)
	{
		GameObject go = Make(name, centre, parent);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		go.layer = layer;
		return go;
	}

	static GameObject Sphere(string name, Vector3 centre, float radius, bool trigger, int layer, Transform parent = null)
	{
		GameObject go = Make(name, centre, parent);
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		go.layer = layer;
		return go;
	}

	static T With<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

	static UILabel Label(string name, Transform parent, string text = "", bool active = true)
	{
		UILabel label = With<UILabel>(Make(name, Vector3.zero, parent, active));
		label.text = text;
		return label;
	}

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	static AudioSource Sound(GameObject go, float length)
	{
		AudioSource source = With<AudioSource>(go);
		source.clip = length > 0 ? Clip(go.name, length) : null;
		return source;
	}

	static Animation Clips(GameObject go, params string[] names)
	{
		Animation animation = With<Animation>(go);
		foreach(string name in names)
			animation.AddClip(new AnimationClip { name = name, length = 1f }, name);
		return animation;
	}

	static Camera MainCamera()
	{
		GameObject go = Make("Main Camera", Vector3.zero);
		go.tag = "MainCamera";
		return With<Camera>(go);
	}

	/// <summary>The ground, with its top at y = 0, and the goal-line trigger that the balls report.</summary>
	static void Pitch()
	{
		Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(140, 1, 100));
		Box("GoalTrigger", new Vector3(-50.8f, 3, 0), new Vector3(0.2f, 6, 14), true);
	}

	static void Menu()
	{
		Menu menu = With<Menu>(Make("Menu", Vector3.zero));
		menu.mainScreen = Make("MainScreen", Vector3.zero);
		Vector3 away = Vector3.right * 2048;
		menu.kickOffScreen = Make("KickOffScreen", away);
		menu.optionScreen = Make("OptionScreen", away);
		menu.statisticScreen = Make("StatisticScreen", away);
		menu.loadingScreen = Make("LoadingScreen", away);
		menu.soundOnOff = Label("SoundOnOff", menu.optionScreen.transform, "SOUND ON");
		menu.allGoal = Label("AllGoal", menu.statisticScreen.transform);
		menu.allShoot = Label("AllShoot", menu.statisticScreen.transform);
		menu.allAccuracy = Label("AllAccuracy", menu.statisticScreen.transform);
	}

	/// <summary>Spots at that distance from the goal centre, on the +x side, at ball height.</summary>
	static List<Transform> Spots(int distance) => new[] { -20f, 0f, 20f }
		.Select(angle => Make("Initial" + distance + "m", goalCentre + Quaternion.AngleAxis(angle, Vector3.up) * Vector3.right * distance + Vector3.up * (ballRadius - goalCentre.y)).transform)
		.ToList();

	static void Stadium2()
	{
		Pitch();
		Box("Left", new Vector3(-52, 1.25f, -3.72f), new Vector3(0.12f, 2.5f, 0.12f));
		Box("Right", new Vector3(-52, 1.25f, 3.72f), new Vector3(0.12f, 2.5f, 0.12f));
		Box("Top", new Vector3(-52, 2.5f, 0), new Vector3(0.12f, 0.12f, 7.56f));
		Box("Filet", new Vector3(-54, 1.25f, 0), new Vector3(0.1f, 2.5f, 7.4f));
		Box("LeftFilet", new Vector3(-53, 1.25f, -3.72f), new Vector3(2, 2.5f, 0.1f));
		Box("RightFilet", new Vector3(-53, 1.25f, 3.72f), new Vector3(2, 2.5f, 0.1f));
		Box("TopFilet", new Vector3(-53, 2.55f, 0), new Vector3(2, 0.1f, 7.4f));
		Box("Boards", new Vector3(-58, 0.5f, 0), new Vector3(0.2f, 1, 60), false, 12);
		Box("InsideGoalTrigger", new Vector3(-52.95f, 1.2f, 0), new Vector3(2.1f, 2.4f, 7.2f), true);
		foreach(float z in new[] { -9.5f, 9.5f })
			Box("OutsideGoalTrigger", new Vector3(-54.6f, 4, z), new Vector3(4.8f, 8, 11.2f), true);
		Box("OutsideGoalTrigger", new Vector3(-54.6f, 5.4f, 0), new Vector3(4.8f, 5.2f, 7.8f), true);
		Box("GlobalTrigger", new Vector3(0, 15, 0), new Vector3(130, 40, 90), true);

		Camera camera = MainCamera();
		AHSimulationBall simulation = With<AHSimulationBall>(Sphere("SimulationBall", Vector3.up * ballRadius, ballRadius, false, 0));
		With<Rigidbody>(simulation.gameObject);

		GameObject start = Sphere("BallInitialPosition", Vector3.up * ballRadius, 0.3f, true, 0);
		GameObject input = Sphere("InputCollider", Vector3.zero, 0.2f, true, 13, start.transform);
		List<Transform>[] spots = { Spots(20), Spots(22), Spots(26), Spots(30) };

		GameObject wallRoot = Make("Wall", Vector3.zero);
		List<Transform> walls = Enumerable.Range(0, 3).Select(i => Make("Wall" + i, Vector3.zero, wallRoot.transform, i == 0).transform).ToList();
		AHShootWall wall = With<AHShootWall>(walls[0].gameObject);
		wall.players = Enumerable.Range(0, 5).Select(i =>
		{
			GameObject player = Make("Player" + i, Vector3.forward * (i - 2) * 0.6f, walls[0]);
			Clips(player, "Idle2");
			Box("PlayerCollider", new Vector3(0, 0.9f, 0), new Vector3(0.4f, 1.8f, 0.5f), false, 11, player.transform);
			return player.transform;
		}).ToArray();
		for(int i = 0; i < 5; i++)
		{
			Make("Place" + i, Vector3.forward * (i - 2) * 0.5f, walls[1]);
			Make("Place" + i, Vector3.forward * (i - 2) * 0.75f, walls[2]);
		}

		GameObject keeper = Make("Keeper", new Vector3(-52, 0, 0));
		GameObject ui = Make("UIShoot", Vector3.zero, null, false);
		AYUIShoot uiShoot = With<AYUIShoot>(ui);
		uiShoot.goalParticale = With<ParticleSystem>(Make("GoalParticle", Vector3.zero, ui.transform, false));
		uiShoot.missedParticle = With<ParticleSystem>(Make("MissedParticle", Vector3.zero, ui.transform, false));

		GameObject ballObject = Sphere("Ball", Vector3.up * ballRadius, ballRadius, false, 13);
		With<Rigidbody>(ballObject);
		Sound(ballObject, 0);
		AHShootBall ball = With<AHShootBall>(ballObject);
		ball.kick = Clip("kick", 0.3f);
		ball.hitNet = Clip("hitNet", 0.5f);
		ball.hitBar = Clip("hitBar", 0.5f);
		ball.goal = Make("Goal", Vector3.zero);
		ball.whouuu = Make("Whouuu", Vector3.zero);
		ball.crowd = Make("Crowd", Vector3.zero);
		ball.crowd2 = Make("Crowd2", Vector3.zero);
		AudioSource[] stadium = { Sound(ball.goal, 2f), Sound(ball.whouuu, 1.5f), Sound(ball.crowd, 30f), Sound(ball.crowd2, 30f) };
		ball.initialPosition = start.transform;
		ball.inputCollider = input;
		ball.cameraTarget = Make("CameraTarget", goalCentre).transform;
		ball.sBall = simulation;
		ball.mainCamera = camera;
		ball.aYUIShoot = uiShoot;
		ball.Initial20m = spots[0];
		ball.Initial22m = spots[1];
		ball.Initial26m = spots[2];
		ball.Initial30m = spots[3];
		ball.Players = walls;

		// The dives reach from the spot the keeper slides to: toward -z for the R clips, +z for the L ones.
		float[] reach = { 0.8f, 1.5f, 0.8f, 1.5f, -0.8f, -1.5f, -0.8f, -1.5f };
		Gardien gardien = With<Gardien>(Make("Gardien", Vector3.zero, keeper.transform));
		gardien.ball = ball;
		gardien.cameraPos = camera.transform;
		gardien.animationOffSets = reach.Select((z, i) => Make("DiveOffset" + i, Vector3.forward * z, keeper.transform).transform).ToArray();
		Clips(gardien.gameObject, "Rzone01_0", "Rzone02_0", "Rzone03_0", "Rzone04_0", "Lzone01_0", "Lzone02_0", "Lzone03_0", "Lzone04_0",
			"Rzone00-down_0", "Rzone00-up_0", "Rzone-Middle", "Rzone00-nice-up", "idle02");
		Box("KeeperCollider", new Vector3(0.4f, 0.95f, 0), new Vector3(0.4f, 1.9f, 0.8f), false, 0, keeper.transform).tag = "KeeperCollider";

		AHShootCamera follow = With<AHShootCamera>(camera.gameObject);
		follow.ball = ball;
		(follow.sd1, follow.sd2, follow.sd3, follow.sd4) = (stadium[0], stadium[1], stadium[2], stadium[3]);

		GameObject managerObject = Make("GameManager", Vector3.zero);
		GameManager manager = With<GameManager>(managerObject);
		manager.quitMenu = Make("QuitMenu", Vector3.zero);
		manager.gameOverScreen = Make("GameOverScreen", Vector3.zero);
		manager.labelScore = Label("Score", null);
		manager.howToPlay = Make("HowToPlay", Vector3.zero);
		TweenScale tween = With<TweenScale>(manager.howToPlay);
		(tween.from, tween.to, tween.duration, tween.factor) = (Vector3.one, Vector3.zero, 0.5f, 1f);
		manager.howToPlay.transform.localScale = Vector3.zero;
		AHShootKickOff kickOff = With<AHShootKickOff>(managerObject);
		kickOff.enabled = false;
		kickOff.lives = Enumerable.Range(0, 5).Select(i => With<UISprite>(Make("Life" + i, Vector3.zero))).ToList();
		AHShootTimeAttack timeAttack = With<AHShootTimeAttack>(managerObject);
		timeAttack.enabled = false;
		timeAttack.timer = Label("Timer", null, "", false);
	}

	static void Training()
	{
		Pitch();
		Vector3 spot = new Vector3(-30, ballRadius, 0);
		GameObject ballObject = Sphere("Ball", spot, ballRadius, false, 13);
		With<Rigidbody>(ballObject);
		With<TrailRenderer>(ballObject);
		AHTrainingBall ball = With<AHTrainingBall>(ballObject);
		ball.inputCollider = Sphere("InputCollider", spot, 0.2f, true, 13);
		ball.initialPosition = Make("InitialPosition", spot).transform;
		ball.cameraTarget = Make("CameraTarget", goalCentre).transform;
		ball.mainCamera = MainCamera();
		Vector3 dir = (goalCentre - spot).normalized;
		ball.mainCamera.transform.position = Vector3.up * 0.3f + spot - dir * 2;
		ball.mainCamera.transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
		ball.handTexture = With<UITexture>(Make("Hand", Vector3.zero));
		Clips(ball.handTexture.gameObject, "handFlickRight", "handFlickLeft", "handFlickTop", "handFlickBottom");
		ball.welcomePanel = Make("WelcomePanel", Vector3.zero);
		ball.flickPanel = Make("FlickPanel", Vector3.zero);
		ball.flickLabel = Label("FlickLabel", ball.flickPanel.transform);
	}
}
