/*
 * Shows one residence entry in a scrolling roll list: its icon, its name with owned and total skin
 * counts, new and off-shelf badges, a red point state and an off-shelf countdown. Player and
 * new-skin events only set a dirty flag, and Update applies a single SetData for them. Update also
 * copies a static visibility flag onto the icon and the red point, and refreshes the countdown at
 * most once per interval.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class ResidenceItem : UIRollItem
{
    public Sprite m_DefaultSpr;
    public Sprite m_SelectdSpr;
    public Image m_Bg;
    public Image m_ItemBg;
    public Text m_NameText;
    public List<Color> m_ColorList;
    public Color m_SelectColor;
    public Color m_DefaultColor;
    public UIStateItem m_UIStateItem;

    public Image m_NewShow;
    public Image m_OutShow;
    public Text m_OutText;


    ResidenceInfo m_Info;

    bool m_Dirty;
    bool m_IsSelectd;

    float m_LastTime;
    float m_LastInterval = 1f;
    
    void Awake()
    {
        // Subscriptions last for the object's lifetime and are removed in OnDestroy, not on
        // disable.
        LocalPlayerDatabase.OnPlayerInfoChanged += MarkDirty;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged += MarkDirty;
        WardrobeResidence.OnUpdateShowStatus += OnUpdateRedPointStatus;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnPlayerInfoChanged -= MarkDirty;
        LocalPlayerDatabase.OnNewSkinAndDressInfoChanged -= MarkDirty;
        WardrobeResidence.OnUpdateShowStatus -= OnUpdateRedPointStatus;
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
        // Several events in one frame collapse into one refresh here.
        if (m_Dirty)
        {
            if (null != m_Info)
                SetData(m_Info);
            m_Dirty = false;
        }

        if (WardrobeResidence.m_WardrobeResidenceShow != m_ItemBg.gameObject.activeSelf)
        {
            m_ItemBg.gameObject.SetActive(WardrobeResidence.m_WardrobeResidenceShow);
            m_UIStateItem.gameObject.SetActive(WardrobeResidence.m_WardrobeResidenceShow);
        }

        if (null != m_Info)
        {
            // Only a time left above 0 and below 1296000 gets a live countdown, and m_LastTime
            // limits it to once per m_LastInterval, 1 second by default.
            if (m_Info.DownFrameTimeLeft > 0 && m_Info.DownFrameTimeLeft < 1296000f && Time.time - m_LastTime > m_LastInterval)
            {
                UpdateTimer();
                m_LastTime = Time.time;
            }
        }


    }

    public override void SetDataInfo(object info)
    {
        ResidenceInfo data = info as ResidenceInfo;
        // This is a reference comparison, so the same ResidenceInfo object passed again is not
        // redrawn.
        if (this.m_Info != info)
        {
            SetData(data);
        }
    }

    public override void Selectd(bool isSelect)
    {
        if (m_IsSelectd != isSelect)
        {
            m_IsSelectd = isSelect;
            m_Bg.sprite = isSelect ? m_SelectdSpr : m_DefaultSpr;
            m_NameText.color = isSelect ? m_SelectColor : m_DefaultColor;
        }

        // The tint depends on distance from the centre line. For y = -150, pos is 150, which is
        // under 200, so m_ColorList[0] is used; the list needs at least two entries.
        float pos = Mathf.Abs(GetComponent<RectTransform>().localPosition.y);
        if (pos < 100)
            m_ItemBg.color = Color.white;
        else if (pos < 200)
            m_ItemBg.color = m_ColorList[0];
        else
            m_ItemBg.color = m_ColorList[1];
    }

    void OnUpdateRedPointStatus()
    {
        if (null != m_Info)
        {
            m_UIStateItem.State = LocalPlayerDatabase.CheckNewSkinAndDressOfResidence(m_Info.Id);
        }
    }

    public void SetData(ResidenceInfo info)
    {
        int skinCount = LocalPlayerDatabase.CollectSkinsOwnedOfResidence(info.Id);
        int totalCount = LocalPlayerDatabase.CollectSkinsOfResidence(info.Id);
        m_ItemBg.sprite = SpriteSource.Inst.FindSprite(info.Icon);
        m_Info = info;
        //添加状态图片
        m_UIStateItem.State = LocalPlayerDatabase.CheckNewSkinAndDressOfResidence(m_Info.Id);

        // A time left of exactly 0 shows the badge; any other value hides it.
        m_NewShow.gameObject.SetActive(info.UpFrameTimeLeft == 0);
        m_OutShow.gameObject.SetActive(info.DownFrameTimeLeft == 0);
        if (m_Info.IsCanShow == StoreData.IsCanShowTrue)
        {
            // For example, 3 owned skins out of 10 shows as "Name 3/10".
            m_NameText.text = info.Name + " " + string.Format("{0}/{1}", skinCount, totalCount);
        }
        else
        {
            m_NameText.text = info.Name;
        }
    }

    public ResidenceInfo ResidenceInfo
    {
        get { return m_Info; }
    }

    void UpdateTimer()
    {
        // The cast to int drops the fraction, so 59.9 is shown as 59.
        if(m_Info.DownFrameTimeLeft >=0)
            m_OutText.text = UITimeText.GetFormatTimeShort2((int)m_Info.DownFrameTimeLeft);
    }



}
