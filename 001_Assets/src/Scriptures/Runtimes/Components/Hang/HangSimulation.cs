/*
 * Runs a small 2D mass-spring rope hanging from the Anchor transform; HangRenderer reads its
 * masses and constraints. Nothing happens until Scale is non-zero and Anchor is set. The first
 * LateUpdate after that builds the chain once, in the mode set at that moment. Physics mode pins
 * mass 0 to the anchor each frame, then applies forces, integrates and clamps lengths. Preview
 * mode skips physics and places the masses along a sine swing driven by PreviewTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class HangSimulation : MonoBehaviour
{
	public int     m_NumOfMasses              = 6;		// Simulated mass numbers
	public float    m_Mass                     = 0.01f;    // The mass of each mass???
	public float    m_IntervalLength           = 0.1f;	// Initial interval length between masses
	public float    m_SecondaryWeight          = 0.8f;	// Weight of secondary constraints
	public AnimationCurve m_ConstraintFactor;					// Animation curve to represent the power of constraints
    public AnimationCurve m_ConstraintFriction;               // Animation curve to represent the damping of constraints
    public float m_ConstraintMaxLengthRatio      = 2;		// Secondary constraints are not allowed to have any elasticity, instead it set a max length limit for it!

	public PreviewParams m_PreviewParams;

    [System.Serializable]
    public class PreviewParams
    {
		public bool 			m_PreviewMode;
		public float 			m_SwingPeriod   = 1;		// Swing period (HZ), result depend on is real rope on body
        public float            m_SwingPhase    = 1;
        public float            m_CurveFrequency    = 1;
		public float            m_SwingScale    = 1;
		public AnimationCurve   m_SwingMagnitude;			// Swing magnitude curve (along with rope node list) if masses > 2, this curve will be ignored
		public float            m_HandleSwingPeriod = 1;
		public float            m_HandleSwingScale  = 1;
        public float            m_HandleSwingPhase = 1;
        public bool             m_IsBodyUpward = false;

    }

	private List<HangConstraint> m_Constraints = new List<HangConstraint>(24);		// Constraints
	private List<HangMass>		 m_Masses      = new List<HangMass>(12);			// Masses
	
	// Internal parameters
	private Vector2	m_LastAnchorPosition;				// store last position to calculate speed of anchor
	private float	m_AnchorSpeed;						// the speed of anchor transform, m/sec
	
	private bool	m_Initialized;						// Indicate whether first time initialized
	
	/// <summary>
	/// Returns true from the first successful build onward. LateUpdate reads m_PreviewMode again
	/// every frame, but the chain is never rebuilt here.
	/// </summary>
	private bool Initialize()
	{
		if( !this.m_Initialized && Scale != 0 && Anchor != null)
		{
			this.m_Initialized = true;
			this.m_Masses.Clear();
			this.m_Constraints.Clear();

			if (this.m_PreviewParams.m_PreviewMode)
			{
				this.InitializePreviewMode();
			}
			else
			{
				this.InitializePhysicsMode();
			}
			return true;
		}
		return this.m_Initialized;
	}

	private void InitializePhysicsMode ()
    {
        // Masses hang straight along -Anchor.up at the unscaled m_IntervalLength. Each constraint
        // records its rest offset from this layout, and solve multiplies it by Scale.
        Vector3 anchorDirection = -Anchor.up;
        Vector3 rightDirection = -Anchor.right;
		Vector3 anchorPosition = Anchor.position;
        
        for (int i = 0; i < m_NumOfMasses; ++i)
        {
			HangMass mass = new HangMass();
			this.m_Masses.Add(mass);
			mass.m = this.m_Mass;
			mass.pos = anchorPosition + i * anchorDirection * m_IntervalLength;
			mass.up = anchorDirection;
			mass.right = rightDirection;
		}

		// Create primary constraints
		this.m_Constraints.Clear();
		// With 6 masses this makes 5 primary links of weight 1, then 4 skip-one secondary links of
		// m_SecondaryWeight. Primaries come first, so each constraint pass clamps from the anchor
		// outward.
		for (int i = 0; i < this.m_Masses.Count - 1; ++i)
		{
			this.m_Constraints.Add (new HangConstraint (this.m_Masses [i], this.m_Masses [i + 1], 1, this));
		}
		
		// Create secondary constraints
		for (int i = 1; i < this.m_Masses.Count - 1; ++i)
		{
			this.m_Constraints.Add (new HangConstraint (this.m_Masses [i - 1], this.m_Masses [i + 1], this.m_SecondaryWeight, this));
		}
	}
	
	/// <summary>
	/// Preview masses keep the default mass and get no constraints, because UpdatePreviewMode sets
	/// their positions directly.
	/// </summary>
	private void InitializePreviewMode()
	{
		for (int i = 0; i < m_NumOfMasses; ++i)
		{
			HangMass mass = new HangMass();
			this.m_Masses.Add(mass);
		}
		
		this.UpdatePreviewMode();
	}
	
	public List<HangMass> Masses
	{
		get { return this.m_Masses; }
	}
	
	public List<HangConstraint> Constraints
	{
		get { return this.m_Constraints; }
	}
	
	public Transform Anchor { get; set; }
	
	public bool Stopped { get; set; }

	public float Scale { get; set; }


	private void LateUpdate ()
	{
		if (!this.Initialize ())
		{
			return;
		}
		
		if (this.m_PreviewParams.m_PreviewMode)
		{
			this.UpdatePreviewMode ();
		}
		else
		{
			this.UpdatePhysicsMode ();
		}
	}
	
	private void UpdatePhysicsMode ()
	{
		// Stopped freezes the whole rope, including mass 0 and the anchor speed.
		if (!Stopped)
        {
            this.m_Masses[0].pos = Anchor.position;
            this.m_Masses[0].vel = Vector2.zero;
            this.m_Masses[0].up = -Anchor.up;
            this.m_Masses[0].right = -Anchor.right;

			// A stored zero means there is no previous position yet, so speed is first measured on
			// the next frame. For example, a move of 0.05 over dt 0.02 gives 2.5 units per second,
			// which drives the factor and friction curves.
			if (this.m_LastAnchorPosition == Vector2.zero)
			{
				this.m_LastAnchorPosition = this.m_Masses[0].pos;
			}
			else
			{
				this.m_AnchorSpeed = (this.m_Masses[0].pos - this.m_LastAnchorPosition).magnitude / Time.deltaTime;
				this.m_LastAnchorPosition = this.m_Masses[0].pos;
			}
			
			this.iterate (Time.deltaTime);
		}
	}
	
	private void UpdatePreviewMode()
	{
		this.m_Masses [0].pos	  = Anchor.position;
		this.m_Masses [0].vel	  = Vector2.zero;
		this.m_Masses [0].up	  = Vector2.up;
		this.m_Masses [0].right = Vector2.right;
		
		// Length of node interval
		float intervalLength = this.m_IntervalLength * this.Scale;
		for( int i = 1; i < m_NumOfMasses; i ++)
		{
			Vector2 navelPosition = this.m_Masses[ 0 ].pos;

			float deltaY = i * intervalLength;


            Vector2 pos = navelPosition;

            float x = (float)i / (float)m_NumOfMasses;

            // Add rope swing
            pos.x += Mathf.Sin( m_PreviewParams.m_SwingPhase + deltaY * m_PreviewParams.m_CurveFrequency + PreviewTime * m_PreviewParams.m_SwingPeriod * 6.28f ) * 
            m_PreviewParams.m_SwingMagnitude.Evaluate( x ) * m_PreviewParams.m_SwingScale;

			pos.y += (m_PreviewParams.m_IsBodyUpward) ? -deltaY : deltaY;


            this.m_Masses[i].pos = pos;
            // up is the unnormalized step from the previous mass.
            this.m_Masses[i].up = pos - m_Masses[i - 1].pos;
			this.m_Masses[i].right = MathUtility.Right( m_Masses[i].up );
		}

		// Add rope rotate
		float swings = Mathf.Sin( m_PreviewParams.m_HandleSwingPhase + PreviewTime * m_PreviewParams.m_HandleSwingPeriod * 6.28f ) * m_PreviewParams.m_HandleSwingScale;
		// The last mass's up is replaced by a unit vector tilted by a separate handle swing angle
		// in radians, flipped when the body is upward.
		m_Masses [m_NumOfMasses - 1].up = new Vector2 (Mathf.Sin (swings), Mathf.Cos (swings)) * ((m_PreviewParams.m_IsBodyUpward) ? -1 : 1) ;
	}
	
	public float PreviewTime { get; set; }
	
	public float AnchorSpeed
	{
		get	{ return this.m_AnchorSpeed; }
	}

	private void init ()
    {
		for (int i = 0; i < this.m_Masses.Count; ++i)
        {
			this.m_Masses[i].init ();
		}
	}
	
	private void solve ()
    {
		for (int i = 0; i < this.m_Constraints.Count; ++i)
        {
			this.m_Constraints[i].solve ();
		}
	}
	
	private void constraint (float dt)
    {
		for (int i = 0; i < this.m_Constraints.Count; ++i)
        {
			this.m_Constraints[i].constraint (dt);
		}
	}
	
	private void simulate (float dt)
    {
		for (int i = 0; i < this.m_Masses.Count; ++i)
        {
			this.m_Masses[i].simulate (dt);
		}
	}
	
	/// <summary>
	/// Forces are cleared, links add forces, velocity then position are integrated, and full-weight
	/// links clamp length last. Mass 0 is never a link's second mass, so it gets no force and stays
	/// at the anchor.
	/// </summary>
	private void iterate (float dt)
    {
		this.init ();
		this.solve ();
		this.simulate (dt);
		this.constraint (dt);
	}
}
