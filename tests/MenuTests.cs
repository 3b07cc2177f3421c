/*
 * Loads the Menu scene through Host and drives it with "send Menu" messages. The tests check the
 * stats labels built from saved prefs, the sliding of screens, the sound toggle, and which scene
 * each game button loads. Saved prefs and the game mode outlive a test, so each test sets the ones
 * it relies on before Load.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuOpensWithTheSavedStats()
	{
		Host.NewPrefs(3, 9);
		Host.Load("Menu");
		// The three labels are checked together for 3 goals out of 9 shots.
		Assert.Equal(("3", "9", "30%"), (Host.Text("AllGoal"), Host.Text("AllShoot"), Host.Text("AllAccuracy")));
		Host.NewPrefs(0, 0);
		Host.Load("Menu");
		// With no shots saved, accuracy must read 0%.
		Assert.Equal(("0", "0", "0%"), (Host.Text("AllGoal"), Host.Text("AllShoot"), Host.Text("AllAccuracy")));
	}

	[Fact]
	public void EachScreenComesToTheOriginAndTheOneOnViewGoes()
	{
		Host.NewPrefs(0, 0);
		Host.Load("Menu");
		string previous = "MainScreen";
		// Each step must bring the named screen to the origin and move the one shown before it to
		// x 2048. The loop ends back on MainScreen.
		foreach(var (method, screen) in new[] { ("GotoStatisticScreen", "StatisticScreen"), ("GotoOptionsScreen", "OptionScreen"), ("GotoMainScreen", "MainScreen") })
		{
			Host.Run("send Menu " + method);
			Assert.Equal(Vector3.zero, Host.Find(screen).transform.position);
			Assert.Equal(Vector3.right * 2048, Host.Find(previous).transform.position);
			previous = screen;
		}
		// Console output is captured so that the "ad shown" line can be found; afterwards adReady
		// must be true.
		string log = Host.Output(() => Host.Run("send Menu GotoKickOffScreen"));
		Assert.Equal(Vector3.zero, Host.Find("KickOffScreen").transform.position);
		Assert.Equal(Vector3.right * 2048, Host.Find("MainScreen").transform.position);
		Assert.Contains("ad shown", log);
		Assert.True(StartApp.StartAppWrapper.adReady);
	}

	[Fact]
	public void SoundOnOffFlipsTheSoundAndTheLabel()
	{
		Host.Load("Menu");
		// Two sends must turn sound, volume and label off and then back on.
		Host.Run("send Menu SounOnOff");
		Assert.Equal((false, 0f, "SOUND OFF"), (GameManager.SoundOn, NGUITools.soundVolume, Host.Text("SoundOnOff")));
		Host.Run("send Menu SounOnOff");
		Assert.Equal((true, 1f, "SOUND ON"), (GameManager.SoundOn, NGUITools.soundVolume, Host.Text("SoundOnOff")));
	}

	[Fact]
	public void TheGameButtonsLoadTheirScenes()
	{
		// Each button is pressed while the other mode is preloaded, so a changed mode shows that
		// the button set its own.
		foreach(var (method, mode) in new[] { ("GotoKickOffGame", GameManager.GamePlay.TimeAttack), ("GotoTimeAttackGame", GameManager.GamePlay.KickOff) })
		{
			Host.Load("Menu", mode);
			GameObject loading = Host.Find("LoadingScreen");
			Host.Run("send Menu " + method);
			Assert.Equal(Vector3.zero, loading.transform.position);
			Assert.NotEqual(mode, GameManager.gamePlay);
			Assert.NotNull(Host.Get<AHShootBall>("Ball"));
		}
		Host.Load("Menu");
		Host.Run("send Menu GotoTraining");
		Assert.NotNull(Host.Get<AHTrainingBall>("Ball"));
	}
}
