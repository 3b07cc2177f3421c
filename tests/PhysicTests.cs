/*
 * Checks that the velocity AHPhysic gives for a target carries a lone sphere to it under the
 * physics step, landing within 0.3 on x and z.
 */
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PhysicTests
{
	[Fact]
	public void BallGivenTheVelocityLandsOnTheTarget()
	{
		Engine.LoadLevel("none");
		GameObject ball = new GameObject("ball");
		ball.AddComponent<SphereCollider>().radius = 0.11f;
		Rigidbody body = ball.AddComponent<Rigidbody>();
		ball.transform.position = new Vector3(10, 0.11f, 4);
		Vector3 target = new Vector3(-10, 0.11f, -2);
		body.velocity = AHPhysic.GetVelocityForTarget(ball, 3f, target).velocity;
		int frames = 0;
		// Frames run until the ball is falling at or below the target's height. The 600-frame cap
		// ends the loop even if the ball never gets there.
		while(!(body.velocity.y < 0 && ball.transform.position.y <= target.y) && frames++ < 600)
			Engine.Frame();
		Assert.InRange(ball.transform.position.x, target.x - 0.3f, target.x + 0.3f);
		Assert.InRange(ball.transform.position.z, target.z - 0.3f, target.z + 0.3f);
	}
}
