/*
 * One overhead marker for a slither, shown and hidden by scaling to one or zero rather than by
 * deactivating the object. Show binds the marker to an ID and clears old marks, and Hide clears
 * and collapses it. MarkEnemy and ClearEnemy toggle the enemy icon. SetSerialKillSigns shows a
 * sword whose state rises with every five kills.
 */
using UnityEngine;

public class InGameBattleMarksItem : MonoBehaviour
{
    public GameObject m_EnemyIcon;

    public UIStateImage m_Sword;

    [HideInInspector]
    public RectTransform m_RectTransform;
    [HideInInspector]
    public uint ID;
    [HideInInspector]
    public bool IsShow;
    [HideInInspector]
    public bool IsShowEnemy;
    [HideInInspector]
    public bool IsShowKill;

    int m_TotalKill;

    void Awake()
    {
        m_RectTransform = GetComponent<RectTransform>();
        Reset();
    }

    public void Show(uint id)
    {
        // Re-showing the same ID keeps the current marks, while a new ID resets them first.
        // Because Reset sets ID to 0, calling Show(0) on a reset marker does nothing.
        if (id == ID)
        {
            return;
        }
        Reset();

        ID = id;
        if(!IsShow)
        {
            transform.localScale = Vector3.one;
            IsShow = true;
        }
    }

    public void Hide()
    {
        Reset();

        if(IsShow)
        {
            transform.localScale = Vector3.zero;
            IsShow = false;
        }
    }

    public void MarkEnemy()
    {
        if(!IsShowEnemy)
        {
            IsShowEnemy = true;
            m_EnemyIcon.transform.localScale = Vector3.one;
        }
    }

    public void ClearEnemy()
    {
        IsShowEnemy = false;
        m_EnemyIcon.transform.localScale = Vector3.zero;
    }

    public void ClearSerialKillSign()
    {
        IsShowKill = false;
        m_Sword.State = 0;
        m_TotalKill = 0;
        
        m_Sword.gameObject.SetActive(false);
    }

    void Reset()
    {
        ID = 0;

        ClearEnemy();
        ClearSerialKillSign();
    }

    public void SetSerialKillSigns(int totalKill)
    {
        // Below five kills, the sword is hidden and the stored total cleared.
        if (totalKill < 5)
        {
            if (IsShowKill)
            {
                ClearSerialKillSign();
            }
            return;
        }

        if(!IsShowKill)
        {
            IsShowKill = true;
            m_Sword.gameObject.SetActive(true);
        }

        if(m_TotalKill != totalKill)
        {
            m_TotalKill = totalKill;
            // 5–9 kills give state 0 and 10–14 give state 1; from 55 kills on, the state stays at
            // 10.
            m_Sword.State = Mathf.Clamp(totalKill / 5 - 1, 0, 10);
        }
    }
}
