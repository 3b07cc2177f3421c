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
		// dA coordinates: c
		var cx = go.transform.position.x;
		var cy = go.transform.position.y;
		var cz = go.transform.position.z;
		// dC coordinates: d
		var dx = h;
		var dy = target.x;
		var dz = target.y;
		var dh = target.z;
		// Compute the time it would take the projectile to go from A to B
		tB = Mathf.Sqrt(Mathf.Abs(dx - cy) / gravity);
		// Compute the time it would take the projectile to go from C to E
		tC = Mathf.Sqrt(Mathf.Abs(dx - dz) / gravity);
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
		// dA coordinates: c
		var cx = go.transform.position.x;
		var cy = go.transform.position.y;
		var cz = go.transform.position.z;
		// dC coordinates: d
		var dx = h;
		var dy = target.x;
		var dz = target.y;
		var dh = target.z;
		// Compute the time it would take the projectile to go from A to B
		var tB = Mathf.Sqrt(Mathf.Abs(dx - cy) / gravity);
		// Compute the time it would take the projectile to go from C to E
		var tC = Mathf.Sqrt(Mathf.Abs(dx - dz) / gravity);
		// Determine the x component of velocity
		var vx = 0.5f * (dy - cx) / (tB + tC);
		//  Compute the velocity needed to get from A to D (goingUp or goingDown)
		var vy = Mathf.Sqrt(gravity * Mathf.Abs(dx - cy)) * Mathf.Sign(dx - cy);
		var vz = 0.5f * (dh - cz) / (tB + tC);
		
		output.velocity = new Vector3(vx,vy,vz);
		output.tB = tB;
		output.tC = tC;
		return output;
	}
}
