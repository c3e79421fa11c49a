/*
 * Builds the paged reward list for one lucky-toy theme and slides between its pages. On enable it
 * loads the theme once, fills m_BlockBatching with one LuckyDexAwardBlock per group chosen by
 * m_Type, derives the page count, then jumps to page 0 and sets up m_TurnPage. Swipes from
 * m_SlidingListener and clicks on the turn-page arrows run the same two handlers, which move
 * m_CurIndex, tween m_MainContent a frame later and refresh the page label. OnExitUI drops the
 * cached theme so the next enable rebuilds it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LuckyDexAwardPage : UIEventListener {
    public LuckyDexAwardBlock m_AwardBlockPrefab;
    public LuckyDexTurnPage m_TurnPage;
    public UIBlockBatching m_BlockBatching;
    public Text m_DescText;
    public SlidingListener m_SlidingListener;
    public RectTransform m_MainContent;
    /// <summary>
    /// Selects which loader LoadData runs; any type other than Skin, HangWidget and Decoration
    /// loads nothing.
    /// </summary>
    public DropItemType m_Type;

    /// <summary>
    /// Zero-based page now shown, kept between 0 and m_MaxPage - 1 by the sliding handlers.
    /// </summary>
    private int m_CurIndex;
    private int m_MaxPage;
    /// <summary>
    /// Horizontal grid spacing read once in Awake and added to m_BlockWidth to get one column step.
    /// </summary>
    private float m_Space;
    private bool m_Sliding;

    /// <summary>
    /// Fixed block width used by the slide offset; it is not read from the layout.
    /// </summary>
    private float m_BlockWidth = 550;
    /// <summary>
    /// Blocks per page; each loader overwrites it (4 for skins and hang widgets, 6 for decorations)
    /// before GetMaxPage reads it.
    /// </summary>
    private int m_PageSize = 4;
    private LuckyToyTheme m_Theme;
    List<LuckyDexAwardBlock> m_BlockList = new List<LuckyDexAwardBlock>();

    void Awake()
    {
        // The prefab stays hidden; it is only handed to Arrange as the block source.
        m_AwardBlockPrefab.gameObject.SetActive(false);
        m_Space = m_MainContent.GetComponent<GridLayoutGroup>().spacing.x;
        // Swipes and the turn-page arrows share these handlers, so the page bounds are checked in
        // one place.
        m_SlidingListener.OnPre += OnSlidingPre;
        m_SlidingListener.OnNext += OnSlidingNext;
    }

    void OnDestroy ()
    {
        m_SlidingListener.OnPre -= OnSlidingPre;
        m_SlidingListener.OnNext -= OnSlidingNext;
    }

    public void OnEnable()
    {
        // The theme loads only when none is cached, so re-enabling during the same visit keeps the
        // blocks already built.
        if (m_Theme == null)
        {
            m_Theme = LocalResources.LuckyToyTable.Get(LuckyToyUI.m_ThemeId);
            LoadData(m_Theme);
        }
        
        // Every enable returns to the first page and snaps there without a tween.
        m_CurIndex = 0;

        DoSlidingToIndex(false);
        
        // With one page or none the arrows are hidden; a theme with 0 blocks gives m_MaxPage 0 and
        // lands here too.
        if (m_MaxPage > 1)
        {
            m_TurnPage.gameObject.SetActive(true);
            m_TurnPage.SetInfo(OnSlidingPre, OnSlidingNext, m_MaxPage);
        }
        else
        {
            m_TurnPage.gameObject.SetActive(false);
        }
    }

    public override void OnEnterUI(int param = 0)
    {

    }

    public override void OnExitUI()
    {
        m_Theme = null;
    }

    private void LoadData(LuckyToyTheme theme)
    {
        switch (m_Type)
        {
            case DropItemType.Skin:
                LoadSkinData(theme);
                break;
            case DropItemType.HangWidget:
                LoadHangWidget(theme);
                break;
            case DropItemType.Decoration:
                LoadDecorationData(theme);
                break;
        }

        // Must run after the loader, which sets both m_PageSize and the block count.
        GetMaxPage();
    }

    private void GetMaxPage()
    {
        int count = m_BlockBatching.Count;
        // Ceiling division: 9 blocks at page size 4 give 9 / 4 = 2 with remainder 1, so 3 pages; 8
        // blocks give exactly 2.
        m_MaxPage = count / m_PageSize;
        if (count % m_PageSize != 0)
        {
            m_MaxPage++;
        }
    }

    private void LoadSkinData(LuckyToyTheme theme)
    {
        m_PageSize = 4;

        m_DescText.text = theme.ThemeDesc;

        // 需要从allSkins中筛选出在服务器数据表里面存在的皮肤来生成界面
        List<DropItem> serverskins = new IdBasedList<DropItem>();
        foreach(int id in theme.SkinArray)
        {
            serverskins.Add(LocalResources.DropItemTable.Find(id));
        }

        // 这里没进行排序，前端是按照dropitem表里皮肤的顺序来的
        int[] residenceArray = theme.ResidenceArray;

        // Nothing is arranged when the theme lists no residences.
        if(residenceArray.Length > 0)
        {
            m_BlockBatching.Arrange(residenceArray.Length, m_AwardBlockPrefab.gameObject);

            List<int> units = new List<int>();

            for (int i = 0; i < residenceArray.Length; i++)
            {
                // units is one list reused for every residence and filled by
                // CollectSkinsOfResidence; itemIDs then holds every theme skin whose TypeId
                // appears in it.
                LocalPlayerDatabase.CollectSkinsOfResidence(residenceArray[i], units);

                List<int> itemIDs = new List<int>();

                foreach (DropItem itemInfo in serverskins)
                {
                    if (units.Contains(itemInfo.TypeId))
                    {
                        itemIDs.Add(itemInfo.Id);
                    }
                }

                ResidenceInfo resindence = LocalResources.ResidenceTable.Find(residenceArray[i]);
                // Active object i pairs with residence i; Arrange was called with
                // residenceArray.Length, so the indices line up.
                LuckyDexAwardBlock block = m_BlockBatching.m_ActiveObjects[i].GetComponent<LuckyDexAwardBlock>();
                block.SetInfos(itemIDs.ToArray(), resindence.Name, resindence.NewTime);
                m_BlockList.Add(block);
            }
        }
    }

    private void LoadHangWidget(LuckyToyTheme theme)
    {
        m_PageSize = 4;

        // 这里没进行排序，前端是按照dropitem表里皮肤的顺序来的
        int[] hangWidgets = theme.HangWidgetArray;

        // Hang widgets are split into chunks of 6 ids, one block per chunk.
        int newLength = 6;

        List<int[]> dataList = new List<int[]>(); 
        for (int i = 0; i < hangWidgets.Length / newLength; i++)
        {
            var tmp = new int[newLength];
            System.Array.Copy(hangWidgets, i * newLength, tmp, 0, newLength);
            dataList.Add(tmp);
        }

        // A partial last chunk holds the remainder: 14 ids give chunks 0–5 and 6–11 from the loop,
        // then 14 % 6 = 2 ids starting at 14 - 2 = 12.
        if (hangWidgets.Length % newLength != 0)
        {
            var tmp = new int[hangWidgets.Length % newLength];
            System.Array.Copy(hangWidgets, hangWidgets.Length - (hangWidgets.Length % newLength), tmp, 0, (hangWidgets.Length % newLength));
            dataList.Add(tmp);
        }

        m_BlockBatching.Arrange(dataList.Count, m_AwardBlockPrefab.gameObject);

        for (int i = 0; i < dataList.Count; i++)
        {
            LuckyDexAwardBlock block = m_BlockBatching.m_ActiveObjects[i].GetComponent<LuckyDexAwardBlock>();
            // The label is the localized hang-widget text with the chunk index appended, and 0
            // goes in the third argument.
            block.SetInfos(dataList[i], Localization.HangWidget + i, 0);
            m_BlockList.Add(block);
        }
    }

    private void LoadDecorationData(LuckyToyTheme theme)
    {
        m_PageSize = 6;

        // 需要从allDecorations中筛选出在服务器数据表里面存在的皮肤来生成界面
        List<DropItem> serverDecorations = new IdBasedList<DropItem>();
        foreach (int id in theme.DecorationArray)
        {
            serverDecorations.Add(LocalResources.DropItemTable.Find(id));
        }

        List<int> skins = new List<int>();
        // Collects distinct SkinIDs in first-seen order, so one block is built for each skin that
        // has at least one theme decoration.
        for (int i = 0; i < serverDecorations.Count; i++)
        {
            int skinId = LocalResources.DecorationTable.Find(serverDecorations[i].TypeId).SkinID;
            if (!skins.Contains(skinId))
            {
                skins.Add(skinId);
            }
        }

        int[] skinArray = skins.ToArray();

        if (skinArray.Length > 0)
        {
            m_BlockBatching.Arrange(skinArray.Length, m_AwardBlockPrefab.gameObject);

            for (int i = 0; i < skinArray.Length; i++)
            {
                List<int> decoArray = LocalPlayerDatabase.CollectDecorationOfSkin(skinArray[i]);
                List<int> itemIDs = new List<int>();

                foreach (DropItem itemInfo in serverDecorations)
                {
                    // Keeps only the theme decorations whose TypeId is in this skin's decoration
                    // list.
                    if (decoArray.Contains(itemInfo.TypeId))
                    {
                        itemIDs.Add(itemInfo.Id);
                    }
                }

                string desc = LocalResources.SkinTable.Find(skinArray[i]).Name;

                LuckyDexAwardBlock block = m_BlockBatching.m_ActiveObjects[i].GetComponent<LuckyDexAwardBlock>();
                block.SetInfos(itemIDs.ToArray(), desc, 0);
                m_BlockList.Add(block);
            }
        }
    }

    void OnSlidingPre()
    {
        // Ignored on the first page or while m_Sliding is set; the label updates at once, while
        // the tween starts a frame later.
        if (!m_Sliding && m_CurIndex > 0)
        {
            m_CurIndex--;
            StartCoroutine(DoSlinding());
            m_TurnPage.SetPage(m_CurIndex);
        }
    }

    void OnSlidingNext()
    {
        // Stops at the last page, index m_MaxPage - 1.
        if (!m_Sliding && m_CurIndex < m_MaxPage - 1)
        {
            m_CurIndex++;
            StartCoroutine(DoSlinding());
            m_TurnPage.SetPage(m_CurIndex);
        }
    }

    private void DoSlidingToIndex(bool tween)
    {
        // Each page shifts the content left by two column steps; with a spacing of 20, page 1 sits
        // at x = -2 × (550 + 20) × 1 - 1 = -1141 and page 0 at -1.
        Vector2 targetPos = new Vector2(-2.0f * (m_BlockWidth + m_Space) * m_CurIndex - 1.0f, 0.0f);

        if (tween)
        {
            // Tweens over 0.3 s and clears m_Sliding when the tween completes.
            m_MainContent.DOAnchorPos(targetPos, 0.3f).SetEase(Ease.Unset).OnComplete(delegate () {
                m_Sliding = false;
            });
        }
        else
        {
            m_MainContent.anchoredPosition = targetPos;
        }
    }

    IEnumerator DoSlinding()
    {
        // Waits one frame before starting the tween.
        yield return 0;
        DoSlidingToIndex(true);
    }
}
