/*
 * Lists up to three spectatable games taken from LocalPlayerDatabase.WitnessList.
 * TryRefreshWitnessList asks the server for a new list only when the refresh interval has passed,
 * and otherwise redraws from the cached list. Redrawing after a fetch comes through the
 * OnWitnessListChanged subscription. Every five seconds CheckList looks for a card that has hidden
 * itself on expiry and tries a refresh. UpdateContent picks the entries, reuses child cards by
 * index and destroys the surplus.
 */
using System.Collections.Generic;
using GameMessages;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

/// <summary>
/// 围观
/// </summary>
public class WitnessUI : UIEventListener
{
    /// <summary>
    /// 围观项预设
    /// </summary>
    public WitnessItem m_WitnessItemPrefab;
    /// <summary>
    /// 容器
    /// </summary>
    public Transform m_Container;
    /// <summary>
    /// 没围观对象提示
    /// </summary>
    public Text m_NoWitnessTip;
    public Button m_ChangeWitnessBtn;

    /// <summary>
    /// Starts at 0, so the first TryRefreshWitnessList always fetches. It is set only when a fetch
    /// calls back.
    /// </summary>
    private int m_LastRefreshTime;              //围观列表刷新时间
    
    public int m_RefreshInterval = 60;          // 刷新围观列表一分钟

    private void Start()
    {
        LocalPlayerDatabase.OnWitnessListChanged += UpdateContent;

        m_ChangeWitnessBtn.onClick.AddListener(OnChangeClicked);

        m_WitnessItemPrefab.gameObject.SetActive(false);
        
        // A server setting of 0 keeps the inspector value; any other value replaces it.
        m_RefreshInterval = LocalPlayerDatabase.Settings.queryWitnessInterval == 0 ? m_RefreshInterval : LocalPlayerDatabase.Settings.queryWitnessInterval;
        
        InvokeRepeating("CheckList", 5f, 5f);
    }

    private void OnDestroy()
    {
        CancelInvoke();
        LocalPlayerDatabase.OnWitnessListChanged -= UpdateContent;
    }

    /// <summary>
    /// 打开本界面时
    /// </summary>
    /// <param name="param"></param>
    public override void OnEnterUI(int param = 0)
    {
        m_NoWitnessTip.gameObject.SetActive(false);
        TryRefreshWitnessList();
    }

    /// <summary>
    /// 尝试刷新围观列表
    /// </summary>
    private void TryRefreshWitnessList()
    {
        //每隔1分钟刷新一次
        if (UtcTimeStamp.Now - m_LastRefreshTime > m_RefreshInterval)
        {
            LocalPlayerDatabase.RefreshWitnessList(() =>
            {
                m_LastRefreshTime = UtcTimeStamp.Now;
            });
        }
        else
        {
            UpdateContent();
        }
    }

    private void OnChangeClicked()
    {
        if (LocalPlayerDatabase.WitnessList == null)
            return;

        // The empty check below reads the list as it stands right after this call.
        TryRefreshWitnessList();

        if (LocalPlayerDatabase.WitnessList.witnessList == null || LocalPlayerDatabase.WitnessList.witnessList.Length == 0)
        {
            UILobby.Current.ShowTips(m_NoWitnessTip.text);
        }
    }
    
    /// <summary>
    /// 判断围观项是否可以显示
    /// </summary>
    private bool CanShow(WitnessItemInfo info)
    {
        // Excludes null entries, the local player's own game and games whose end time has already
        // passed.
        return info != null && info.roleID != LocalPlayerDatabase.LoginInfo.roleID && info.gameOverTime > UtcTimeStamp.Now;
    }

    /// <summary>
    /// 检查列表，是否有超时的围观项
    /// </summary>
    private void CheckList()
    {
        for (int i = 0; i < m_Container.childCount; ++i)
        {
            var child = m_Container.GetChild(i).gameObject;
            // An inactive card means it hid itself when time ran out. One refresh attempt per pass
            // is enough, hence the break.
            if (child == null || !child.activeSelf)
            {
                TryRefreshWitnessList();
                break;
            }
        }
    }

    /// <summary>
    /// 更新内容
    /// </summary>
    private void UpdateContent()
    {
        WitnessItemInfo[] witnesses = LocalPlayerDatabase.WitnessList.witnessList;
        int allCount = witnesses == null ? 0 : witnesses.Length;
        
        //取随机3个可显示的
        List<WitnessItemInfo> realList = new List<WitnessItemInfo>();
        // With three or fewer entries, every showable one is kept in order; otherwise entries are
        // drawn at random without replacement.
        if (allCount <= 3)
        {
            for (int i = 0; i < allCount; ++i)
            {
                if (CanShow(witnesses[i]))
                    realList.Add(witnesses[i]);
            }
        }
        else
        {
            List<WitnessItemInfo> remainList = new List<WitnessItemInfo>();
            remainList.AddRange(witnesses);
            // Stops at three picks or when the pool is empty. For example, with 5 entries of which
            // 3 have expired, all 5 may be drawn to find the 2 valid ones.
            while (realList.Count < 3)
            {
                if (remainList.Count <= 0)
                    break;

                int randIndex = UnityEngine.Random.Range(0, remainList.Count);
                WitnessItemInfo current = remainList[randIndex];
                if (current != null && CanShow(current))
                    realList.Add(current);
                remainList.RemoveAt(randIndex);
            }
        }
        //没可显示的显示提示
        m_NoWitnessTip.gameObject.SetActive(realList.Count == 0);

        for (int i = 0; i < realList.Count; ++i)
        {
            WitnessItem itemUI = null;
            // Existing children are reused by index, and only the shortfall is cloned from the
            // template.
            if(i < m_Container.childCount)
            {
                itemUI = m_Container.GetChild(i).gameObject.GetComponent<WitnessItem>();
            }
            else
            {
                itemUI = GameObject.Instantiate(m_WitnessItemPrefab);
                itemUI.transform.SetParent(m_Container, false);
            }
            itemUI.gameObject.SetActive(true);
            itemUI.SetInfo(realList[i]);
        }

        //把多余项目移除
        while (m_Container.childCount > realList.Count)
        {
            // DestroyImmediate is needed because Destroy would leave childCount unchanged until
            // the end of the frame, so this loop would never end.
            GameObject.DestroyImmediate(m_Container.GetChild(m_Container.childCount - 1).gameObject);
        }
    }
}
