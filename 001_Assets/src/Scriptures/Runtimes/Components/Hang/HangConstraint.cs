/*
 * Holds one spring between two masses and its rest offset, recorded in the first mass's local
 * frame at construction. HangSimulation calls solve to add a force to the second mass before
 * integration, then constraint afterwards to cap stretch and re-orient that mass.
 */
using UnityEngine;

public class HangConstraint
{
	public HangMass mass1;						// first mass
	public HangMass mass2;						// second mass
	public float m_Weight;							// How much the constraint should be solved visa vi other constraints

	// Desired distance between the masses
	private float    m_Length;
	private Vector2 localPos;
	
	private HangSimulation simulation;

	public HangConstraint (HangMass _mass1, HangMass _mass2, float weight, HangSimulation _simulation)
    {
		simulation = _simulation;

		mass1		= _mass1;
		mass2		= _mass2;
		localPos	= mass1.WorldToLocal( mass2.pos );

		m_Weight		= weight;
		m_Length		= localPos.magnitude;
    }

    public void solve ()
    {
		// Cacluate directed distance
		Vector2 distance = mass1.WorldToLocal (mass2.pos);
		
		// Calculate offset
		float scale = this.simulation.Scale;
		// The stored rest offset is unscaled, so it is multiplied by the current Scale here, and
		// the force is divided by Scale again below.
		Vector2 offset = mass1.VectorLocalToWorld (localPos * scale - distance);
		
		float factor = this.simulation.m_ConstraintFactor.Evaluate (simulation.AnchorSpeed);
		
		Vector2 force = m_Weight * factor * offset / scale;
		
		mass2.applyForce (force);
	}
	
	public void constraint (float dt)
    {
		// Only full-weight links clamp length and damp velocity. HangSimulation creates its
		// primary links with weight 1; secondary links below 0.999 act only through solve.
		if (m_Weight < 0.999f)
        {
			return;
		}
		
		Vector2 dir = mass2.pos - mass1.pos;
		float dist = dir.magnitude;
		
		float scale = this.simulation.Scale;
		float maxLen = m_Length * this.simulation.m_ConstraintMaxLengthRatio * scale;
		if (dist > maxLen)
        {
			dir = dir / dist * maxLen;
			dist = maxLen;
		}
		
        float friction = this.simulation.m_ConstraintFriction.Evaluate(this.simulation.AnchorSpeed);
        // Friction is a per-frame factor at 60 fps, and the exponent makes it frame-rate
        // independent. For example, 0.9 at dt 0.0333 gives 0.81.
        mass2.vel *= Mathf.Pow( friction, dt / 0.016667f );

		mass2.pos	= mass1.pos + dir;
        mass2.up    = dir / dist;
        mass2.right = MathUtility.Right( mass2.up );
	}
}
