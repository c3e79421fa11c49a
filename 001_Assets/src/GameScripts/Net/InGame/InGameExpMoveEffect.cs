/*
 * Flies an instance of an effect prefab from a source point to a target transform with a DOTween
 * move. It fires after m_DelayMove, and only when the match ended with a grade change. The source
 * point, including m_FromOffsetX, is captured once in Awake. m_PlayOnce limits the flight to the
 * first enable, and disabling cancels a pending flight and hides the current effect.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameMessages;

public class InGameExpMoveEffect : MonoBehaviour
{
    public GameObject m_MoveEffectPrefab;
    public Transform m_FromTran;
    public Transform m_ToTran;

    public float m_MoveDuration = 0.2f;

    public float m_DelayMove = 1.0f;

    public bool m_PlayOnce = true;
    public float m_FromOffsetX;
    public AudioItem m_Audio;
    private GameObject m_MoveEffect;
    private Vector2 m_From;

    private bool m_Showed;
    void Awake()
    {
        m_From = new Vector2(m_FromTran.position.x + m_FromOffsetX, m_FromTran.position.y);
    }

    void OnEnable()
    {
        if (!m_PlayOnce)
        {
            m_Showed = false;
        }
        if (!m_Showed)
        {
            m_Showed = true;
            if (GameRuntimeMP.GameOverGradeChanged)
            {
                Invoke("OnAnimate", m_DelayMove);
            }
        }
    }

    void OnDisable()
    {
        CancelInvoke();
        if (m_MoveEffect != null)
        {
            m_MoveEffect.SetActive(false);
            m_MoveEffect = null;
        }
    }

    void OnAnimate()
    {
        m_MoveEffect = Instantiate<GameObject>(m_MoveEffectPrefab);
        m_MoveEffect.transform.SetParent(transform, true);
        // The instance keeps its own z, so only x and y are placed at the source.
        m_MoveEffect.transform.position = new Vector3(m_From.x, m_From.y, m_MoveEffect.transform.position.z);
        m_MoveEffect.AddComponent<UIEffectController>();
        SoundManager.PlayOnce(m_Audio);
        // The target also uses the effect's z, so the tween moves only in the plane.
        Vector3 target = new Vector3(m_ToTran.transform.position.x, m_ToTran.transform.position.y, m_MoveEffect.transform.position.z);
        m_MoveEffect.transform.DOMove(target, m_MoveDuration);
    }
}
