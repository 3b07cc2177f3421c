/*
 * Walks the training scene through its lessons with swipes that start at chosen screen points. A
 * swipe from the wrong start leaves the ball in place, and each right one moves it. Once "Good
 * try" shows and 362 frames pass, the next lesson's text and hand clip must show with the ball
 * back on its spot. After the last lesson come free shots.
 */
using UnityEngine;
using Xunit;

public class TrainingTests
{
	[Fact]
	public void LessonsFollowEachOtherUntilFreeShots()
	{
		Host.Load("Training");
		Transform ball = Host.Find("Ball").transform;
		Vector3 spot = ball.position;
		Animation hand = Host.Get<Animation>("Hand");
		Host.Run("send Ball BeginTrainning");
		Assert.Equal((false, true), (Host.Active("WelcomePanel"), hand.IsPlaying("handFlickRight")));
		// This first swipe must leave the ball where it stands.
		Host.Run("down 600 266", "move 600 266", "move 640 500", "up 640 500", "wait 30");
		Assert.Equal(spot, ball.position);
		foreach(var (x, y, next, clip) in new[] { (690, 266, "left side", "handFlickLeft"), (590, 266, "top", "handFlickTop"), (640, 300, "bottom", "handFlickBottom") })
		{
			Host.Run($"down {x} {y}", $"move {x} {y}", "move 640 500", "up 640 500", "wait 2");
			Assert.NotEqual(spot, ball.position);
			Host.Until(() => Host.Text("FlickLabel").StartsWith("Good try"), 300);
			Host.Run("wait 362");
			Assert.Equal(("Shoot the ball from the " + next, true, spot), (Host.Text("FlickLabel"), hand.IsPlaying(clip), ball.position));
		}
		// This swipe must end the lessons with the ready text while the ball stays on its spot.
		Host.Run("down 640 240", "move 640 240", "move 640 500", "up 640 500");
		Host.Until(() => Host.Text("FlickLabel") == "you are ready for the game", 300);
		Assert.Equal(spot, ball.position);
		Host.Run("down 640 266", "move 640 266", "move 640 500", "up 640 500");
		// The ball must still be away 170 frames after passing x -51, and back on its spot 20
		// frames later.
		Host.Until(() => ball.position.x < -51, 300);
		Host.Run("wait 170");
		Assert.NotEqual(spot, ball.position);
		Host.Run("wait 20");
		Assert.Equal(spot, ball.position);
		// This swipe starts at a corner and passes close to the ball's spot, and it must still
		// send the ball past z 20.
		Host.Run("down 0 0", "move 590 266", "move 1280 10", "up 1280 10", "wait 600");
		Assert.True(ball.position.z > 20);
		// While the pointer is held, the ball stays on its spot; it leaves only after release.
		Host.Run("down 640 266", "move 640 266");
		Assert.Equal(spot, ball.position);
		Host.Run("move 640 500", "up 640 500", "wait 2");
		Assert.NotEqual(spot, ball.position);
	}
}
