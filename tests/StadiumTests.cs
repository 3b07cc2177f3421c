/*
 * Plays the stadium the way a player reaches it: through the Menu's game buttons, then by swipes
 * from the ball's screen spot and by messages. Shoot waits for the shot to end before the tests
 * check score, lives, clock, saved stats, keeper and camera. The constants are pixel offsets for a
 * swipe that scores, one aimed at the keeper, and one that goes wide.
 */
using System;
using UnityEngine;
using Xunit;

public class StadiumTests
{
	const int goalX = 140, goalY = 150, savedY = 294, wideX = 400, wideY = 60;

	/// <summary>Into the game as a player gets there: from the Menu's button.</summary>
	static void Play(string button = "GotoKickOffGame")
	{
		Host.Load("Menu");
		Host.Run("send Menu " + button, "wait 1");
	}

	/// <summary>
	/// A shot counts as over only once it is finished, no longer shooting, and the simulation ball
	/// is hidden again.
	/// </summary>
	static bool ShotOver() => AHShootBall.Instance.finishingShoot() && !AHShootBall.Instance.isShooting && !Host.Active("SimulationBall");

	static void Shoot(int dx, int dy)
	{
		Host.Swipe(dx, dy);
		// The wait for the simulation ball to show comes first, so ShotOver's check that it is
		// hidden is made after the shot has begun.
		Host.Until(() => Host.Active("SimulationBall"), 5);
		Host.Until(ShotOver);
	}

	[Fact]
	public void SwipeOnTheBallShootsAndAGoalCounts()
	{
		Play();
		Vector3 spot = Host.Find("Ball").transform.position;
		string log = Host.Output(() => Shoot(goalX, goalY));
		Assert.Contains("OnTriggerEnter GoalTrigger", log);
		Assert.Equal((1, 1, "Goals : 1"), (GameManager.lastShoot, GameManager.goal, Host.Text("Score")));
		Assert.True(Host.Active("GoalParticle"));
		Assert.NotEqual(spot, Host.Find("Ball").transform.position);
		// After a goal, the ball must leave its first spot and sit on BallInitialPosition.
		Assert.Equal(Host.Find("BallInitialPosition").transform.position, Host.Find("Ball").transform.position);
	}

	[Fact]
	public void AShotAtTheKeeperIsSavedAsAMiss()
	{
		Play();
		int misses = 0;
		// The miss callback counts its calls. A save must raise it once and count the shot without
		// a goal.
		AHShootBall.Instance.RegisterOnMiss(() => misses++);
		Shoot(0, savedY);
		Assert.Equal((1, 0, 1), (GameManager.lastShoot, GameManager.goal, misses));
		Assert.True(Host.Active("MissedParticle"));
	}

	[Fact]
	public void ASwipeOffTheBallOrTooFlatCountsNoShot()
	{
		Play();
		Vector3 spot = Host.Find("Ball").transform.position;
		// The first swipe starts far from the ball. The second starts on the ball but moves only
		// 60 right and 66 down. Neither may shoot, move the ball, or leave InputCollider disabled.
		Host.Run("down 100 100", "move 100 400", "up 100 400", "down 640 266", "move 700 200", "up 700 200", "wait 30");
		Assert.Equal(0, GameManager.lastShoot);
		Assert.False(Host.Active("SimulationBall"));
		Assert.Equal(spot, Host.Find("Ball").transform.position);
		Assert.True(Host.Get<Collider>("InputCollider").enabled);
	}

	[Fact]
	public void KeeperDivesTowardTheSampleOrStandsWhenItIsWide()
	{
		Play();
		Transform keeper = Host.Find("Keeper").transform;
		// The keeper gets a parent at x 3, so its local position differs from its world position.
		keeper.parent = new GameObject("Goal").transform;
		keeper.parent.position = Vector3.right * 3;
		Gardien.Instance.BallCheck(1f, 7f, 0.8f);
		Host.Run("wait 60");
		// Each of the three BallCheck calls follows a reset. The first must leave the keeper at
		// localPosition (-52, 0, 0), and the others must play a zone clip and end within a band of
		// z.
		Assert.Equal(new Vector3(-52, 0, 0), keeper.localPosition);
		Gardien.Instance.ResetKeeper();
		Gardien.Instance.BallCheck(1f, -2f, 0.8f);
		Host.Run("wait 60");
		Assert.True(Gardien.Instance.animation.IsPlaying("Rzone02_0"));
		Assert.InRange(keeper.position.z, -1.3f, -1.1f);
		Gardien.Instance.ResetKeeper();
		Gardien.Instance.BallCheck(2f, 2f, 0.8f);
		Host.Run("wait 60");
		Assert.True(Gardien.Instance.animation.IsPlaying("Lzone03_0"));
		Assert.InRange(keeper.position.z, 2f, 2.1f);
	}

	[Fact]
	public void KickOffLivesFollowGoalsAndMisses()
	{
		Play();
		// Reads which of the three life icons are shown.
		bool[] Lives() => Array.ConvertAll(new[] { "Life0", "Life1", "Life2" }, Host.Active);
		// One life shows at the start, a goal adds one, and a miss takes one away. From a single
		// life, the first further miss leaves the game running and the second ends it.
		Assert.Equal(new[] { true, false, false }, Lives());
		Shoot(goalX, goalY);
		Assert.Equal(new[] { true, true, false }, Lives());
		Shoot(wideX, wideY);
		Assert.Equal(new[] { true, false, false }, Lives());
		Shoot(wideX, wideY);
		Assert.False(GameManager.gameOver);
		Shoot(wideX, wideY);
		Assert.True(GameManager.gameOver);
	}

	[Fact]
	public void TimeAttackClockRunsBetweenShotsGainsOnGoalsAndEndsTheGame()
	{
		Play("GotoTimeAttackGame");
		// The label's ':' becomes '.' and is parsed with invariant culture, so '.' is read as the
		// decimal mark whatever the machine's locale.
		float Clock() => float.Parse(Host.Text("Timer").Replace(':', '.'), System.Globalization.CultureInfo.InvariantCulture);
		Host.Run("wait 60");
		Assert.InRange(Clock(), 43.95f, 44.05f);
		Host.Swipe(goalX, goalY);
		Host.Until(() => AHShootBall.Instance.isShooting, 10);
		float atShot = Clock();
		Host.Run("wait 30");
		// The clock must not move while the shot is in flight. After the shot ends, it must read
		// about 5 more than it did at the shot.
		Assert.Equal(atShot, Clock());
		Host.Until(ShotOver);
		Assert.InRange(Clock(), atShot + 4.9f, atShot + 5.01f);
		// Allows up to 3600 frames for the clock to run out to 00:00.
		Host.Until(() => GameManager.gameOver, 60 * 60);
		Assert.Equal("00:00", Host.Text("Timer"));
	}

	[Fact]
	public void GameOverSavesTheSessionAndReturnsToTheMenu()
	{
		Host.NewPrefs(2, 5);
		Play();
		Shoot(goalX, goalY);
		// Forcing gameOver after one goal makes the session of 1 goal from 1 shot add to the saved
		// 2 and 5, giving 3 and 6.
		GameManager.gameOver = true;
		Host.Run("wait 2");
		Assert.True(Host.Active("GameOverScreen"));
		// The game-over screen must still exist 240 frames later. After 62 more, the Menu labels
		// and the saved prefs must show the new totals.
		Host.Run("wait 240");
		Assert.NotNull(Host.Find("GameOverScreen"));
		Host.Run("wait 62");
		Assert.Equal(("3", "6"), (Host.Text("AllGoal"), Host.Text("AllShoot")));
		Assert.Equal((3, 6), (PlayerPrefs.GetInt("Goal"), PlayerPrefs.GetInt("Shoot")));
	}

	[Fact]
	public void BackKeyPausesAndTheQuitMenuResumesOrLeaves()
	{
		Host.NewPrefs(0, 0);
		Play();
		Host.Run("key Escape");
		// Escape must show QuitMenu and set time scale and volume to 0. ResumeGame must set both
		// back to 1.
		Assert.Equal((true, 0f, 0f), (Host.Active("QuitMenu"), Time.timeScale, AudioListener.volume));
		Host.Run("send GameManager ResumeGame");
		Assert.Equal((false, 1f, 1f), (Host.Active("QuitMenu"), Time.timeScale, AudioListener.volume));
		Shoot(goalX, goalY);
		// Leaving through the quit menu must restore the volume, and the Menu must count the shot
		// already taken.
		Host.Run("key Escape", "send GameManager GotoMenuFromGame", "wait 1");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(("1", "1"), (Host.Text("AllGoal"), Host.Text("AllShoot")));
	}

	[Fact]
	public void HowToPlayScalesInAndOut()
	{
		Play();
		Transform howToPlay = Host.Find("HowToPlay").transform;
		// Each 40-frame wait must be enough for the scale to finish at one or at zero.
		Host.Run("send GameManager ShowHowToPlay", "wait 40");
		Assert.Equal(Vector3.one, howToPlay.localScale);
		Host.Run("send GameManager HideHowToPlay", "wait 40");
		Assert.Equal(Vector3.zero, howToPlay.localScale);
	}

	[Fact]
	public void CameraFollowsTheReplayAndOnActivateFlipsTheMute()
	{
		Play();
		AudioSource crowd = Host.Get<AudioSource>("Crowd");
		Assert.False(crowd.mute);
		Host.Run("send Main Camera OnActivate");
		// OnActivate must turn the crowd's mute from off to on.
		Assert.True(crowd.mute);
		Transform camera = Host.Find("Main Camera").transform;
		float height = camera.position.y;
		Host.Swipe(goalX, goalY);
		Host.Until(() => AHShootBall.Instance.isShooting, 10);
		Host.Run("wait 20");
		Assert.True(camera.position.y > height + 1);
		Vector3 toBall = (Host.Find("Ball").transform.position - camera.position).normalized;
		// Twenty frames into the shot, the camera must be more than 1 higher than before and face
		// the ball within about 8 degrees, since acos(0.99) is about 8.1.
		Assert.True(Vector3.Dot(camera.forward, toBall) > 0.99f);
	}
}
