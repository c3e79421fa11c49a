using UnityEngine;

// The lobby's box slot: after a game that won a box (LocalPlayerDatabase.BoxID) the box flies into it, then
// OnBoxFlyEffEnd runs (right away when there is no box).
public class TreasureBox : MonoBehaviour
{
    public Delegates.VoidCallback OnBoxFlyEffEnd;

    public GameObject m_BoxFlyFx;
    public float m_FlyDuration = 1.5f;

    public void TryBoxFly()
    {
        if (LocalPlayerDatabase.BoxID > 0)
        {
            // BoxID is cleared first, so a second call does not fly the same box again.
            LocalPlayerDatabase.BoxID = 0;
            m_BoxFlyFx.SetActive(true);
            Invoke("HideEff", m_FlyDuration);
        }
        else
        {
            // With no box the callback runs at once, so callers always get it.
            OnEffEnd();
        }
    }

    private void HideEff()
    {
        m_BoxFlyFx.SetActive(false);
        OnEffEnd();
    }

    private void OnEffEnd()
    {
        if (OnBoxFlyEffEnd != null)
            OnBoxFlyEffEnd();
    }
}
