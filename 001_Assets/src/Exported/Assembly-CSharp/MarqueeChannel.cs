/*
 * Runs one marquee lane under a mask. EnterChannel queues messages and shows the background, and
 * UpdateQueue, repeated every 0.5 s once Start sees MarqueeManager.Instance.IsShow, turns one
 * queued message at a time into a new MarQueeItem. The Running coroutine centres short text or
 * scrolls long text with DOTween, then calls PopContent through m_OverEvent after the computed
 * delay. m_displaying is set in PushContent and cleared in PopContent, so one item plays at a
 * time.
 */
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine;

public class MarqueeChannel : MonoBehaviour
{
    public enum ChannelType
    {
        Normal,
        Special,
    }

    public ChannelType m_ChannelType;


    //UI遮罩
    public GameObject m_UIMask;
    private float m_UIMaskWidth;

    //跑马灯内容
    public GameObject m_ContentPre;
    public GameObject m_Bg;
    private float m_ContentHeight;

    //内容离左边的起始边距
    public float m_LeftPadding = 5;
    //内容离右边的距离 距阴影左边的边距，避免内容遮挡阴影
    public float m_RightPadding = 5;
    //跑马灯会在最左端停留的时间
    public float m_StartDelay = 1f;
    //跑马灯会在最右端停留的时间
    public float m_EndDelay = 2f;
    //跑马灯移动速度
    public float m_Speed = 300f;

    public float m_PopDuration = 0.5f;

    public Ease m_Ease = Ease.Linear;

    /// <summary>
    /// While true, UpdateQueue leaves the queue alone.
    /// </summary>
    private bool m_displaying = false;

    /// <summary>
    /// Seconds Running waits after the pop-in before the item ends: start and end delays, plus any
    /// scroll time.
    /// </summary>
    private float m_Delay = 0;

    //当前跑马灯内容滚动条的动画
    private RectTransform m_CurrentContent;

    private Action<GameObject> m_OverEvent;

    private Queue<GameMessages.MarqueeInfo> m_MarqueeQueue = new Queue<GameMessages.MarqueeInfo>();

    private void Awake()
    {
        m_UIMaskWidth = m_UIMask.GetComponent<RectTransform>().rect.width;
        // PopContent is the only handler added, so Running's last step always pops the finished
        // item.
        m_OverEvent += PopContent;
        m_ContentHeight = m_ContentPre.GetComponent<RectTransform>().rect.height;
    }

    void Start ()
    {
        BackgroundActive(false);        
        if (MarqueeManager.Instance.IsShow) //在主大厅和见证者大厅才显示跑马灯
        {
            StartUpdateQueue();
        }      
	}

    public void StartUpdateQueue()
    {
        InvokeRepeating("UpdateQueue", 0, 0.5f);
    }

    public void StopUpdateQuque()
    {
        CancelInvoke("UpdateQueue");
    }

    private void UpdateQueue()
    {
        if (!m_displaying && m_MarqueeQueue.Count > 0)
        {
            var dm = m_MarqueeQueue.Dequeue();

            var msgGo = CreateContent(dm);
            PushContent(msgGo);
        }

        if (this.gameObject.activeSelf)
        {
            // One remaining child under the mask counts as no item on screen; CreateContent
            // subtracts the same single child when counting items.
            if (m_UIMask.transform.childCount == 1)
            {
                BackgroundActive(false);
            }
        }     
    }

    /// <summary>
    /// 进入频道
    /// </summary>
    public void EnterChannel(GameMessages.MarqueeInfo marInfo)
    {
        BackgroundActive(true);
        m_MarqueeQueue.Enqueue(marInfo);
    }    

    public void ActiveChannel(bool active)
    {
        this.gameObject.SetActive(active);
    }

    private void BackgroundActive(bool active)
    {
        if (m_Bg.activeSelf != active)
        {
            m_Bg.SetActive(active);
        }
    }

    private GameObject CreateContent(GameMessages.MarqueeInfo msg)
    {     
        var childCount = m_UIMask.transform.childCount - 1;
        //如果当前有某个跑马灯在屏幕内显示,则新建一个要显示的跑马灯在原有跑马灯的下方
        var startHeight = -m_ContentHeight;
        var msgGo = GameObject.Instantiate(m_ContentPre);
        var item = msgGo.GetComponent<MarQueeItem>();
        item.Initialize(msg);
        msgGo.transform.SetParent(m_UIMask.transform, false);
        // The count is taken before the new item is parented. With another item still under the
        // mask, the new one starts one content height below and SetStartupPosition tweens it up to
        // y 0; otherwise it starts at the origin.
        msgGo.GetComponent<RectTransform>().anchoredPosition = childCount > 0 ? new Vector2(0, startHeight) : Vector2.zero;
        return msgGo;
    }

    private void PushContent(GameObject msgGo)
    {
        m_CurrentContent = msgGo.GetComponent<RectTransform>();
        m_displaying = true;
        msgGo.SetActive(true);
        StartCoroutine(Running(msgGo));
    }

    private void PopContent(GameObject msgGo)
    {
        m_displaying = false;

        //有新的广播 就向上移动
        if (m_MarqueeQueue.Count > 0)
        {
            var rt = msgGo.GetComponent<RectTransform>();
            // The old item slides up one content height over m_PopDuration while the next one
            // rises into its place, and is destroyed when the tween completes.
            rt.DOAnchorPos(new Vector2(rt.anchoredPosition.x, m_ContentHeight), m_PopDuration).OnComplete(() =>
            {
                Destroy(msgGo);
            });
        }
        //没了 则隐藏
        else
        {
            BackgroundActive(false);
            Destroy(msgGo);
        }
    }

    private IEnumerator Running(GameObject msgGo)
    {
        //等1帧,等表格布局模块计算表格尺寸
        yield return null;

        //判断是否需要移动        
        bool isMove = SetStartupPosition();

        // With the defaults, a short item gets (1 + 2) * 2 = 6 s after the pop-in; a long one gets
        // 1 + 2 plus the scroll time Moving adds.
        m_Delay = m_StartDelay + m_EndDelay;

        yield return Yielders.GetWaitForSeconds(m_PopDuration);

        if (isMove)
        {
            Moving();
        }
        else
        {
            m_Delay *= 2;
        }

        yield return Yielders.GetWaitForSeconds(m_Delay);

        if (null != m_OverEvent)
        {
            m_OverEvent(msgGo);
        }
    }

    //开始位置设置
    private bool SetStartupPosition()
    {
        var contentWidth = m_CurrentContent.sizeDelta.x;
        // Text no wider than the mask is centred and never scrolls.
        if (contentWidth <= m_UIMaskWidth)      
        {
            //位置居中
            m_CurrentContent.DOAnchorPos(Vector2.zero, m_PopDuration);
            return false;
        }
        else
        {
            //前半内容可见,非居中
            var anchor = contentWidth / 2 - m_UIMaskWidth / 2 + m_LeftPadding;
            // Example: content 1000 wide, mask 600 and padding 5 give anchor 500 - 300 + 5 = 205;
            // x is set at once and only y is tweened to 0.
            m_CurrentContent.anchoredPosition = new Vector2(anchor, m_CurrentContent.anchoredPosition.y);
            m_CurrentContent.DOAnchorPos(new Vector2(anchor, 0), m_PopDuration);
            return true;
        }
    }

    private void Moving()
    {
        var contentWidth = m_CurrentContent.sizeDelta.x;
        // Continuing the example: needMove = 205 + 500 - 300 = 405, target x = 205 - (405 + 5) =
        // -205, and at speed 300 the scroll takes 1.35 s, so m_Delay becomes 4.35 s.
        var needMove = m_CurrentContent.anchoredPosition.x + contentWidth / 2 - m_UIMaskWidth / 2;
        var pos = m_CurrentContent.anchoredPosition - new Vector2(needMove + m_RightPadding, 0);
        //计算滚动的事件
        var movingDuration = needMove / m_Speed;

        m_Delay += movingDuration;
        // SetDelay holds the text for m_StartDelay before it scrolls, and the end delay left in
        // m_Delay keeps it at the far end before PopContent.
        m_CurrentContent.DOAnchorPos(pos, movingDuration).SetEase(m_Ease).SetDelay(m_StartDelay);

    }
}
