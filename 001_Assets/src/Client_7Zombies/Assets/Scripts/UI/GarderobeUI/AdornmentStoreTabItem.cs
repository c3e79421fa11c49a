/*
 * Defines a store tab button that reports its index when selected and shows red and new dots, an
 * "own/total" progress label, a discontinue countdown in days and an out marker. It also declares
 * two plain data holders, one for tab metadata and one for a page item's ownership, novelty,
 * quality, expiry and ordering.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdornmentStoreTabItem : UITabButton
{
    public int m_Index;
    public GameObject RedPoint;
    public GameObject NewPoint;
    public Delegates.IntCallback OnSelected;

    public Text m_ProgressSelected;
    public Text m_ProgressSelect;
    public GameObject m_DiscontinueSelected;
    public Text m_DiscontinueTextSelected;
    public GameObject m_Discontinue;
    public Text m_DiscontinueText;
    public GameObject m_Out;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Clearing before adding keeps Selected as the only listener, even when the tab is enabled
        // more than once.
        onSelect.RemoveAllListeners();

        onSelect.AddListener(Selected);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        onSelect.RemoveAllListeners();
    }

    void Selected()
    {
        if (OnSelected != null)
        {
            OnSelected(m_Index);
        }
    }

    public override void Select(bool select)
    {
        base.Select(select);
        m_Selected.gameObject.SetActive(select);

    }

    public void ShowRedPoint(bool show = false)
    {
        RedPoint.SetActive(show);
    }

    public void ShowNewPoint(bool show = false)
    {
        NewPoint.SetActive(show);
    }

    public bool IsShowingRedPoint() { return RedPoint.activeSelf; }

    public void SetProgress(int own, int total)
    {
        // Both the selected and unselected labels get the same text, e.g. 3 owned of 10 gives
        // "3/10".
        m_ProgressSelected.text = own + "/" + total;
        m_ProgressSelect.text = own + "/" + total;
    }

    public void SetDiscontinueTime(bool show = false, int timestamp = 0)
    {
        if (!show)
        {
            m_DiscontinueSelected.SetActive(false);
            m_Discontinue.SetActive(false);
        }
        else
        {
            // Integer division truncates toward zero, then 1 is added, so 1.5 DAYSECOND remaining
            // gives 1+1 = 2, and any time under one DAYSECOND shows 1.
            int dayNum = (timestamp - UtcTimeStamp.Now) / UtcTimeStamp.DAYSECOND + 1;
            // When dayNum is 0 or less, nothing is changed, and the badges keep whatever
            // visibility they had before.
            if(dayNum > 0)
            {
                m_DiscontinueText.text = m_DiscontinueTextSelected.text = dayNum + Localization.Day;
                m_DiscontinueSelected.SetActive(true);
                m_Discontinue.SetActive(true);
            }
        }
    }

    public void ShowOut(bool show = true)
    {
        m_Out.SetActive(show);
    }
}

/// <summary>
/// Tab metadata: display name, ID, sort priority and a visibility flag.
/// </summary>
public class AdornmentStoreTabInfo
{
    public string name;
    public int ID;
    public int showPriority;
    public bool isShow;
}

/// <summary>
/// Serializable so Unity can store it and show it in the inspector.
/// </summary>
[System.Serializable]
public class AdornmentStorePageItemInfo
{
    public bool isOwn;
    public bool isNew;
    public int quality;
    public int expirationTimeLeft;
    public AdornmentType adornmentType;
    public int priority;
    public int itemID;
    public bool isNewGet;
}
