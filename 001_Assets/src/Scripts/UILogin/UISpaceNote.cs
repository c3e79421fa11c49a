/*
 * Implements the personal-space message board UI. MySpaceNoteItem renders one note and passes
 * like, more and quote actions to callbacks supplied by its owner. MySpaceNoteMoreMenu is a single
 * popup menu holding set-top, cancel-top and delete; it is anchored to a note's More button and
 * toggled per note. MySpaceNoteReplyPage is a popup listing reply notes newest first. It loads 15
 * at a time and uses the oldest loaded note's ID as the cursor for the next page, which it pulls
 * when the list is scrolled far enough down. Permissions everywhere compare the board owner's ID
 * and the note writer's ID with the logged-in role ID.
 */
using Delegates;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MySpaceNoteItem : UIMaskItem
{
    public Text m_AccountNameText;
    public RemoteTexture m_HeadIcon;

    public UIStateImage m_Sex;
    public UIStateImage m_RefSex;
    public PlayerSpaceButton m_PlayerSpaceBtn;
    public Text m_TimeText;
    public Text m_QuoteText;
    public Text m_MessageText;
    public GameObject m_Top;
    public GameObject m_Hot;
    public Button m_MoreBtn;
    public Button m_LikeBtn;
    public UIStateImage m_LikeState;
    public Text m_LikeText;
    public PlayerSpaceButton m_MasterBoardBtn;
    public GameObject m_LikeEffect;
    public MySpaceNoteMoreMenu m_MoreMenu;

    [HideInInspector]
    public GameMessages.NoteInfo m_NoteInfo;

    /// <summary>
    /// ID of the board's owner. It decides which buttons show and is sent with every mark request.
    /// </summary>
    private uint m_MasterID;
    private Action<GameMessages.NoteInfo> m_OnSwitchQuoteEvent;
    private Action<GameMessages.MessageMarkType, int> m_OnMarkEvent;

    /// <summary>
    /// The full binding for a board row: it stores the owner ID and callbacks, and sets hot, like
    /// count, top state and the More button. SetReplyInfo binds only the shared content and leaves
    /// the callbacks and counters untouched.
    /// </summary>
    public void SetInfo(uint masterID, GameMessages.NoteInfo note, Action<GameMessages.NoteInfo> switchQuoteFunction, Action<GameMessages.MessageMarkType, int> markFunction)
    {
        m_MasterID = masterID;

        m_NoteInfo = note;
        m_OnSwitchQuoteEvent = switchQuoteFunction;
        m_OnMarkEvent = markFunction;

        m_PlayerSpaceBtn.SetPlayerID(note.writerID);
        m_Sex.State = note.headInfo.sex;
        m_HeadIcon.SetTexture(note.headInfo.icon);
        m_AccountNameText.text = note.headInfo.name;
        m_AccountNameText.GetComponent<ShowVipInfo>().UpdateVipInfo(note.writerID, LocalPlayerDatabase.IsVip(note.headInfo));
        m_AccountNameText.GetComponent<ShowVipInfo>().SetIconBox(note.headInfo.curHeadBox);
        m_TimeText.text = ShowTimeFormat(UtcTimeStamp.GetDate(note.addTime));
        m_MessageText.text = note.content;

        // A nonzero refWriterID means this note quotes another. An empty refContent shows the
        // deleted placeholder with the sex icon hidden. Otherwise writer "A" with content "hi"
        // shows as "A:hi".
        if (note.refWriterID != 0)
        {
            m_QuoteText.transform.parent.gameObject.SetActive(true);
            if (note.refContent != string.Empty)
            {
                m_QuoteText.text = string.Format("{0}:{1}", note.refWriterName, note.refContent);
                m_RefSex.State = note.refWriterSex;
                m_RefSex.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                m_QuoteText.text = "  " + Localization.SpaceNoteDeleted;
                m_RefSex.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            m_QuoteText.transform.parent.gameObject.SetActive(false);
        }

        m_Hot.SetActive(note.hot);
        m_LikeText.text = note.likeNum.ToString();
        UpdateType();
        // Names the object "id / name  time" so rows can be told apart in the hierarchy.
        gameObject.name = note.id + " / " + m_AccountNameText.text + "  " + m_TimeText.text;

        // On another player's board, More shows only on the viewer's own notes. On the viewer's
        // own board, it shows on every note. This matches what the menu's SetType can offer.
        if (m_MasterID != LocalPlayerDatabase.LoginInfo.roleID)
        {
            m_MoreBtn.gameObject.SetActive(m_NoteInfo.writerID == LocalPlayerDatabase.LoginInfo.roleID);
        }
        else
        {
            m_MoreBtn.gameObject.SetActive(true);
        }
    }

    public void SetReplyInfo(GameMessages.NoteInfo note)
    {
        m_NoteInfo = note;

        m_PlayerSpaceBtn.SetPlayerID(note.writerID);
        // Reply rows also link to the board the reply was posted on.
        m_MasterBoardBtn.SetPlayerID(note.masterID);
        m_Sex.State = note.headInfo.sex;
        m_HeadIcon.SetTexture(note.headInfo.icon);
        m_AccountNameText.text = note.headInfo.name;
        m_AccountNameText.GetComponent<ShowVipInfo>().UpdateVipInfo(note.writerID, LocalPlayerDatabase.IsVip(note.headInfo));
        m_AccountNameText.GetComponent<ShowVipInfo>().SetIconBox(note.headInfo.curHeadBox);
        m_TimeText.text = ShowTimeFormat(UtcTimeStamp.GetDate(note.addTime));
        m_MessageText.text = note.content;

        if (note.refWriterID != 0)
        {
            m_QuoteText.transform.parent.gameObject.SetActive(true);
            if (note.refContent != string.Empty)
            {
                m_QuoteText.text = string.Format("{0}:{1}", note.refWriterName, note.refContent);
                m_RefSex.State = note.refWriterSex;
                m_RefSex.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                m_QuoteText.text = "  " + Localization.SpaceNoteDeleted;
                m_RefSex.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            m_QuoteText.transform.parent.gameObject.SetActive(false);
        }
        gameObject.name = note.id + " / " + m_AccountNameText.text + "  " + m_TimeText.text;
    }

    public void UpdateType()
    {
        if (m_Top != null)
            m_Top.SetActive(m_NoteInfo.top);

        if (m_LikeState != null)
            m_LikeState.State = m_NoteInfo.liked ? 1 : 0;
    }

    private string ShowTimeFormat(DateTime dt)
    {
        // Month and day without padding, then a 24-hour time. For example, 5 March at 14:07 reads
        // "3-5 14:07".
        return dt.ToString("M-d HH:mm");
    }

    public void OnSwitchQuoteStatus()
    {
        m_MoreMenu.Hide();

        if (m_OnSwitchQuoteEvent != null)
            m_OnSwitchQuoteEvent(m_NoteInfo);
    }

    public void OnLikeBtn()
    {
        m_MoreMenu.Hide();
        // A note can be liked only once. On success the label shows likeNum+1 while likeNum itself
        // stays unchanged. The row then marks itself liked, spawns the +1 effect and notifies the
        // owner.
        if (!m_NoteInfo.liked)
        {
            LocalPlayerDatabase.MarkNote(m_MasterID, m_NoteInfo.id, GameMessages.MessageMarkType.Like, () =>
            {
                m_NoteInfo.liked = true;
                m_LikeText.text = (m_NoteInfo.likeNum + 1).ToString();
                m_LikeState.State = 1;
                ShowLikeEffect();
                if (m_OnMarkEvent != null)
                    m_OnMarkEvent(GameMessages.MessageMarkType.Like, m_NoteInfo.id);
            });
        }
        else
        {
            UILobby.Current.ShowTips(Localization.SpaceNotePraised);
        }
    }

    public void OnMoreBtn()
    {
        // The owner is told first, then the shared menu opens. Because the menu toggles, pressing
        // More on the same note again closes it.
        if (m_OnMarkEvent != null)
            m_OnMarkEvent(GameMessages.MessageMarkType.OpenMore, m_NoteInfo.id);
        m_MoreMenu.Show(new Vector2(-0.5f, 0.4f), m_MoreBtn.GetComponent<RectTransform>(), m_MasterID, m_NoteInfo, m_OnMarkEvent);
    }

    void ShowLikeEffect()
    {
        GameObject obj = Instantiate(m_LikeEffect) as GameObject;
        // Passing false keeps the effect's local layout relative to the like button instead of its
        // world placement.
        obj.transform.SetParent(m_LikeBtn.transform, false);
        obj.GetComponentInChildren<Text>().text = "+1";
    }
}

public class MySpaceNoteMoreMenu : MonoBehaviour
{
    public Button m_SetTopBtn;
    public Button m_CancelTopBtn;
    public Button m_DeleteBtn;
    public CanvasGroup m_CanvasGroup;


    private uint m_MasterID;
    private GameMessages.NoteInfo m_NoteInfo;
    private Vector2 m_Offset;
    private Action<GameMessages.MessageMarkType, int> m_OnMarkEvent;
    /// <summary>
    /// Makes Hide do nothing unless the menu is open, so repeated hides don't restart the fade
    /// tweens.
    /// </summary>
    private bool m_IsShow;

    private void Awake()
    {
        m_SetTopBtn.onClick.AddListener(OnSetTopClick);
        m_CancelTopBtn.onClick.AddListener(OnCancelTopClick);
        m_DeleteBtn.onClick.AddListener(OnDeleteClick);
    }

    /// <summary>
    /// Has three cases. On a first show, m_NoteInfo is null because Hide cleared it. On a different
    /// note, scale and alpha snap to 0 first so the menu visibly pops in at its new spot. On the
    /// same note, the menu toggles closed.
    /// </summary>
    public void Show(Vector2 offset, RectTransform anchorTarget, uint masterID, GameMessages.NoteInfo note, Action<GameMessages.MessageMarkType, int> markFunction)
    {
        if (m_NoteInfo == null)
        {
            m_IsShow = true;
            // Places the menu at the anchor's world position plus the offset, treated as world
            // units with z added.
            transform.position = anchorTarget.position + MathUtility.ExpandZ(offset);
            SetInfo(masterID, note, markFunction);
            CanvasGroupActively(true);
        }
        else if (note.id != m_NoteInfo.id)
        {
            m_IsShow = true;
            transform.localScale = Vector3.zero;
            m_CanvasGroup.alpha = 0;
            transform.position = anchorTarget.position + MathUtility.ExpandZ(offset);
            SetInfo(masterID, note, markFunction);
            CanvasGroupActively(true);
        }
        else
        {
            Hide();
        }
    }

    public void Hide()
    {
        if (m_IsShow)
        {
            m_IsShow = false;
            m_MasterID = 0;
            m_NoteInfo = null;
            m_OnMarkEvent = null;
            CanvasGroupActively(false);
        }
    }

    /// <summary>
    /// The tweens take 0.2s, but raycast blocking and interactivity switch at once, so a closing
    /// menu stops taking clicks before it finishes fading.
    /// </summary>
    void CanvasGroupActively(bool active)
    {
        if (active)
        {
            transform.DOScale(1, 0.2f);
            m_CanvasGroup.DOFade(1, 0.2f);
            m_CanvasGroup.blocksRaycasts = true;
            m_CanvasGroup.interactable = true;
        }
        else
        {
            transform.DOScale(0, 0.2f);
            m_CanvasGroup.DOFade(0, 0.2f);
            m_CanvasGroup.blocksRaycasts = false;
            m_CanvasGroup.interactable = false;
        }
    }

    IEnumerator UpdateAnchor()
    {
        yield return null;
    }

    void SetInfo(uint masterID, GameMessages.NoteInfo note, Action<GameMessages.MessageMarkType, int> markFunction)
    {
        m_MasterID = masterID;

        m_NoteInfo = note;
        m_OnMarkEvent = markFunction;
        SetType();
    }

    /// <summary>
    /// Set-top shows only on the viewer's own board, for the viewer's own note, when that note is
    /// not already on top. Cancel-top shows on the viewer's own board whenever the note is on top.
    /// Delete always shows on the viewer's own board, and elsewhere only for the viewer's own
    /// notes. Example: on another player's board, the viewer's own note offers only Delete.
    /// </summary>
    void SetType()
    {
        if (m_MasterID != LocalPlayerDatabase.LoginInfo.roleID)
        {
            m_SetTopBtn.gameObject.SetActive(false);
            m_CancelTopBtn.gameObject.SetActive(false);
        }
        else
        {
            if (m_NoteInfo.writerID == LocalPlayerDatabase.LoginInfo.roleID)
            {
                m_SetTopBtn.gameObject.SetActive(!m_NoteInfo.top);
            }
            else
            {
                m_SetTopBtn.gameObject.SetActive(false);
            }
            m_CancelTopBtn.gameObject.SetActive(m_NoteInfo.top);
        }

        if (m_MasterID == LocalPlayerDatabase.LoginInfo.roleID)
        {
            m_DeleteBtn.gameObject.SetActive(true);
        }
        else
        {
            m_DeleteBtn.gameObject.SetActive(m_NoteInfo.writerID == LocalPlayerDatabase.LoginInfo.roleID);
        }
    }

    void OnSetTopClick()
    {
        LocalPlayerDatabase.MarkNote(m_MasterID, m_NoteInfo.id, GameMessages.MessageMarkType.SetTop, () =>
        {
            // The owner is notified before Hide because Hide sets m_NoteInfo to null, and the
            // callback reads its ID.
            if (m_OnMarkEvent != null)
                m_OnMarkEvent(GameMessages.MessageMarkType.SetTop, m_NoteInfo.id);
            Hide();
        });
    }

    void OnCancelTopClick()
    {
        LocalPlayerDatabase.MarkNote(m_MasterID, m_NoteInfo.id, GameMessages.MessageMarkType.CancelTop, () =>
        {
            if (m_OnMarkEvent != null)
                m_OnMarkEvent(GameMessages.MessageMarkType.CancelTop, m_NoteInfo.id);
            Hide();
        });
    }

    void OnDeleteClick()
    {
        LocalPlayerDatabase.DeleteNote(m_MasterID, m_NoteInfo.id, () =>
        {
            if (m_OnMarkEvent != null)
                m_OnMarkEvent(GameMessages.MessageMarkType.Delete, m_NoteInfo.id);
            Hide();
        });
    }
}

public class MySpaceNoteReplyPage : UIEventListener
{
    public MySpaceNoteItem m_NoteItemPrefab;
    public UIBlockBatching m_BlockBatching;
    public Text m_NoteNumText;
    public UIScrollRect m_ScrollRect;


    private RectTransform m_ContentRect;
    private RectTransform m_ViewRect;
    private List<GameMessages.NoteInfo> m_NoteList = new List<GameMessages.NoteInfo>();

    /// <summary>
    /// Cursor for paging: the ID of the last, oldest note in the list. A value of 0 means nothing
    /// is loaded, which blocks further pulls.
    /// </summary>
    private int m_lastMsgID = 0;

    private int m_PullMsgCount = 15;
    private float m_PullThreshold = 0.1f;
    /// <summary>
    /// m_Dirty asks Update to reload the first page. m_Pulling blocks overlapping page requests.
    /// m_PullAll is set once a page comes back short. m_Entered keeps the scroll check off until 2s
    /// after the first page has arrived.
    /// </summary>
    private bool m_Dirty;
    private bool m_Pulling;
    private bool m_PullAll;

    private bool m_Entered;

    private VoidCallback m_OnComplete;

    public static MySpaceNoteReplyPage Show(MySpaceNoteReplyPage prefab, VoidCallback onComplete = null)
    {
        // Pops the prefab up through the lobby, then takes the component from the lobby's current
        // popup. The returned page is therefore the live instance, not the prefab.
        UILobby.Current.Popup(prefab.GetComponent<UIPopup>());

        var page = UILobby.Current.CurrentPopup().GetComponent<MySpaceNoteReplyPage>();
        page.m_OnComplete = onComplete;
        return page;
    }

    void Awake()
    {
        m_ContentRect = m_BlockBatching.GetComponent<RectTransform>();
        m_ViewRect = m_ScrollRect.viewport.GetComponent<RectTransform>();

        m_NoteItemPrefab.gameObject.SetActive(false);
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
        if (m_Dirty)
        {
            LoadMessages();
            m_Dirty = false;
        }

        if (m_Entered && !m_Pulling && !m_PullAll)
        {
            // Pulls once the content's y passes its height minus 90% of the view's height.
            // Example: content 2000 and view 1000 pull above y 1100, which is 100 past where the
            // content's bottom meets the view's bottom at 1000.
            if (m_ContentRect.anchoredPosition.y > (m_ContentRect.rect.height - m_ViewRect.rect.height * (1 - m_PullThreshold)) && m_lastMsgID > 0)
            {
                GetMoreNotes();
            }
        }
    }


    public override void OnEnterUI(int param = 0)
    {
        // The load is deferred by 0.2s through MarkDirty, and Update then performs it.
        Invoke("MarkDirty", 0.2f);
    }

    public override void OnExitUI()
    {
        if (m_OnComplete != null)
        {
            m_OnComplete();
        }

        // Clears the paging flags and cursor so the next entry starts again from the first page.
        // The list itself is replaced by InitList on the next load.
        Reset();
    }

    void Reset()
    {
        m_PullAll = false;
        m_Pulling = false;
        m_Entered = false;
        m_lastMsgID = 0;
    }

    void MarkEntered()
    {
        m_Entered = true;
    }

    private void LoadMessages()
    {
        // A cursor of 0 requests the newest page.
        LocalPlayerDatabase.RequestReplyNotes(0, m_PullMsgCount, OnReplyNotes);
    }

    void InitList(GameMessages.HttpResponseReplyNotes msg)
    {
        m_NoteList.Clear();
        List<GameMessages.NoteInfo> notes = msg.msgs.ToList();
        notes.Sort(CompareNote);
        for (int i = 0; i < notes.Count; i++)
        {
            GameMessages.NoteInfo note = notes[i];
            m_NoteList.Add(note);
        }

        // Resizes the pooled rows to the list's count, then fills each active row in order. This
        // makes row i show the i-th newest note.
        m_BlockBatching.Arrange(m_NoteList.Count, m_NoteItemPrefab.gameObject);
        for (int i = 0; i < m_NoteList.Count; i++)
        {
            MySpaceNoteItem item = m_BlockBatching.m_ActiveObjects[i].GetComponent<MySpaceNoteItem>();
            item.SetReplyInfo(m_NoteList[i]);
        }

        if (m_NoteList.Count > 0)
            m_lastMsgID = m_NoteList.Last().id;
    }

    void SetMsgNum(int num)
    {
        m_NoteNumText.text = string.Format(Localization.SpaceNoteReplyNum, num);
    }

    void OnReplyNotes(GameMessages.HttpResponseReplyNotes msg)
    {
        InitList(msg);
        SetMsgNum(msg.msgNum);
        OnGoTopBtn();

        // Scrolls to the top after each reload.
        Invoke("MarkEntered", 2f);
    }

    void GetMoreNotes()
    {
        m_Pulling = true;
        LocalPlayerDatabase.RequestReplyNotes(m_lastMsgID, m_PullMsgCount, (response) =>
        {
            // Success and failure both clear m_Pulling only after 2s, which limits pulls to one
            // every 2 seconds.
            Invoke("ResetPulling", 2f);
            if (response.msgs != null)
            {
                // A page shorter than 15 marks the end, but its notes are still appended.
                if (response.msgs.Length < m_PullMsgCount)
                {
                    m_PullAll = true;
                }

                List<GameMessages.NoteInfo> notes = response.msgs.ToList();
                int index = 0;
                // Removes notes already listed, and the index advances only past kept ones.
                // Example: with 10 and 9 listed and a page of 9, 8 and 7, 9 is dropped and 8 and 7
                // are appended.
                while (index < notes.Count)
                {
                    var note = notes[index];
                    if (m_NoteList.Exists(a => a.id == note.id))
                    {
                        if (Debugger.IsNormalLevel)
                            Debugger.Log("重复:" + note.id);
                        notes.RemoveAt(index);
                    }
                    else
                    {
                        index++;
                    }
                }

                notes.Sort(CompareNote);
                // Only the new page is sorted. New rows start at the current pool count, so
                // existing rows keep their notes.
                var start = m_BlockBatching.m_ActiveObjects.Count;
                m_BlockBatching.AddRange(notes.Count, m_NoteItemPrefab.gameObject);
                for (int i = 0; i < notes.Count; i++)
                {
                    GameMessages.NoteInfo note = notes[i];
                    MySpaceNoteItem item = m_BlockBatching.m_ActiveObjects[start + i].GetComponent<MySpaceNoteItem>(); ;
                    item.SetReplyInfo(note);
                    m_NoteList.Add(note);
                }

                if (m_NoteList.Count > 0)
                    m_lastMsgID = m_NoteList.Last().id;
            }
        }, null, () =>
        {
            if (Debugger.IsNormalLevel)
                Debugger.Log("拉取失败");
            Invoke("ResetPulling", 2f);

        });
    }

    void ResetPulling()
    {
        m_Pulling = false;
    }

    private void OnGoTopBtn()
    {
        m_ScrollRect.verticalNormalizedPosition = 1f;
    }


    int CompareNote(GameMessages.NoteInfo a, GameMessages.NoteInfo b)
    {
        // Negating CompareTo puts the later addTime first. Times 100 and 200 sort as 200, then
        // 100.
        return -a.addTime.CompareTo(b.addTime);
    }
}
