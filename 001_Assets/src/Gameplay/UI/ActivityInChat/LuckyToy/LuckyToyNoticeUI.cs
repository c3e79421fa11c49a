/*
 * Shows a scrolling feed of lucky-toy draw notices. Online, RefreshNotice polls the server every
 * 10 s, and UpdateData caches each response and replaces the pending queue m_Datas; offline, the
 * first enable loads cached or local notices once. Update drains the queue one item per 0.5 s, or
 * one per frame during the first refresh after OnEnterUI, and passes only items newer than
 * m_RefreshTime to ShowData. ShowData clones a row, caps the list at 50 rows and follows the
 * bottom only if the view was already there.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class LuckyToyNoticeUI : UIEventListener
{
    /// <summary>
    /// Rich-text colors indexed by item quality; it needs an entry for every quality that can
    /// appear.
    /// </summary>
    public List<string> m_ColorList;

    public Transform m_Content;
    public GameObject m_ItemTemplate;
    public Text m_Txt;
    public UIScrollRect m_Scrollview;
    public RandomStorePreviewUI m_RandomStorePreviewUI;

    /// <summary>
    /// Time of the newest notice shown; older or equal ones are dropped, so the history that
    /// overlaps between polls is not repeated.
    /// </summary>
    int m_RefreshTime;
    float m_LastTime;
    float m_LastInterval = 0.5f;
    GameMessages.LuckyToyNoticeItem[] m_Datas;
    List<GameObject> m_Insts = new List<GameObject>();
    /// <summary>
    /// While set, Update takes one item every frame and ShowData does not auto-scroll; it clears,
    /// with a single ScrollToEnd, once the queue is empty.
    /// </summary>
    bool m_FirstRefresh;
    /// <summary>
    /// Makes the offline notices load only on the first enable.
    /// </summary>
    bool m_OffLineInit;

    void Start()
    {
        m_ItemTemplate.SetActive(false);
        m_RandomStorePreviewUI.gameObject.SetActive(false);
    }

    void Update()
    {

        if (m_Datas == null)
        {
            return;
        }

        if (m_FirstRefresh && m_Datas.Length == 0)
        {
            m_FirstRefresh = false;
            m_Scrollview.ScrollToEnd();
        }

        if (m_Datas.Length > 0)
        {
            // A skipped item leaves m_LastTime unchanged, so the next item is tried on the
            // following frame: with last time 100 and queued times 90, 100, 105, the first two
            // drop on consecutive frames and 105 is shown.
            if (m_FirstRefresh || (Time.time - m_LastTime > m_LastInterval))
            {
                var itemData = m_Datas[0];
                if (itemData.time > m_RefreshTime)
                {
                    ShowData(itemData);
                    m_LastTime = Time.time;
                }
                ArrayUtility.RemoveAt(ref m_Datas, 0);

            }
        }
    }

    public override void OnEnterUI(int param = 0)
    {
        base.OnEnterUI();    
        m_FirstRefresh = true;
    }

    void OnEnable()
    {
        if (OfflineManager.Inst.IsOffline && !m_OffLineInit)
        {
            m_OffLineInit = true;
            GameMessages.HttpResponseLuckyToyNotices response = OfflineManager.Inst.GetOfflineObject<GameMessages.HttpResponseLuckyToyNotices>("LuckyToyNotice");

            // 先从缓存中读
            // 如果没缓存就直接使用本地数据
            if (response == null)
            {
                // Falls back to bundled local data only when nothing was cached.
                response = OfflineManager.Inst.GetLocalLuckyToyNotice();
            }
            
            if (response != null)
            {
                m_Datas = response.datas;
            }
            
        }
        else
        {
            // The first poll runs immediately, then every 10 s.
            InvokeRepeating("RefreshNotice", 0, 10.0f);
        }
    }

    void OnDisable()
    {
        // No poll was started offline, so there is nothing to cancel.
        if (!OfflineManager.Inst.IsOffline)
        {
            CancelInvoke("RefreshNotice");
        }
    }

    void RefreshNotice()
    {
        var request = new GameMessages.HttpRequestLuckyToyNotice();
        GameHttpManager.Inst.SendNoWait<GameMessages.HttpResponseLuckyToyNotices>(request, UpdateData);
    }

    void UpdateData(GameMessages.HttpResponseLuckyToyNotices response)
    {
        // 缓存抽奖界面返回的历史推送数据
        OfflineManager.Inst.SaveOfflineObject("LuckyToyNotice", response);

        // The whole queue is replaced, so items not yet drained from the last poll are discarded,
        // and the time filter keeps overlapping ones from showing again.
        m_Datas = response.datas;
    }

    void ShowData(GameMessages.LuckyToyNoticeItem itemData)
    {
        // Measured before the row is added; the view counts as at the bottom when its normalized
        // position is under 0.1.
        bool isAtBottom = m_Scrollview.verticalNormalizedPosition < 0.1f;
        if (itemData.time > m_RefreshTime)
        {
            DropItem dropItemInfo = LocalResources.DropItemTable.Find(itemData.itemID);

            if (dropItemInfo != null && dropItemInfo.Type == DropItemType.Skin)
            {
                SkinInfo skinInfo = LocalResources.SkinTable.Find(dropItemInfo.TypeId);
                m_Txt.text = string.Format(Localization.LuckyToyNoticeStr, itemData.roleName, GetTypeStr(itemData.type), m_ColorList[skinInfo.Quality], skinInfo.Name);
                // If the text before '[' is narrower than 380, it is rebuilt with a line break
                // after the type text.
                if (GetFontWidth() < 380)
                {
                    m_Txt.text = string.Format(Localization.LuckyToyNoticeStr, itemData.roleName, GetTypeStr(itemData.type) + "\n", m_ColorList[skinInfo.Quality], skinInfo.Name);
                }
                GameObject item = GameObject.Instantiate(m_ItemTemplate);
                item.SetActive(true);
                item.transform.SetParent(m_Content, false);
                item.GetComponentInChildren<LuckyToyNoticeItemUI>().m_Data = itemData;
                m_Insts.Add(item);
            }
            else if(dropItemInfo != null && dropItemInfo.Type == DropItemType.Decoration)
            {
                m_Txt.text = string.Format(Localization.LuckyToyNoticeStr, itemData.roleName, GetTypeStr(itemData.type), m_ColorList[dropItemInfo.Quality], dropItemInfo.Name);
                if (GetFontWidth() < 380)
                {
                    m_Txt.text = string.Format(Localization.LuckyToyNoticeStr, itemData.roleName, GetTypeStr(itemData.type) + "\n", m_ColorList[dropItemInfo.Quality], dropItemInfo.Name);
                }
                GameObject item = GameObject.Instantiate(m_ItemTemplate);
                item.SetActive(true);
                item.transform.SetParent(m_Content, false);
                item.GetComponentInChildren<LuckyToyNoticeItemUI>().m_Data = itemData;
                m_Insts.Add(item);
            }
            // Set even for item types that make no row, so those notices are also used up once.
            m_RefreshTime = itemData.time;
        }

        // At most one row is added per call, so removing the oldest keeps the list at 50.
        if (m_Insts.Count > 50)
        {
            Destroy(m_Insts[0]);
            m_Insts.RemoveAt(0);
        }

        if (isAtBottom && !m_FirstRefresh)
        {
            m_Scrollview.ScrollToEnd();
        }
        
    }

    float GetFontWidth()
    {
        Font curFont = m_Txt.font;//获取Text的font
        int curFontSize = m_Txt.fontSize;//Text的字体大小
        // Measures only the part before the first '[', with rich-text tags stripped: "<b>Ann
        // won</b> [x]" is measured as "Ann won ".
        string text = m_Txt.text.Substring(0, m_Txt.text.IndexOf('['));
        string content = Regex.Replace(text, @"<(.[^>]*)>", string.Empty, RegexOptions.IgnoreCase);
        // Glyphs must be requested into the font texture before GetCharacterInfo can return their
        // advances.
        curFont.RequestCharactersInTexture(content, curFontSize, FontStyle.Normal);
        CharacterInfo characterInfo;
        
        float m_TotalWidth = 0;
        for (int i = 0; i < content.Length; i++)
        {
            curFont.GetCharacterInfo(content[i], out characterInfo, curFontSize);
            m_TotalWidth += characterInfo.advance;
        }
        return m_TotalWidth;

    }

    string GetTypeStr(int type)
    {
        string str = string.Empty;
        // Any type other than 0, 1 and 2 gives an empty string.
        switch (type)
        {
            case 0:
                str = Localization.LuckyToyNoticeStr1;
                break;
            case 1:
                str = Localization.LuckyToyNoticeStr2;
                break;
            case 2:
                str = Localization.LuckyToyNoticeStr3;
                break;
        }

        return str;
    }

    // 预览
    public void Preview(LuckyToyNoticeItemUI itemUI)
    {
        m_RandomStorePreviewUI.gameObject.SetActive(true);
        var noticeData = itemUI.m_Data;
        DropItem dropItemInfo = LocalResources.DropItemTable.Find(noticeData.itemID);
        // Only skins and decorations get a preview, though the panel is shown for any item.
        if (dropItemInfo != null && dropItemInfo.Type == DropItemType.Skin)
        {
            m_RandomStorePreviewUI.PreviewSkins(dropItemInfo.TypeId);
        }
        else if (dropItemInfo != null && dropItemInfo.Type == DropItemType.Decoration)
        {
            m_RandomStorePreviewUI.PreviewOrnamentFromLuckyToyNotice(dropItemInfo.TypeId);
        }

    }
}
