using UnityEngine;

/// <summary>
/// Point mass. up and right form its local frame and are expected to be unit and perpendicular for
/// the conversions below to round-trip.
/// </summary>
public class HangMass
{
	public float	 m;									// mass of node, this is going to stay 1 unless you want to change the forces around a bit
	public Vector2 pos;								// position of node in world space
	public Vector2 vel;								// velocity of node
	public Vector2 force;								// current force affecting the node
	public Vector2 up, right;							// direction

	public HangMass()
	{
	}
	
	public void applyForce (Vector2 force)
    {
		this.force += force;
	}
	
	public void init ()
    {
		force.x = 0;
		force.y = 0;
	}
	
	/// <summary>
	/// Velocity is updated before position, so the new velocity moves the mass this step. m must be
	/// nonzero.
	/// </summary>
	public void simulate (float dt)
    {
		this.vel += this.force / this.m * dt;
		this.pos += this.vel * dt;
	}

	public Vector2 WorldToLocal(Vector2 p)
	{
		p -= pos;
		return new Vector2 (Vector2.Dot (p, right), Vector2.Dot (p, up));
	}

	public Vector2 LocalToWorld(Vector2 p)
	{
		return pos + p.x * right + p.y * up;
	}

	/// <summary>
	/// Direction-only conversions. Unlike the point versions, these skip subtracting or adding pos.
	/// </summary>
	public Vector2 VectorWorldToLocal(Vector2 p)
	{
		return new Vector2 (Vector2.Dot (p, right), Vector2.Dot (p, up));
	}

	public Vector2 VectorLocalToWorld(Vector2 p)
	{
		return p.x * right + p.y * up;
	}
}
