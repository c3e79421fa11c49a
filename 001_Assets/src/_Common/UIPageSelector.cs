/*
 * Keeps a 1-based current page clamped to the total and turns button clicks into page changes.
 * SetPageNum clamps and redraws without raising the event. TurnTo rejects pages that are out of
 * range or unchanged, then calls SetPageNum and invokes OnPageChanged.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Page turner of a paged list: previous/next buttons and a "current/total" text; OnPageChanged fires when
// the player turns the page.
public class UIPageSelector : MonoBehaviour
{
    public Text m_CurPageText;
    public Button m_PrevButton;
    public Button m_NextButton;
    public UnityEvent OnPageChanged = new UnityEvent();

    private int m_CurrentNum = 1;
    private int m_TotalNum;

    public int CurrentNum { get { return m_CurrentNum; } }
    public int TotalNum { get { return m_TotalNum; } }

    private void Awake()
    {
        m_PrevButton.onClick.AddListener(OnPrevClicked);
        m_NextButton.onClick.AddListener(OnNextClicked);
    }

    public void SetPageNum(int current, int total)
    {
        m_TotalNum = Mathf.Max(total, 0);
        // A total of 0 still shows one page: SetPageNum(3, 0) gives "1/1" with both buttons
        // disabled.
        m_CurrentNum = Mathf.Clamp(current, 1, Mathf.Max(m_TotalNum, 1));
        m_CurPageText.text = string.Format("{0}/{1}", m_CurrentNum, Mathf.Max(m_TotalNum, 1));
        m_PrevButton.interactable = m_CurrentNum > 1;
        m_NextButton.interactable = m_CurrentNum < m_TotalNum;
    }

    public void OnPrevClicked()
    {
        TurnTo(m_CurrentNum - 1);
    }

    public void OnNextClicked()
    {
        TurnTo(m_CurrentNum + 1);
    }

    private void TurnTo(int page)
    {
        // With a total of 0, every turn is rejected because any page is above the total.
        if (page < 1 || page > m_TotalNum || page == m_CurrentNum)
            return;
        SetPageNum(page, m_TotalNum);
        OnPageChanged.Invoke();
    }
}
