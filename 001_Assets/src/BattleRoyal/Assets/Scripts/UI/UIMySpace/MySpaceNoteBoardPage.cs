/*
 * Drives a player's space message board: it fetches the board, shows pinned ("top"), hot and
 * normal notes in a batched scroll list, loads older notes as the user scrolls down, and writes
 * new notes or replies. SetPlayerInfo resets state and sets the owner. OnEnable marks the page
 * dirty so the next Update calls LoadMessages, and the OnNoteBoard callback either builds
 * everything on the first response or only restarts the send cooldown afterwards. m_NoteList holds
 * notes in display order, m_FirstNormalIndex marks where normal notes start, and m_NoteDict maps
 * note ids to their views, which sit one sibling after their list position. Sending is gated by
 * m_Sending, m_Cooling and the CoolingCountDown coroutine, while reply mode keeps the quoted note
 * and an "@name" prefix whose length m_AtLength is cut from the message.
 */
using DG.Tweening;
using GameMessages;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class MySpaceNoteBoardPage : MonoBehaviour
{
    /// <summary>
    /// Template cloned for each note; Awake deactivates it so the template itself never shows as an
    /// entry.
    /// </summary>
    public MySpaceNoteItem m_NoteItemPrefab;
    /// <summary>
    /// Pooled container; after InitList or GetMoreNotes, m_ActiveObjects[i] is the view bound to
    /// m_NoteList[i].
    /// </summary>
    public UIBlockBatching m_BlockBatching;
    public Text m_NoteNumText;
    public GameObject m_ReplyBtn;
    public InputField m_InputField;
    public Button m_SendBtn;
    public UIScrollRect m_ScrollRect;
    public Text m_PlaceholderText;
    public GameObject m_EmptyTip;
    public MySpaceNoteReplyPage m_ReplyPage;
    public MySpaceNoteMoreMenu m_MoreMenu;
    public GameObject m_PermissionBtn;
    public GameObject m_PermissionMenu;
    public Text m_ShowPermissionText;
    public Text[] m_PermissionOptionsText;

    private Text m_SentBtnText;
    private GameObject m_InactiveImage;
    private Text m_InactiveText;
    private RectTransform m_ContentRect;
    private RectTransform m_ViewRect;

    /// <summary>
    /// Display order: the top note first, then hot notes, then normal notes newest first.
    /// </summary>
    private List<NoteInfo> m_NoteList = new List<NoteInfo>();
    private Dictionary<int, MySpaceNoteItem> m_NoteDict = new Dictionary<int, MySpaceNoteItem>();
    /// <summary>
    /// Null until the first board response; OnNoteBoard uses this to choose between full setup and
    /// a cooldown refresh, and msgNum on it is kept as a local counter on insert and delete.
    /// </summary>
    private HttpResponseNoteBoard m_NoteBoard;
    /// <summary>
    /// Null while writing a plain note; set to the note being replied to.
    /// </summary>
    private NoteInfo m_QuoteNote;
    private uint m_MasterID;
    /// <summary>
    /// Count of leading top or hot entries in m_NoteList, which is also the list index where a
    /// newly written note is inserted.
    /// </summary>
    private int m_FirstNormalIndex;
    private int m_AtLength;

    /// <summary>
    /// Id of the last note in m_NoteList, used as the paging cursor; 0 means nothing is loaded and
    /// keeps Update from paging.
    /// </summary>
    private int m_lastMsgID;
    
    /// <summary>
    /// Defaults, replaced in LoadSettings only by positive server values.
    /// </summary>
    private int m_InputLimit = 29;
    private int m_TimeSpace = 15;

    /// <summary>
    /// Page size for older notes; a page shorter than this sets m_PullAll and stops further paging.
    /// </summary>
    private int m_PullCount = 15;
    /// <summary>
    /// Fraction of the viewport height used in Update's paging test.
    /// </summary>
    private float m_PullThreshold = 0.1f;

    private bool m_Dirty;
    
    /// <summary>
    /// m_Pulling blocks overlapping page requests, m_Entered stays false for the first 3 seconds
    /// after a load, m_Sending blocks repeated sends, and m_Cooling marks an active send cooldown.
    /// </summary>
    private bool m_Pulling;
    private bool m_PullAll;
    private bool m_Entered;
    private bool m_Sending;
    private bool m_Cooling;

    // Use this for initialization
    void Awake()
    {
        // The send button must have children named "Text" and "InactiveImage", and the latter a
        // "Text" child, or Awake throws.
        m_SentBtnText = m_SendBtn.transform.Find("Text").GetComponent<Text>();
        m_InactiveImage = m_SendBtn.transform.Find("InactiveImage").gameObject;
        m_InactiveText = m_InactiveImage.transform.Find("Text").GetComponent<Text>();
        m_ContentRect = m_BlockBatching.GetComponent<RectTransform>();
        m_ViewRect = m_ScrollRect.viewport.GetComponent<RectTransform>();
        m_NoteItemPrefab.gameObject.SetActive(false);
        m_InputField.onValueChanged.AddListener(OnInputFieldValueChange);
        // Returning '\0' from onValidateInput drops the typed character, so MyValidate can reject
        // keystrokes.
        m_InputField.onValidateInput += delegate (string input, int charIndex, char addedChar)
        {
            return MyValidate(addedChar);
        };
        m_ScrollRect.onValueChanged.AddListener(delegate (Vector2 pos)
        {
            // Closes the note's "more" menu whenever the reported vertical value is at least 0.01
            // in magnitude.
            if (Mathf.Abs(pos.y) >= 0.01f)
            {
                m_MoreMenu.Hide();
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        // The board is requested from Update, so several MarkDirty calls within a frame still
        // produce one request.
        if (m_Dirty)
        {
            LoadMessages();
            m_Dirty = false;
        }

        if (m_Entered && !m_Pulling && !m_PullAll)
        {
            // Example: content height 2000, viewport 500, threshold 0.1 gives 2000 - 450 = 1550,
            // so the next page is requested once anchoredPosition.y passes 1550.
            if (m_ContentRect.anchoredPosition.y > m_ContentRect.rect.height - m_ViewRect.rect.height * (1 - m_PullThreshold)
                && m_lastMsgID > 0)
            {
                GetMoreNotes();
            }
        }

        // GetKey is true for every frame the key is held; OnSendNote sets m_Sending at once, which
        // stops further calls until it is cleared.
        if (!m_Sending && m_InputField.text != string.Empty)
        {
            if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
            {
                OnSendNote();
            }
        }
    }

    void OnEnable()
    {
        MarkDirty();
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    /// <summary>
    /// Returns the page to a blank state for a new owner: flags, quote mode, board, paging cursor,
    /// cooldown overlay, item pool and menus.
    /// </summary>
    void Reset()
    {
        m_PullAll = false;
        m_Pulling = false;
        m_Entered = false;
        m_Sending = false;
        m_Cooling = false;
        SetQuoteStatus(false, null);
        m_NoteBoard = null;
        m_lastMsgID = 0;
        m_InactiveImage.SetActive(false);
        m_BlockBatching.Clear();
        m_MoreMenu.Hide();
        HidePermissMenu();
    }

    /// <summary>
    /// Uses the string overloads so a countdown already running can be stopped by name before a new
    /// one starts; CoolingCountDown does nothing while m_Cooling is true, so callers that want a
    /// restart clear it first.
    /// </summary>
    void StartCoroutineWrapper(int count)
    {
        StopCoroutine("CoolingCountDown");
        StartCoroutine("CoolingCountDown", count);
    }

    /// <summary>
    /// Run through Invoke three seconds after the first board load; until then Update does not
    /// request older notes.
    /// </summary>
    void MarkEntered()
    {
        m_Entered = true;
    }

    /// <summary>
    /// Only resets and records the owner; the board itself loads later through OnEnable's
    /// MarkDirty. The reply and permission buttons show only on the local player's own board.
    /// </summary>
    public void SetPlayerInfo(uint playerID, HttpResponsePlayerInfo playerInfo)
    {
        Reset();
        m_MasterID = playerID;
        m_ReplyBtn.gameObject.SetActive(m_MasterID == LocalPlayerDatabase.LoginInfo.roleID);
        m_PermissionBtn.SetActive(m_MasterID == LocalPlayerDatabase.LoginInfo.roleID);
    }

    #region Message

    void LoadMessages()
    {
        LocalPlayerDatabase.RefreshNoteBoard(m_MasterID,
            OnNoteBoard,
            null
            );
    }

    /// <summary>
    /// Each setting is taken only when positive; a positive remainSeconds starts the send cooldown
    /// with the wait the server reports.
    /// </summary>
    void LoadSettings(HttpResponseNoteBoard msg)
    {
        if (msg.inputLimit > 0)
        {
            m_InputLimit = msg.inputLimit;
            m_InputField.characterLimit = m_InputLimit;
        }
        if (msg.pullCount > 0)
        {
            m_PullCount = msg.pullCount;
        }
        if (msg.timeSpace > 0)
        {
            m_TimeSpace = msg.timeSpace;
        }
        if(msg.remainSeconds > 0)
        {
            StartCoroutineWrapper(msg.remainSeconds);
        }
    }

    /// <summary>
    /// Example: tops [A] and hots [A, B] mark A as both top and hot and append B, so
    /// m_FirstNormalIndex is 2.
    /// </summary>
    void InitList(HttpResponseNoteBoard msg)
    {
        m_NoteList.Clear();
        for (int i = 0; i < msg.tops.Length; i++)
        {
            NoteInfo top = msg.tops[i];
            top.top = true;
            m_NoteList.Add(top);
        }
        for (int i = 0; i < msg.hots.Length; i++)
        {
            NoteInfo hot = msg.hots[i];
            NoteInfo find = m_NoteList.Find(a => a.id == hot.id);
            if (find != null)
            {
                find.hot = true;
            }
            else
            {
                hot.hot = true;
                m_NoteList.Add(hot);
            }
        }

        m_FirstNormalIndex = m_NoteList.Count;
        // Normal notes are sorted newest first, and any already listed as top or hot are dropped
        // so each id appears once.
        List<NoteInfo> normals = msg.normals.ToList();
        normals.Sort(CompareNote);

        for (int i = 0; i < normals.Count;)
        {
            NoteInfo normal = normals[i];
            NoteInfo find = m_NoteList.Find(a => { return a.id == normal.id; });
            if (find != null)
            {
                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("重复:" + normal.id, null);
                }
                normals.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        m_NoteList.AddRange(normals);

        if (m_NoteList.Count > 0)
        {
            m_lastMsgID = m_NoteList.Last().id;
        }
        // Sizes the pool to the list, then binds view i to note i and registers it by id.
        m_BlockBatching.Arrange(m_NoteList.Count, m_NoteItemPrefab.gameObject);
        for (int i = 0; i < m_NoteList.Count; i++)
        {
            MySpaceNoteItem item = m_BlockBatching.m_ActiveObjects[i].GetComponent<MySpaceNoteItem>();
            item.SetInfo(m_MasterID, m_NoteList[i], OnSwitchQuoteStatus, OnItemStatusChange);
            m_NoteDict[m_NoteList[i].id] = item;
        }
    }

    void SetMsgNum(int num)
    {
        m_NoteNumText.text = string.Format(Localization.SpaceNoteNum, num);
        m_EmptyTip.SetActive(num == 0);
    }

    /// <summary>
    /// The first response builds the whole page and scrolls to the top; later responses only
    /// replace the board and restart the cooldown.
    /// </summary>
    void OnNoteBoard(HttpResponseNoteBoard msg)
    {
        if (m_NoteBoard == null)
        {
            m_NoteBoard = msg;
            LoadSettings(msg);
            InitList(msg);
            SetMsgNum(msg.msgNum);
            SyncPermission(msg.permission);
            OnGoTopBtn();
            Invoke("MarkEntered", 3);
        }
        else
        {
            m_NoteBoard = msg;
            m_Cooling = false;
            // m_Cooling was cleared above so the coroutine runs again; with remainSeconds 0 it
            // still clears the input and quote mode, shows the overlay and hides it without
            // waiting.
            StartCoroutineWrapper(msg.remainSeconds);
        }
    }

    /// <summary>
    /// m_Pulling stays true until ResetPulling runs two seconds after either callback, so Update
    /// cannot fire another request sooner.
    /// </summary>
    void GetMoreNotes()
    {
        m_Pulling = true;
        LocalPlayerDatabase.RequestMoreNotes(m_MasterID, m_PullCount, m_lastMsgID,
            delegate (HttpResponseMoreNotes response)
            {
                Invoke("ResetPulling", 2.0f);
                if (response.normals != null)
                {
                    if (response.normals.Length < m_PullCount)
                    {
                        m_PullAll = true;
                    }
                    List<NoteInfo> normals = response.normals.ToList();
                    // For duplicate ids, an incoming note that is already listed as top or hot is
                    // dropped; otherwise the old normal entry and its view are removed so the
                    // incoming copy takes its place at the end.
                    for (int i = 0; i < normals.Count;)
                    {
                        NoteInfo normal = normals[i];
                        NoteInfo find = m_NoteList.Find(a => a.id == normal.id);
                        if (find != null)
                        {
                            if (Debugger.IsNormalLevel)
                            {
                                Debugger.Log("重复:" + normal.id, null);
                            }
                            if (find.top || find.hot)
                            {
                                normals.RemoveAt(i);
                                continue;
                            }
                            m_NoteList.Remove(find);
                            m_NoteDict[find.id].gameObject.SetActive(false);
                            m_NoteDict.Remove(find.id);
                        }
                        i++;
                    }

                    normals.Sort(CompareNote);
                    // New views are appended after the views already in the pool, so index
                    // currCount + i belongs to normals[i].
                    int currCount = m_BlockBatching.m_ActiveObjects.Count;
                    m_BlockBatching.AddRange(normals.Count, m_NoteItemPrefab.gameObject);
                    for (int i = 0; i < normals.Count; i++)
                    {
                        NoteInfo normal = normals[i];
                        MySpaceNoteItem item = m_BlockBatching.m_ActiveObjects[currCount + i].GetComponent<MySpaceNoteItem>();
                        item.SetInfo(m_MasterID, normal, OnSwitchQuoteStatus, OnItemStatusChange);
                        m_NoteDict[normal.id] = item;
                        m_NoteList.Add(normal);
                    }
                    if (m_NoteList.Count > 0)
                    {
                        m_lastMsgID = m_NoteList.Last().id;
                    }
                }
            },
            null,
            delegate ()
            {
                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("拉取失败", null);
                }
                Invoke("ResetPulling", 2.0f);
            });
    }

    void ResetPulling()
    {
        m_Pulling = false;
    }

    #endregion

    #region Operation

    /// <summary>
    /// Places a just-written note first among the normal notes, at list index m_FirstNormalIndex
    /// and sibling 1 + m_FirstNormalIndex. The view is instantiated directly and added to
    /// m_ActiveObjects instead of coming from Arrange or AddRange. This clears m_Sending and bumps
    /// the shown count.
    /// </summary>
    void InsertNewNote(HttpResponseWriteNote msg)
    {
        NoteInfo normal = msg.normal;
        MySpaceNoteItem item = Instantiate(m_NoteItemPrefab);
        item.gameObject.SetActive(true);
        item.transform.SetParent(m_BlockBatching.transform, false);
        item.transform.localScale = Vector3.one;
        item.SetInfo(m_MasterID, normal, OnSwitchQuoteStatus, OnItemStatusChange);
        item.transform.SetSiblingIndex(1 + m_FirstNormalIndex);
        m_BlockBatching.m_ActiveObjects.Add(item.gameObject);
        m_NoteDict[normal.id] = item;
        m_NoteList.Insert(m_FirstNormalIndex, normal);
        m_Sending = false;
        m_NoteBoard.msgNum++;
        m_NoteNumText.text = string.Format(Localization.SpaceNoteNum, m_NoteBoard.msgNum);
        m_EmptyTip.SetActive(false);
    }

    void SetQuoteStatus(bool isQuoting, NoteInfo quoteNote)
    {
        if (isQuoting == false)
        {
            m_PlaceholderText.text = Localization.SpaceNoteSendPlaceholder;
            m_SentBtnText.text = Localization.SpaceNoteSendBtnText;
            m_InputField.text = string.Empty;
            m_QuoteNote = null;
            m_AtLength = 0;
            m_Sending = false;
            m_InputField.characterLimit = m_InputLimit;
        }
        else
        {
            m_PlaceholderText.text = string.Format(Localization.SpaceNoteReplyPlaceholder, quoteNote.headInfo.name);
            m_InputField.text = string.Format(" @{0} ", quoteNote.headInfo.name);
            m_SentBtnText.text = Localization.SpaceNoteReplyBtnText;
            m_QuoteNote = quoteNote;
            StartCoroutine(FocusInputField());
            m_InputField.characterLimit = m_InputLimit + m_AtLength;
        }
    }

    /// <summary>
    /// Tapping a different note always starts a reply to it; tapping the quoted note again toggles
    /// reply mode, with the placeholder text telling which mode is active.
    /// </summary>
    void OnSwitchQuoteStatus(NoteInfo quoteNote)
    {
        HidePermissMenu();
        if (m_QuoteNote != null && m_QuoteNote.id == quoteNote.id)
        {
            if (m_PlaceholderText.text == Localization.SpaceNoteSendPlaceholder)
            {
                SetQuoteStatus(true, quoteNote);
            }
            else
            {
                SetQuoteStatus(false, null);
            }
        }
        else
        {
            SetQuoteStatus(true, quoteNote);
        }
    }

    /// <summary>
    /// Waits for the delay or one frame, focuses the field, and moves the caret to the end a frame
    /// later. With no delay and some text, it appends a space one more frame later. Clearing
    /// m_Sending at the end re-enables sending once focus returns.
    /// </summary>
    private IEnumerator FocusInputField(float delay = 0)
    {
        if(delay > 0)
        {
            yield return Yielders.GetWaitForSeconds(delay);
        }
        else
        {
            yield return 0;
        }
        m_InputField.ActivateInputField();
        yield return 0;
        m_InputField.MoveTextEnd(true);
        if(delay <= 0 && m_InputField.text.Length > 0)
        {
            yield return 0;
            m_InputField.text += " ";
        }
        m_Sending = false;
    }

    /// <summary>
    /// Rejects '@' once the field holds more than one character, so only the reply prefix can
    /// contain it.
    /// </summary>
    char MyValidate(char charToValidate)
    {
        if (charToValidate == '@' && m_InputField.text.Length > 1)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("禁用@", null);
            }
            return '\0';
        }
        return charToValidate;
    }

    /// <summary>
    /// A caret before the end of the prefix drops reply mode. The first '@' seen in text longer
    /// than one character records the caret position as the prefix length, and a lone "@" is
    /// erased.
    /// </summary>
    void OnInputFieldValueChange(string content)
    {
        if (m_InputField.caretPosition < m_AtLength)
        {
            SetQuoteStatus(false, null);
            return;
        }
        int atPos = content.IndexOf('@');
        if (atPos != -1)
        {
            if (content.Length > 1)
            {
                if (m_AtLength == 0)
                {
                    m_AtLength = m_InputField.caretPosition;
                }
            }
            else
            {
                m_InputField.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Pinning first unpins the current top note, so at most one note is top; deleting, opening the
    /// menu or liking also leaves reply mode.
    /// </summary>
    void OnItemStatusChange(MessageMarkType type, int noteID)
    {
        if(type == MessageMarkType.SetTop)
        {
            CancelTop();
            SetTop(noteID);
        }
        else if(type == MessageMarkType.CancelTop)
        {
            CancelTop();
        }
        else if(type == MessageMarkType.Delete)
        {
            DeleteItem(noteID);
            SetQuoteStatus(false, null);
        }
        else if(type == MessageMarkType.OpenMore || type == MessageMarkType.Like)
        {
            SetQuoteStatus(false, null);
            HidePermissMenu();
        }
    }

    /// <summary>
    /// Only index 0 can hold the top note, because SetTop inserts there, so the method removes that
    /// entry and puts it back in its section.
    /// </summary>
    void CancelTop()
    {
        NoteInfo note = null;
        if (m_NoteList.Count > 0)
        {
            if (!m_NoteList[0].top)
            {
                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("无置顶消息，返回" + m_NoteList[0].id, null);
                }
                return;
            }
            note = m_NoteList[0];
            m_NoteList.RemoveAt(0);
            note.top = false;
        }
        else
        {
            return;
        }

        MySpaceNoteItem noteItem = m_NoteDict[note.id];
        noteItem.m_NoteInfo.top = false;
        if (noteItem != null)
        {
            int index = -1;
            // Hot notes go before the first hot entry with fewer likes. Example: remaining hot
            // likes 30 and 10 and this note with 20 place it between them; with no smaller count
            // it goes to the end of the hot block.
            if (note.hot)
            {
                index = m_FirstNormalIndex - 1;
                for (int i = 0; i < m_FirstNormalIndex - 1; i++)
                {
                    if (m_NoteList[i].likeNum < note.likeNum)
                    {
                        index = i;
                        break;
                    }
                }
            }
            else
            {
                // After removing index 0, m_FirstNormalIndex - 1 is the first normal position; the
                // note goes before the first entry with a smaller id, or to the end if none is
                // found.
                for (int i = m_FirstNormalIndex - 1; i < m_NoteList.Count; i++)
                {
                    if (m_NoteList[i].id < note.id)
                    {
                        index = i;
                        break;
                    }
                }
            }
            if (index == -1)
            {
                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("直接插入到最后", null);
                }
                noteItem.UpdateType();
                // Sibling 1 + count, taken before Add, places the view after every listed note.
                noteItem.transform.SetSiblingIndex(1 + m_NoteList.Count);
                m_NoteList.Add(note);
            }
            else
            {
                noteItem.UpdateType();
                noteItem.transform.SetSiblingIndex(1 + index);
                m_NoteList.Insert(index, note);
            }
        }
        else
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("找不到消息ID:" + note.id, null);
            }
        }
        // The top flag has changed, so the boundary between the pinned/hot block and the normal
        // notes is recomputed.
        SetFirstNormalIndex();
    }

    /// <summary>
    /// Moves the note to list index 0 and sibling 1, marking both the list entry and the view's
    /// info as top.
    /// </summary>
    void SetTop(int noteID)
    {
        for(int i = 0; i < m_NoteList.Count; i++)
        {
            if(m_NoteList[i].id == noteID)
            {
                NoteInfo note = m_NoteList[i];
                m_NoteList.RemoveAt(i);
                note.top = true;
                m_NoteList.Insert(0, note);
                break;
            }
        }
        MySpaceNoteItem item = m_NoteDict[noteID];
        item.transform.SetSiblingIndex(1);
        item.m_NoteInfo.top = true;
        item.UpdateType();
        SetFirstNormalIndex();
    }

    /// <summary>
    /// Removes the note from the list and dictionary, hides its view, and lowers the count, showing
    /// the empty tip when it reaches 0.
    /// </summary>
    void DeleteItem(int noteID)
    {
        for(int i = 0; i < m_NoteList.Count; i++)
        {
            if(m_NoteList[i].id == noteID)
            {
                m_NoteList[i] = null;
                m_NoteList.RemoveAt(i);
                break;
            }
        }
        m_NoteDict[noteID].gameObject.SetActive(false);
        m_NoteDict.Remove(noteID);
        m_NoteBoard.msgNum--;
        m_NoteNumText.text = string.Format(Localization.SpaceNoteNum, m_NoteBoard.msgNum);
        m_EmptyTip.SetActive(m_NoteBoard.msgNum == 0);
        SetFirstNormalIndex();
    }

    /// <summary>
    /// Counts the leading entries that are top or hot and stops at the first normal one; for an
    /// empty list the result is 0.
    /// </summary>
    void SetFirstNormalIndex()
    {
        m_FirstNormalIndex = 0;
        for (int i = 0; i < m_NoteList.Count; i++)
        {
            if (!m_NoteList[i].hot && !m_NoteList[i].top)
            {
                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("cur first normal index : " + m_FirstNormalIndex, null);
                }
                break;
            }
            else
            {
                m_FirstNormalIndex++;
            }
        }
    }
    
    /// <summary>
    /// Negated comparison sorts by addTime descending, newest first.
    /// </summary>
    int CompareNote(NoteInfo a, NoteInfo b)
    {
        return -(a.addTime.CompareTo(b.addTime));
    }

    /// <summary>
    /// Clears the input, then shows the inactive overlay with the remaining seconds, updated once
    /// per second until it reaches 0. A call made while already cooling only yields once.
    /// </summary>
    IEnumerator CoolingCountDown(int count)
    {
        if (!m_Cooling)
        {
            SetQuoteStatus(false, null);
            float remain = count;
            m_Cooling = true;
            m_InactiveImage.SetActive(true);
            while (remain > 0)
            {
                m_InactiveText.text = string.Format(Localization.SpaceNoteSendWait, remain);
                yield return Yielders.GetWaitForSeconds(1);
                remain--;
            }
            m_Cooling = false;
            m_InactiveImage.SetActive(false);
        }
        else
        {
            yield return 0;
        }
    }

    /// <summary>
    /// The menu is deactivated at once while its alpha is tweened toward 0, so the next
    /// ShowPermissMenu fades it in from a low alpha.
    /// </summary>
    void HidePermissMenu()
    {
        m_PermissionMenu.SetActive(false);
        m_PermissionMenu.GetComponent<CanvasGroup>().DOFade(0, 0.2f);
    }

    void ShowPermissMenu()
    {
        m_PermissionMenu.SetActive(true);
        m_PermissionMenu.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
    }

    /// <summary>
    /// Out-of-range values leave the display unchanged; a valid one shows its option text and moves
    /// that option's parent to sibling 1.
    /// </summary>
    void SyncPermission(int permission)
    {
        if(permission >= 0 && permission < m_PermissionOptionsText.Length)
        {
            Text option = m_PermissionOptionsText[permission];
            m_ShowPermissionText.text = option.text;
            option.transform.parent.SetSiblingIndex(1);
        }
    }

    #endregion

    #region UI

    /// <summary>
    /// The checks run in order: cooldown, grade requirement for writing on another player's board,
    /// then an empty message. The cooldown and empty-message paths clear m_Sending through
    /// FocusInputField. A reply passes the quoted note's id and writer; a plain note passes 0 for
    /// both.
    /// </summary>
    public void OnSendNote()
    {
        m_Sending = true;

        if (m_Cooling)
        {
            StartCoroutine(FocusInputField(0.1f));
            return;
        }

        if (m_MasterID != LocalPlayerDatabase.LoginInfo.roleID)
        {
            int levelLimit = LocalPlayerDatabase.Settings.leaveNoteToOthersUnlockGrade;
            if (LocalPlayerDatabase.PlayerInfo.publicInfo.grade < levelLimit)
            {
                GradeMappingInfo targetGradeInfo;
                GradeInfo gradeInfo = LocalResources.GetGradeInfo(levelLimit, out targetGradeInfo);
                UILobby.Current.ShowTips(string.Format(Localization.SpaceNoteToOthersUnlock, gradeInfo.Name));
                SetQuoteStatus(false, null);
                m_Sending = false;
                return;
            }
        }

        // Example: text " @Sam hi" with m_AtLength 6 gives "hi".
        string message = m_InputField.text.Substring(m_AtLength).Trim();
        if (message == string.Empty)
        {
            UILobby.Current.ShowTips(Localization.SpaceNoteSendEmptyTip);
            StartCoroutine(FocusInputField(0.1f));
            return;
        }

        if (m_QuoteNote == null)
        {
            LocalPlayerDatabase.WriteNote(m_MasterID, 0, 0, message, InsertNewNote,
                delegate ()
                {
                    // Starts a cooldown of m_TimeSpace seconds.
                    StartCoroutineWrapper(m_TimeSpace);
                },
                delegate ()
                {
                    // Refocuses the field after one second, which also clears m_Sending.
                    StartCoroutine(FocusInputField(1));
                });
        }
        else
        {
            LocalPlayerDatabase.WriteNote(m_MasterID, m_QuoteNote.id, m_QuoteNote.writerID, message, InsertNewNote,
                delegate ()
                {
                    StartCoroutineWrapper(m_TimeSpace);
                },
                delegate ()
                {
                    StartCoroutine(FocusInputField(1));
                });
        }
    }

    public void OnGoTopBtn()
    {
        // A normalized position of 1 is the top of the list.
        m_ScrollRect.verticalNormalizedPosition = 1;
    }

    public void OpenReplyPage()
    {
        m_MoreMenu.Hide();
        HidePermissMenu();
        MySpaceNoteReplyPage.Show(m_ReplyPage, null);
    }

    public void OnClickPermissionBtn()
    {
        m_MoreMenu.Hide();
        ShowPermissMenu();
    }

    /// <summary>
    /// A request is sent only when the choice differs from the board's current value; the local
    /// value and label change inside the callback passed to Send.
    /// </summary>
    public void OnClickSetPermission(int permission)
    {
        if(m_NoteBoard != null && m_NoteBoard.permission != permission)
        {
            GameHttpManager.Inst.Send<HttpResponseBase>(
                new HttpRequestChangePermission()
                {
                    permission = permission
                },
                null,
                delegate ()
                {
                    HidePermissMenu();
                    m_NoteBoard.permission = permission;
                    SyncPermission(permission);
                },
                null,
                true);
        }
        else
        {
            HidePermissMenu();
        }
    }

    #endregion
}
