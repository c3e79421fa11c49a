/*
 * A pooled flying bean that eases toward server-sent positions and, once eaten, flies into its
 * eater while shrinking away. Each server update goes through Sync; the first call snaps the
 * position, zeroes the scale and records m_BornTime, which drives a grow-in factor. Update
 * multiplies that factor by the result of either the normal or the devoured movement, and returns
 * the object to its pool once the product is zero or below. OnDeSpawn clears the info, target and
 * devoured flag so a reused instance starts over, and MarkDevoured switches to the devoured path.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Poolable))]
public class FlyBean : MonoBehaviour
{
    public float m_BaseScale = 1f;
    public float m_CorrectionFactor = 1;
    public AnimationCurve m_DevouredSpeed;
    public AnimationCurve m_DevouredScale;
    public float m_StartScaleTweenDuration = 0.4f;
    public float m_MaxDevouredDistance = 2.5f;
    public Text m_Text;

    private Poolable m_Poolable;
    private GameMessages.FlyBeanInfo m_Info;
    private SlitherBody m_DevouredTarget;
    private float m_BornTime;
    private float m_DevouredDistance;
    private float m_DevouredTime;
    private bool m_Devoured;
    private string m_Value;

    public AudioItem m_EatFlybeanSound;
    /// <summary>
    /// Reads 0 while no info has been synced, for example right after the bean returns to the pool.
    /// </summary>
    public uint ID { get { return m_Info != null ? m_Info.id : 0; } }

    private void Awake()
    {
        m_Poolable = GetComponent<Poolable>();
    }

    private void OnDeSpawn()
    {
        m_Info = null;
        m_DevouredTarget = null;
        m_Devoured = false;
    }

    private void Update()
    {
        if (m_Info == null)
        {
            return;
        }

        // Grow-in factor: with the 0.4 s default, a bean born 0.2 s ago gets 0.5, and from 0.4 s
        // on it stays at 1.
        float scaleFactor = Mathf.Clamp01((Time.time - m_BornTime) / m_StartScaleTweenDuration);

        if (m_Devoured)
        {
            scaleFactor *= DevouredMove();
        }
        else
        {
            NormalMove();
        }

        // The devoured path returns -1 to ask for removal at once, and its fade-out reaching zero
        // lands here too.
        if (scaleFactor <= 0)
        {
            m_Poolable.DeSpawn();
            return;
        }

        transform.localScale = scaleFactor * Vector3.one * m_BaseScale;
    }

    private void NormalMove()
    {
        var currPos = (Vector2)transform.position;
        var currDt = Time.deltaTime;

        // After game over the bean stops extrapolating with its speed, but it still converges on
        // the last server position.
        if (!InGameScene.Inst.IsGameOver)
        {
            currPos += currDt * m_Info.speed;
        }

        var deltaPos = m_Info.pos - currPos;
        // Moves a fraction of the gap to the server position each frame, e.g. dt 0.02 with factor
        // 5 closes 10%; capping at 1 makes a long frame snap exactly instead of overshooting.
        var correctionPercent = Mathf.Min(currDt * m_CorrectionFactor, 1);
        currPos += deltaPos * correctionPercent;

        transform.position = currPos;
    }

    private float DevouredMove()
    {
        if(m_DevouredTarget == null)
        {
            // With no known eater the bean fades out: the value is 1 at the moment it was devoured
            // and falls to 0 after m_StartScaleTweenDuration, and Update then despawns it.
            return Mathf.Min(1f, 1f - (Time.time - m_DevouredTime) / m_StartScaleTweenDuration);
        }

        var target = m_DevouredTarget;
        var fbPos = (Vector2)target.GetDevouredCenter();
        var myPos = (Vector2)transform.position;
        var deltaPos = fbPos - myPos;
        var distance = deltaPos.magnitude;

        if (distance > m_MaxDevouredDistance)
        {
            //Too far, probably bug
            return -1;
        }

        var normalDir = deltaPos / distance;
        // The eater's own velocity is added in proportion to how closely its head's up direction
        // matches the direction from the bean to the devour center, and not at all when they point
        // apart.
        var factor = Mathf.Max(Vector2.Dot(normalDir, target.m_Head.up), 0f);

        var currDevourdTime = Time.time - m_DevouredTime;
        var speedFactor = m_DevouredSpeed.Evaluate(currDevourdTime);
        // Pull toward the center at the curve speed plus half the eater's speed, plus the eater's
        // velocity weighted by that alignment.
        var finalVelocity = (speedFactor + target.Speed.magnitude * 0.5f) * normalDir + target.Speed * factor;

        myPos += finalVelocity * Time.deltaTime;
        transform.position = myPos;

        // Within two frames' travel of the center the bean counts as swallowed, so it cannot step
        // past the center and oscillate.
        if (distance < finalVelocity.magnitude * Time.deltaTime * 2f)
        {
            return -1f;
        }

        // The ratio is the current distance over the distance recorded in MarkDevoured: 1 at the
        // start, 0.5 halfway. The clamp keeps the curve input at 1 even if the bean drifts farther
        // away.
        return m_DevouredScale.Evaluate(Mathf.Clamp01(distance / m_DevouredDistance));
    }

    /// <summary>
    /// Called for every server update. A bean that was fading with no eater is revived at the
    /// server position, which cancels the fade.
    /// </summary>
    public void Sync(GameMessages.FlyBeanInfo info)
    {
        if (m_Info == null)
        {
            transform.position = info.pos;
            transform.localScale = Vector3.zero;
            m_BornTime = Time.time;
        }

        if (m_Devoured && m_DevouredTarget == null)
        {
            m_Devoured = false;
            transform.position = info.pos;
        }

        m_Info = info;
    }

    /// <summary>
    /// Called with no arguments when a bean drops out of a sync. The target and the value label are
    /// taken only once, and m_DevouredTime is set only on the first call, so a later call with a
    /// target keeps the original timing.
    /// </summary>
    public void MarkDevoured(uint slitherId = 0, SlitherBody target = null)
    {
        if (m_DevouredTarget == null && target != null)
        {
            m_DevouredTarget = target;
            m_DevouredDistance = Vector2.Distance(transform.position, target.m_Head.position);

            if (slitherId == LocalPlayerDatabase.LoginInfo.roleID)
            {
                if (m_Text != null)
                {
                    // The label text comes from SetFlybeanValue, which has to be called before
                    // this.
                    var text = PoolSpawner.Spawn(m_Text.gameObject, null).GetComponent<Text>();
                    text.transform.SetParent(InGameSysInfo.Inst.transform, false);
                    text.text = m_Value;
                }

                if (m_EatFlybeanSound != null)
                {
                    SoundManager.PlayOnce(m_EatFlybeanSound);
                }
            }
        }

        if (!m_Devoured)
        {
            m_DevouredTime = Time.time;
            m_Devoured = true;
        }

    }

    public void SetFlybeanValue(string value)
    {
        m_Value = value;
    }

    private void OnDrawGizmosSelected()
    {
        if (Application.isPlaying && m_Info != null)
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireSphere(m_Info.pos,0.2f);
        }
    }
}
