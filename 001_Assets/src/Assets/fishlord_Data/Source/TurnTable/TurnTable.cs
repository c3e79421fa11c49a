/*
 * Spins a prize wheel so that it lands inside a chosen grid, either with a DOTween rotation along
 * m_TweenCurve or with a speed-up and slow-down stepped by hand in Update. LoadTurnTable fills the
 * grids from the lottery table for one table type. StartTurn records the grid and the callback and
 * schedules Turn 0.2 s later, and Turn picks a random target angle inside that grid and starts the
 * chosen motion. Both paths end in OnTurnComplete, which stops the background loop and calls the
 * callback. Tick sounds play only for the Carnival type, and the wind sound only for the other
 * types.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class TurnTable : MonoBehaviour
{
	public enum TableType
	{
		Normal,
		Luxury,
		Supremacy,
		Carnival,
		Activity
	}

	/// <summary>
	/// Phases of the non-tween spin: Update moves SPEEDUP to SPEEDDOWN after m_SpeedUpDuration, and
	/// SPEEDDOWN to READY once the planned angle is covered.
	/// </summary>
	enum State
	{
		READY,		//准备
		SPEEDUP,	//加速 (+变速)
		SPEEDDOWN	//减速 (-变速)
	}

    public AudioItem m_Audio;
    public AudioItem m_BackAudio;
    public AudioItem m_WindAudio;
    public Transform m_Wheel;
    public bool m_Clockwise = false;
    public bool m_UseTween;
    public AnimationCurve m_TweenCurve;
    public WheelItem m_WheelItemPrefab;
    [HideInInspector]
    /// <summary>
    /// 渐变持续时间
    /// </summary>
    public float m_TweenDuration = 5f;
    [HideInInspector]
    /// <summary>
    /// 渐变总计转动圈数
    /// </summary>
    public float m_TweenCircles = 5f;

    /// <summary>
    /// Degrees per grid, set in Turn from m_GridCount; it is also the angle between tick sounds.
    /// </summary>
    private int m_GridAngle = 0;
    /// <summary>
    /// Wheel angle inside the target grid; it is negative for clockwise spins.
    /// </summary>
    private int m_TargetAngle = 0;
    [HideInInspector]
    public int m_GridCount = 10;
    [HideInInspector]
    /// <summary>
    /// 最大转速
    /// </summary>
    public int m_MaxSpeed = 720;  //每秒转动720度
    [HideInInspector]
    /// <summary>
    /// 变为最大转速的时间 
    /// </summary>
    public float m_ToMaxDuration = 2;
    [HideInInspector]
    /// <summary>
    /// 加速时间
    /// </summary>
    public float m_SpeedUpDuration = 4;
    /// <summary>
    /// 加速度
    /// </summary>
    float m_SpeedUpAcc = 0;
    /// <summary>
    /// 最小转速
    /// </summary>
    [HideInInspector]
    public int m_MinSpeed = 5;
    /// <summary>
    /// 减速度
    /// </summary>
    float m_SpeedDownAcc = 0;
    /// <summary>
    /// 减速圈数
    /// </summary>
    [HideInInspector]
    public float m_SpeedDownCircles = 6;
    /// <summary>
    /// 减速阶段转动角度的随机范围
    /// </summary>
    [HideInInspector]
    public Vector2 m_MinRoadAngle = new Vector2(10, 30);
    [HideInInspector]
    public int offset = 10;

    //需要停靠的那一格
    float m_SpeedDownAngle = 0;

    /// <summary>
    /// Maps each grid number to the WheelItem shown in it; filled by LoadTurnTable.
    /// </summary>
    public Dictionary<int, WheelItem> m_WheelItemDict = new Dictionary<int, WheelItem>();


    int m_GridIdx = 0;
    TableType m_TableType;

    State m_State = State.READY;
    float m_StartTime;
    /// <summary>
    /// Angle accumulated during speed-up, kept within one turn by the modulo; the slow-down phase
    /// adds m_AngleCountDown on top of it.
    /// </summary>
    float m_AngleCountUp = 0;
    float m_AngleCountDown = 0;
	float m_LastSpeed;                  //上一次修正的速度
    float m_LastAudioAngle = 0;

	Delegates.VoidCallback m_OnComplete;

	/// <summary>
	/// Hides the template so that only instantiated copies show; copies made from it start inactive
	/// and are activated in LoadTurnTable.
	/// </summary>
	public void Start()
    {
        m_WheelItemPrefab.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        m_Wheel.rotation = Quaternion.identity;
    }

    void Turn()
    {
        // With the default 10 grids, the grid angle is 36 and the half-grid is 18. For grid 2 with
        // offset 10, Random.Range(82, 98) gives 82..97, so the target is 100..115 degrees, keeping
        // offset degrees clear of each grid edge.
        m_GridAngle = 360 / m_GridCount;
        m_SpeedUpAcc = (float)m_MaxSpeed / m_ToMaxDuration;
        var rotation = m_GridAngle / 2;
        m_TargetAngle = UnityEngine.Random.Range(m_GridAngle * m_GridIdx + offset, m_GridAngle * (m_GridIdx + 1) - offset) + rotation;
        if (m_Clockwise)
		{
            // Clockwise spins use a negative target and a negative acceleration, so all later
            // speeds and angles are negative in that case.
            m_TargetAngle = m_TargetAngle - 360;
            m_SpeedUpAcc = -m_SpeedUpAcc;
        }
		m_StartTime = Time.unscaledTime;
		m_LastSpeed = 0;
        m_LastAudioAngle = m_AngleCountUp;
        SoundManager.PlayLoop(m_BackAudio, 0.2f);
        if (m_TableType != TableType.Carnival)
            SoundManager.PlayOnce(m_WindAudio);
        if (!m_UseTween)
            m_State = State.SPEEDUP;
        else
        {
            // The tween always runs for 5 s and 5 full circles, overwriting the Inspector values.
            m_TweenDuration = 5;
            m_TweenCircles = (int)m_TweenDuration;
            m_LastAudioAngle = m_Wheel.rotation.eulerAngles.z;
            // The end angle is 5 turns plus the target, so the wheel stops at the target modulo
            // 360; FastBeyond360 makes it actually travel the full turns.
            m_Wheel.DORotate(new Vector3(0, 0, (m_Clockwise ? -1 : 1) * m_TweenCircles * 360 + m_TargetAngle),
                m_TweenDuration,
                RotateMode.FastBeyond360).SetEase(m_TweenCurve).OnComplete(OnTurnComplete);
        }
    }

    public void StartTurn(int idx, Delegates.VoidCallback onComplete = null)
    {
        Debugger.Log("StartTurn " + idx);
        m_GridIdx = idx;
        m_OnComplete = onComplete;
        m_AngleCountUp = m_Wheel.rotation.eulerAngles.z;
        // m_AngleCountUp is taken now, but Turn and the motion start 0.2 s later.
        Invoke("Turn", 0.2f);
    }

    void Update()
    {
        if (m_UseTween)
        {
            TryPlayTickAudio(m_Wheel.rotation.eulerAngles.z);
        }
        else if (m_State == State.SPEEDUP)
        {
            // Unscaled time keeps the spin running at the same pace when Time.timeScale changes.
            var curTime = Time.unscaledTime - m_StartTime;
			var deltaTime = Time.unscaledDeltaTime;
            // With the defaults, acceleration is 720 / 2 = 360 deg/s², so the speed reaches 720
            // after about 2 s and holds there until the 4 s speed-up ends.
            if (curTime < m_SpeedUpDuration)
            {
				//0检查是否已经达到了最大速度
				if(m_LastSpeed >= m_MaxSpeed || m_LastSpeed <= -m_MaxSpeed)
				{
                    m_AngleCountUp += m_LastSpeed * deltaTime;
				}
				else
				{
					//1. t 时刻的速度  v1 = v0 + a*deltaTime
					// t + deltaTime 时刻的速度 v2
					float curDeltaSpeed = m_LastSpeed + m_SpeedUpAcc * deltaTime;

					//2. 修正速度 绝对值最大不能为maxspeed
					curDeltaSpeed = Mathf.Clamp(curDeltaSpeed, -m_MaxSpeed, m_MaxSpeed);

					//3.求出这一时间段内的平均速度
					float deltaSpeed = (m_LastSpeed + curDeltaSpeed) * deltaTime * 0.5f;
					m_AngleCountUp += deltaSpeed;
					
					//4. 保存当前速度
					m_LastSpeed = curDeltaSpeed;
				}
				
				// The sign of the remainder follows the spin direction, so clockwise values stay
				// negative.
				m_AngleCountUp = m_AngleCountUp % 360f;
                    m_Wheel.rotation = Quaternion.Euler(new Vector3(0, 0, m_AngleCountUp));
            }
            else
            {
                //求出减速时的目标位置 m_SpeedDownAngle
                if (m_Clockwise)
                {
                    m_SpeedDownAngle = (-360f - (m_AngleCountUp % 360f)) - 360 * m_SpeedDownCircles + m_TargetAngle;
                }
                else
                {
                    // This is the distance to the end of the current turn, plus m_SpeedDownCircles
                    // full turns, plus the target, so m_AngleCountUp + m_SpeedDownAngle equals the
                    // target modulo 360. For example, counter-clockwise at 200 with target 100 and
                    // 6 circles: 160 + 2160 + 100 = 2420.
                    m_SpeedDownAngle = (360f - (m_AngleCountUp % 360f)) + 360 * m_SpeedDownCircles + m_TargetAngle;
                }
                //加速的时候需要修正一下
                //减速度 = 当前的速度平方 / 减速距离 * 系数
                float randomOffset = UnityEngine.Random.Range(m_MinRoadAngle.x, m_MinRoadAngle.y);
                if (m_Clockwise)
                {
                    randomOffset = -randomOffset;
                }
                // From v² = 2·a·d, this deceleration would bring the speed to zero randomOffset
                // degrees short of the planned angle. For example, 720 deg/s over 2420 - 20 = 2400
                // gives -108 deg/s², and the m_MinSpeed floor then carries the wheel slowly
                // through the last stretch.
                m_SpeedDownAcc = -m_LastSpeed * m_LastSpeed * 0.5f / (m_SpeedDownAngle - randomOffset);

                m_AngleCountDown = 0f;
                m_State = State.SPEEDDOWN;
            }

            TryPlayTickAudio(m_AngleCountUp);
        }

        if (m_State == State.SPEEDDOWN)
        {
			var deltaTime = Time.unscaledDeltaTime;
            // Runs until the accumulated slow-down angle reaches the planned one.
            if (Mathf.Abs(m_AngleCountDown) < Mathf.Abs(m_SpeedDownAngle))
            {
                float curDeltaSpeed = m_LastSpeed + m_SpeedDownAcc * deltaTime;
                // The clamp only lets the speed shrink in size and never below m_MinSpeed, so the
                // wheel cannot stop or reverse before the target.
                if (m_Clockwise)
                {
                    curDeltaSpeed = Mathf.Clamp(curDeltaSpeed, m_LastSpeed, -m_MinSpeed);
                }
                else
                {
                    curDeltaSpeed = Mathf.Clamp(curDeltaSpeed, m_MinSpeed, m_LastSpeed);
                }
                float deltaSpeed = (m_LastSpeed + curDeltaSpeed) * deltaTime * 0.5f;
                m_LastSpeed = curDeltaSpeed;
                m_AngleCountDown += deltaSpeed;

                // Clamping to the planned angle makes the final frame land exactly on it.
                if (m_Clockwise)
                {
                    m_AngleCountDown = Mathf.Clamp(m_AngleCountDown, m_SpeedDownAngle, 0);
                }
                else
                {
                    m_AngleCountDown = Mathf.Clamp(m_AngleCountDown, 0, m_SpeedDownAngle);
                }
                    m_Wheel.rotation = Quaternion.Euler(new Vector3(0, 0, m_AngleCountUp + m_AngleCountDown));
            }
            else
            {
                m_State = State.READY;

                OnTurnComplete();
            }

            TryPlayTickAudio(m_AngleCountUp + m_AngleCountDown);
        }
    }

    void TryPlayTickAudio(float angle)
    {
        // Tick sounds are played only for the Carnival table.
        if(m_TableType != TableType.Carnival)
            return;
        
        //播放音效
        var deltaAngle = angle - m_LastAudioAngle;
        // A tick plays each time the angle has moved more than one grid from the last tick, in
        // either direction.
        if (Mathf.Abs(deltaAngle) > m_GridAngle)
        {
            m_LastAudioAngle = angle;
            SoundManager.PlayOnce(m_Audio);
        }
        
    }

    public void LoadTurnTable(TableType type)
    {
        m_TableType = type;
        Debugger.Log("m_TableType : " + m_TableType);

        // Only rows whose Type equals the table type's enum value are used, and each row's Grid
        // number selects the wheel child Grids/Grid{n}.
        var table = LocalResources.LotteryTable;
        for (int i = 0; i < table.Count; i++)
        {
            var item = table[i];
            if (item.Type != (int)m_TableType)
                continue;

            var grid = m_Wheel.Find("Grids/Grid" + item.Grid);
            var wheelItem = grid.GetComponentInChildren<WheelItem>();
            // A WheelItem already in the grid is reused, so loading again only refreshes its
            // contents; a new one is made from the template only when none exists.
            if (wheelItem == null)
            {
                wheelItem = Instantiate(m_WheelItemPrefab);
                wheelItem.gameObject.SetActive(true);
                wheelItem.transform.SetParent(grid, false);
                wheelItem.transform.localPosition = Vector3.zero;
                wheelItem.transform.localScale = Vector3.one;
            }

            var drop = LocalResources.DropItemTable.Find(item.ItemID);
            wheelItem.SetInfo(drop, item);
            // A later row with the same grid number replaces the earlier entry.
            m_WheelItemDict[item.Grid] = wheelItem;
        }
    }

    void OnTurnComplete()
    {
        // Fades the background loop out over 0.5 s, then calls the optional callback.
        SoundManager.StopLoop(m_BackAudio, 0.5f);

        if (m_OnComplete != null)
            m_OnComplete();
    }

}
