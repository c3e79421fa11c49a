/*
 * Collects marquee IDs, fetches unseen marquees over HTTP and feeds them to a normal or a special
 * MarqueeChannel. SyncMarqueeIds stores incoming IDs. The once-a-second CheckMarqueeQueue moves
 * IDs not yet in LocalPlayerDatabase.MarqueeRecords to the request list, schedules
 * RequestMarquees, and walks LocalPlayerDatabase.ReadyMarquees to replay repeating entries and
 * drop finished ones. OnHttpRequestMarquees fills ReadyMarquees and MarqueeRecords, so a returned
 * ID is not asked for again. All of this runs only while IsShow holds.
 */
using System.Collections.Generic;
using UnityEngine;
using GameMessages;
using UnityEngine.SceneManagement;

public class MarqueeManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; MarqueeChannel.Start reads IsShow through it.
    /// </summary>
    public static MarqueeManager Instance;

    public MarqueeChannel m_NormalChannel;
    //特殊频道只显示一条跑马灯
    public MarqueeChannel m_SpecialChannel;

    //maqueeid列表，达成条件之后就会请求一次，请求之后就会清除掉列表
    private List<int> m_CMIds = new List<int>();
    /// <summary>
    /// IDs for the next RequestMarquees call; the list is cleared once the request is sent.
    /// </summary>
    private List<int> m_RMIds = new List<int>();

    //队列锁
    private bool m_QueueLock = false;
    //特殊频道是否激活
    private int m_SpecialID = 0;


    public bool IsShow
    {
        get
        {
            return GameRuntimeMP.WitnessMode || SceneManager.GetActiveScene().name.Equals("Lobby");
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Debugger.Log("GameRuntimeMP.WitnessMode : " + GameRuntimeMP.WitnessMode);
        if (!IsShow)
        {
            gameObject.SetActive(false);
            return;
        }

        // Starts the 1 s tick, so the timers on ready marquees count in these ticks.
        InvokeRepeating("CheckMarqueeQueue", 0, 1);
    }

    public void CloseMarqueeManager()
    {
        CancelInvoke("CheckMarqueeQueue");
        gameObject.SetActive(false);
    }

    //检查公告队列是否有公告
    private void CheckMarqueeQueue()
    {
        if (!m_QueueLock && IsShow)
        {
            //合并MaqueIds操作
            if (m_CMIds.Count > 0)
            {
                // Cancels a request scheduled on an earlier tick before new IDs are added; the
                // Invoke below schedules a fresh one.
                CancelInvoke("RequestMarquees");
                for (int i = 0; i < m_CMIds.Count; i++)
                {
                    var id = m_CMIds[i];
                    if (!LocalPlayerDatabase.MarqueeRecords.Contains(id))
                    {
                        m_RMIds.Add(id);
                    }
                }
                m_CMIds.Clear();
            }
            //1号频道,普通跑马灯
            Invoke("RequestMarquees", 0.1f);

            //处理

            for (int i = 0; i < LocalPlayerDatabase.ReadyMarquees.Count; i++)
            {
                // Example: an entry with loops 3 waits out its timer, sends a clone and drops to
                // 2, does so once more down to 1, and is then sent itself and removed, so it shows
                // three times.
                var m = LocalPlayerDatabase.ReadyMarquees[i];
                //剩余次数
                if (m.loops > 1)
                {
                    //剩余显示时间
                    if (m.timer > 0)
                    {
                        m.timer--;
                    }
                    else
                    {
                        var mcp = m.Clone();
                        JoinChannel(mcp);
                        //刷新剩余次数及计时
                        m.loops--;
                        m.SetTimer();
                    }
                }
                else
                {
                    //播放
                    JoinChannel(m);
                    //从队列中删除
                    LocalPlayerDatabase.ReadyMarquees.RemoveAt(i);
                    // Steps back so the entry that RemoveAt shifted into index i is not skipped.
                    i--;
                }
            }
        }
    }


    public void JoinChannel(MarqueeInfo marInfo)
    {
        // Channel 0 is normal; any other value goes to the special channel and records its ID.
        if (marInfo.channel == 0)
        {
            m_NormalChannel.EnterChannel(marInfo);
        }
        else
        {
            m_SpecialID = marInfo.marqueeID;
            m_SpecialChannel.EnterChannel(marInfo);
        }
    }

    private void ActiveSpecialChannel(bool isActive)
    {
        m_SpecialChannel.ActiveChannel(isActive);
    }

    /// <summary>
    /// 从队列中清除出指定ID的公告
    /// </summary>
    /// <param name="marqueeId"></param>
    private void QuitMarqueeList(int marqueeId)
    {
        for (int i = 0; i < LocalPlayerDatabase.ReadyMarquees.Count; i++)
        {
            var share = LocalPlayerDatabase.ReadyMarquees[i];
            if (share.marqueeID == marqueeId)
            {
                // With loops 0, the next CheckMarqueeQueue tick sends the entry one last time and
                // removes it; only the first matching entry is changed.
                share.loops = 0;
                break;
            }
        }
    }

    public void SyncSpecialChannel(int specialId)
    {
        // A changed ID ends the repeats of the current special marquee, and a new ID of 0 also
        // hides the special channel.
        if (m_SpecialID != specialId)
        {
            if (specialId == 0)
            {
                QuitMarqueeList(m_SpecialID);

                ActiveSpecialChannel(false);
            }
            else
            {
                QuitMarqueeList(m_SpecialID);
            }
            m_SpecialID = specialId;
        }
        else
        {
            if (m_SpecialID != 0)
            {
                //不显示已显示的特殊频道            
            }
        }
    }

    //同步MaqueeIds

    public void SyncMarqueeIds(int[] ids)
    {
        // Null or empty arrays leave the pending IDs as they are; otherwise they replace them.
        if (null != ids && ids.Length > 0)
        {
            m_CMIds.Clear();
            m_CMIds.AddRange(ids);
        }
    }

    #region 相关http请求
    public void RequestMarqueeIds()
    {
    }

    private void OnHttpRequestMarqueeIds(HttpResponseBeInvitedStatus msg)
    {
        SyncMarqueeIds(msg.marqueeIDs);
        SyncSpecialChannel(msg.specialID);
    }

    private void RequestMarquees()
    {
        if (m_RMIds.Count > 0)
        {
            var updateReq = new HttpRequestMarquee();
            updateReq.marqueeIDs = m_RMIds.ToArray();
            GameHttpManager.Inst.SendNoWait<HttpResponseMarquee>(updateReq, OnHttpRequestMarquees);
            m_RMIds.Clear();
        }
    }

    private void OnHttpRequestMarquees(HttpResponseMarquee msg)
    {
        var len = msg.marquees.Length;
        if (len > 0)
        {
            Debugger.Log(string.Format("<color=#00E9FFFF>您有新的消息{0}</color>", len));
            // CheckMarqueeQueue skips its work while this is set.
            m_QueueLock = true;
            for (int i = 0; i < len; i++)
            {
                var item = msg.marquees[i];
                if (item.channel == 1)
                {
                    // Special-channel marquees get a huge loop count, so they repeat until
                    // QuitMarqueeList sets it to 0.
                    item.loops = 999999;
                }
                LocalPlayerDatabase.ReadyMarquees.Add(item);
                // Recorded IDs are filtered out in CheckMarqueeQueue.
                LocalPlayerDatabase.MarqueeRecords.Add(item.marqueeID);
            }
            m_QueueLock = false;
        }
    }


    #endregion
}
