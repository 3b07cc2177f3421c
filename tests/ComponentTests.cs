/*
 * Tests single game components in hand-built scenes instead of loaded ones. Each test first
 * empties the scene, then builds objects with Make and Sphere, drives frames through Engine.Frame
 * or Host.Run, and checks positions, velocities, pool contents, timers and spawned objects. Engine
 * state is static and shared between tests, so every test begins with Empty, directly or through
 * Pool.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	/// <summary>A scene with nothing in it, for a test to set up as a scene would.</summary>
	static void Empty()
	{
		// The scene is registered with a builder that adds nothing, so the test must set up every
		// object it needs itself.
		Engine.scenes["Empty"] = () => { };
		Engine.LoadLevel("Empty");
	}

	static GameObject Make(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	static AHPool Pool(int max)
	{
		Empty();
		AHPool pool = Make("Pool", Vector3.zero).AddComponent<AHPool>();
		pool.max = max;
		pool.prefab = Make("Prefab", Vector3.zero);
		pool.prefab.AddComponent<AHPoolPrefab>();
		// This frame runs before the pool is returned, and PoolHandsOutTheOldestFreedAndGrows
		// expects two inactive clones to exist by then.
		Engine.Frame();
		return pool;
	}

	static GameObject Sphere(string name, Vector3 position, float radius)
	{
		GameObject go = Make(name, position);
		// The physics step treats a body's SphereCollider as its own collider, and the radius set
		// here is used both for contacts and for how many sub-moves a step takes.
		go.AddComponent<SphereCollider>().radius = radius;
		go.AddComponent<Rigidbody>();
		return go;
	}

	[Fact]
	public void AHBallSwipeKicksWithCurlAndRResetsBallAndPool()
	{
		Pool(2);
		GameObject camera = Make("Camera", new Vector3(0, 1, -5));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject ball = Sphere("Ball", new Vector3(0, 0.11f, 0), 0.11f);
		// The ball rests on the ground with its 0.11 radius, and Start marks that spot as where R
		// must put it back.
		ball.AddComponent<AHBall>().initialPosition = Make("Start", ball.transform.position).transform;
		Engine.Frame();
		AHPoolPrefab[] taken = { AHPool.InstantiateObject(), AHPool.InstantiateObject() };
		// The drag runs up the screen and then bends right before release. After two more frames,
		// the ball must move forward at more than 1 and spin at more than 1.
		Host.Run("down 640 200", "move 645 230", "move 650 260", "move 655 290", "move 660 320", "move 700 330", "move 740 330", "up 740 330", "wait 2");
		Rigidbody body = ball.rigidbody;
		Vector3 v0 = body.velocity;
		Assert.True(Vector3.Dot(v0, Vector3.forward) > 1f && body.angularVelocity.magnitude > 1f);
		Host.Run("wait 30");
		// The velocity must differ by more than 0.01 from the kick plus gravity times 0.5, so the
		// test expects a change on top of plain falling.
		Assert.True((body.velocity - v0 - Physics.gravity * 0.5f).magnitude > 0.01f);
		Host.Run("key R");
		// R must deactivate both pooled objects and leave the ball at rest on its start spot.
		Assert.All(taken, t => Assert.False(t.gameObject.active));
		Assert.Equal((new Vector3(0, 0.11f, 0), Vector3.zero), (ball.transform.position, body.velocity));
	}

	[Fact]
	public void PoolHandsOutTheOldestFreedAndGrows()
	{
		Pool(2);
		Assert.Equal(2, Engine.objects.Count(o => o.name == "Prefab(Clone)" && !o.active));
		// A third request goes past max 2, and getting index 2 shows that the pool grows instead
		// of refusing.
		AHPoolPrefab a = AHPool.InstantiateObject(), b = AHPool.InstantiateObject(), c = AHPool.InstantiateObject();
		Assert.Equal((0, 1, 2), (a.index, b.index, c.index));
		// b is moved off the origin so that freeing it can be seen to reset its position to zero
		// as well as deactivate it.
		b.transform.position = Vector3.one;
		AHPool.DestroyObject(b);
		AHPool.DestroyObject(a);
		Assert.Equal((false, Vector3.zero), (b.gameObject.active, b.transform.position));
		// b was freed before a and is handed out first, so the oldest freed object comes back
		// first.
		Assert.Same(b, AHPool.InstantiateObject());
		Assert.Same(a, AHPool.InstantiateObject());
		AHPool.DestroyObject(a);
		AHPool.DestroyAllObject();
		// After DestroyAllObject, all three objects are free again, so four requests give indexes
		// 0 to 3 in some order.
		Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 4).Select(i => AHPool.InstantiateObject().index).OrderBy(i => i));
	}

	[Fact]
	public void FallingTestsStopTheirTimersOnLandingOrCollision()
	{
		Empty();
		GravityTest free = Make("Free", Vector3.up).AddComponent<GravityTest>();
		GravityTest hit = Make("Hit", Vector3.up * 10).AddComponent<GravityTest>();
		hit.gameObject.AddComponent<BoxCollider>();
		// Stone starts 0.3 above Hit's box top, moving down at 20, so contact comes within the
		// first step and Hit's timer must stop before 0.1.
		Sphere("Stone", Vector3.up * 11, 0.2f).rigidbody.velocity = Vector3.up * -20;
		GameObject ground = Make("Ground", Vector3.up * -0.5f);
		// The ground's top face is at y 0. For free, the expected 0.44 to 0.48 range fits a 1 m
		// drop under 9.81, which takes sqrt(2 / 9.81), about 0.45 s.
		ground.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		// Counter's centre drops from 2 to a rest at 0.5, a fall of about 0.55 s. At the 0.02
		// fixed step that is about 27 steps, so index is expected between 25 and 30 and to equal
		// fixedTimeToCollide divided by 0.02.
		PhysicTest counter = Sphere("Counter", new Vector3(3, 2, 0), 0.5f).AddComponent<PhysicTest>();
		Host.Run("wait 60");
		Assert.InRange(free.fixedTimeToCollide, 0.44f, 0.48f);
		Assert.InRange(free.timeToCollide, 0.42f, 0.5f);
		Assert.True(hit.fixedTimeToCollide < 0.1f && hit.transform.position.y > 9.9f);
		Assert.InRange(counter.index, 25, 30);
		Assert.Equal(counter.index * 0.02f, counter.fixedTimeToCollide, 3);
		Assert.Equal(0.5f, counter.transform.position.y, 2);
	}

	[Fact]
	public void TestAnimMoveRunsAlongZAndAYDebugPathLeavesCubes()
	{
		Empty();
		GameObject mover = Make("Mover", new Vector3(1, 2, 3));
		mover.AddComponent<TestAnimMove>();
		Make("Path", new Vector3(4, 5, 6)).AddComponent<AYDebugPath>();
		Host.Run("wait 60");
		Assert.Equal(new Vector3(1, 2, 8), mover.transform.position);
		GameObject[] cubes = Engine.objects.Where(o => o.name == "Cube").ToArray();
		// After 60 frames there must be 60 cubes, each at the path's position with its collider
		// disabled.
		Assert.Equal(60, cubes.Length);
		Assert.All(cubes, c => Assert.Equal((false, new Vector3(4, 5, 6)), (c.collider.enabled, c.transform.position)));
	}

	[Fact]
	public void BallControlTurnsTheHighlightToTheHoveredRow()
	{
		Empty();
		BallControl control = Make("Control", Vector3.zero).AddComponent<BallControl>();
		control.highLight = Make("HighLight", Vector3.zero);
		GameObject row = Make("Row", Vector3.zero);
		// The row is turned 30 degrees about y, so a highlight that was never turned would not
		// pass the forward check.
		row.transform.localRotation = Quaternion.AngleAxis(30, Vector3.up);
		// The cell's name is a number and named's is not. The test expects the handler to throw
		// FormatException for the non-numeric name.
		GameObject cell = Make("3", Vector3.zero), named = Make("x", Vector3.zero);
		cell.transform.parent = named.transform.parent = row.transform;
		control.gameObject.SendMessage("MouseIsOver", cell);
		Assert.Equal(row.transform.forward, control.highLight.transform.forward);
		Assert.Throws<FormatException>(() => control.gameObject.SendMessage("MouseIsOver", named));
	}
}
