/*
 * Manages four guide arrows, one per arrow type, stored at index type value minus one. Start sets
 * the static Inst, keeps the scene's prefab instance as the first item, and clones three more
 * under the same parent. It hides all four and gives them types 1 to 4. SetDirection hides an
 * arrow whose target is inside the camera view. The captain arrow has an extra gate: more than 15
 * seconds of play, no other arrow showing, then a 3-second delay. Both public methods do nothing
 * until Start has filled the list.
 */
using System.Collections.Generic;
using UnityEngine;
using static LocalResources;

public class InGameGuideArrowUI : MonoBehaviour
{
    public InGameGuideArrowItem m_ArrowPrefab;

   
    private List<InGameGuideArrowItem> m_ArrowItems = new List<InGameGuideArrowItem>();

    public static InGameGuideArrowUI Inst;

    private bool m_EnableCaptainArrow;

    private bool ArrowEnabled(GameMessages.ArrowType type)
    {
        return m_ArrowItems[(int)type - 1].Showing;
    }

    private void CheckEnableCaptainArrow()
    {
        // Elapsed time is the total minus the time left: with a total of 300 and 280 left, 20 > 15
        // passes.
        float currentTime = GameRuntimeMP.SceneInitialize.timeTotal - InGameSceneMP.Inst.TimeLeft;
        if (currentTime > 15)
        {
            // Any other arrow showing resets the flag, so the 3-second wait starts again once they
            // are gone.
            if (ArrowEnabled(GameMessages.ArrowType.Attack) ||
                ArrowEnabled(GameMessages.ArrowType.Gather) ||
                ArrowEnabled(GameMessages.ArrowType.SnakeKing))
            {
                m_EnableCaptainArrow = false;
                return;
            }

            if (!m_EnableCaptainArrow)
            {
                // Each call made while the flag is still false queues another Invoke; the first
                // one to fire cancels the rest.
                EnableCaptaionArrowLater();
            }
        }
        else
        {
            m_EnableCaptainArrow = false;
        }
    }

    private void EnableCaptaionArrowLater()
    {
        Invoke("EnableCaptaionArrow", 3);
    }

    private void EnableCaptaionArrow()
    {
        CancelInvoke("EnableCaptaionArrow");
        m_EnableCaptainArrow = true;
    }

    void Start()
    {
        Inst = this;

        // The serialized prefab reference is a live scene object, reused as the Attack arrow
        // instead of being cloned.
        m_ArrowItems.Add(m_ArrowPrefab);
        var parent = m_ArrowPrefab.transform.parent;
        for (int i = 0; i < 4; i++)
        {
            var arrow = m_ArrowPrefab;
            if (i > 0)
            {
                arrow = Instantiate(m_ArrowPrefab);
                m_ArrowItems.Add(arrow);
                // Passing false keeps the clone's local position, rotation and scale relative to
                // the new parent.
                arrow.transform.SetParent(parent, false);
            }

            arrow.Hide();
            arrow.SetArrowType((GameMessages.ArrowType)(i + 1));
        }
    }

    public void FinishGuideDirection(GameMessages.ArrowType arrowType)
    {
        if (m_ArrowItems.Count < 4)
        {
            return;
        }

        m_ArrowItems[(int)arrowType - 1].Hide();
    }

    public void SetDirection(GameMessages.ArrowType arrowType, int teamOrderID, Vector2 from, Vector2 to)
    {
        if(m_ArrowItems.Count < 4)
        {
            return;
        }

        var arrow = m_ArrowItems[(int)arrowType - 1];

        // The target is already on screen, so no arrow is needed.
        if (PlayerCamera.Inst.ViewAABB.Contains(to))
        {
            arrow.Hide();
            return;
        }

        if (arrowType == GameMessages.ArrowType.Captain)
        {
            CheckEnableCaptainArrow();
            if (!m_EnableCaptainArrow)
            {
                arrow.Hide();
                return;
            }
        }

        // The item is activated before being given its direction.
        arrow.Show();
        arrow.SetDirection(teamOrderID, from, to);
    }
}
