using UnityEngine;

/// <summary>
/// Launch velocity, plus the rise time (tB) and fall time (tC) it was computed from.
/// </summary>
public class AHProjectile
{
	public Vector3 velocity;
	public float tB;
	public float tC;
}

public class AHPhysic 
{
	
	/// <summary>
	/// Flight time over an apex at height h: the rise from the object's y to h plus the fall from h
	/// to target.y, using gravity doubled. E.g. with g = 9.81, start y = 0, h = 3 and target.y = 0:
	/// tB = tC = sqrt(3 / 19.62) ≈ 0.39, total ≈ 0.78.
	/// </summary>
	public static float GetTimeForTarget(GameObject go,float h,Vector3 target)
	{
		float tB, tC;
		float gravity = 2.0f * -Physics.gravity.y;
		// Start coordinates
		var startY = go.transform.position.y;
		// Apex height and target height
		var apexY = h;
		var targetY = target.y;
		// Compute the time it would take the projectile to go from the start up to the apex
		tB = Mathf.Sqrt(Mathf.Abs(apexY - startY) / gravity);
		// Compute the time it would take the projectile to go from the apex down to the target
		tC = Mathf.Sqrt(Mathf.Abs(apexY - targetY) / gravity);
		return tB + tC;
	}

	/// <summary>
	/// Must use the same formulas as GetTimeForTarget so the returned times match the velocity.
	/// Horizontal parts come from half the x and z distance divided by the total time.
	/// </summary>
	public static AHProjectile GetVelocityForTarget(GameObject go,float h,Vector3 target)
	{
		AHProjectile output = new AHProjectile();
		float gravity = 2.0f * -Physics.gravity.y;
		// Start coordinates
		var startX = go.transform.position.x;
		var startY = go.transform.position.y;
		var startZ = go.transform.position.z;
		// Apex height and target coordinates
		var apexY = h;
		var targetX = target.x;
		var targetY = target.y;
		var targetZ = target.z;
		// Compute the time it would take the projectile to go from the start up to the apex
		var tB = Mathf.Sqrt(Mathf.Abs(apexY - startY) / gravity);
		// Compute the time it would take the projectile to go from the apex down to the target
		var tC = Mathf.Sqrt(Mathf.Abs(apexY - targetY) / gravity);
		// Determine the x component of velocity
		var vx = 0.5f * (targetX - startX) / (tB + tC);
		// Compute the vertical velocity needed to reach the apex (going up or down)
		var vy = Mathf.Sqrt(gravity * Mathf.Abs(apexY - startY)) * Mathf.Sign(apexY - startY);
		var vz = 0.5f * (targetZ - startZ) / (tB + tC);
		
		output.velocity = new Vector3(vx,vy,vz);
		output.tB = tB;
		output.tC = tC;
		return output;
	}
}
