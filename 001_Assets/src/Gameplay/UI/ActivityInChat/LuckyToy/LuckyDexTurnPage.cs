/*
 * Shows the current page as "n/max" and turns the previous and next arrows on or off through
 * UIStateImage states; a click reaches the owner's callback only when that arrow's state is 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LuckyDexTurnPage : MonoBehaviour {
    public Text m_Text;
    public UIStateImage m_PreImg;
    public UIStateImage m_NextImg;

    private System.Action m_OnPre;
    private System.Action m_OnNext;
    private int m_MaxPage;

    public void SetInfo(Action onPre, Action onNext, int maxPage)
    {
        // A page count of 0 is shown as 1, so the label reads "1/1" and not "1/0".
        if (maxPage == 0)
        {
            maxPage++;
        }
        m_OnPre = onPre;
        m_OnNext = onNext;
        m_MaxPage = maxPage;

        SetPage(0);
    }

    public void SetPage(int curIndex)
    {
        int page = curIndex + 1;

        m_Text.text = page + "/" + m_MaxPage;
        
        if (curIndex > 0)
        {
            m_PreImg.State = 0;
        }
        else
        {
            m_PreImg.State = 1;
        }

        // With max 3 at index 2 the label reads "3/3", next gets state 1 and prev stays at state
        // 0.
        if (page >= m_MaxPage)
        {
            m_NextImg.State = 1;
        }
        else
        {
            m_NextImg.State = 0;
        }
    }

    public void OnPreBtnClick()
    {
        if (m_PreImg.State == 0 && m_OnPre != null)
        {
            m_OnPre();
        }
    }

    public void OnNextBtnClick()
    {
        if (m_NextImg.State == 0 && m_OnNext != null)
        {
            m_OnNext();
        }
    }
}
