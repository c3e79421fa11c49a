/*
 * Fills one player's card on the match summary with stats, avatar, nickname, follow and flower
 * buttons, cup icons and a live snake preview. The preview is created from a prefab on the first
 * enable. SetInfo writes the skin and attachment ids into it and calls it without a null check, so
 * the object must have been enabled before SetInfo runs. After that, Update keeps re-applying the
 * skin with a growing time value so the preview animates.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;
using Delegates;
using DG.Tweening;

public class InGameBestItem : MonoBehaviour
{
    public Text m_LengthHisText;
    public Text m_LengthFinalText;
    public Text m_KillTotalText;
    public Transform m_CupLayout;

    public Text m_NickNameText;
	public UIStateImage m_HeadFrame;
    public RemoteTexture m_HeadIcon;
    public UIStateImage m_Sex;
    public UIPopup m_PlayerDetailUI;

    public BlueDiamondIcon m_BlueVipIcon;

    public Image m_TodayBestImage;

    public FollowStateItem m_FollowStatus;
    public InGameFlowerButton m_FlowerStatus;

    public DynamicPrefab m_SlitherPreviewPrefab;
    public Transform m_SlitherPreviewTransform;

    private SlitherPreview m_SlitherPreview;
    private float m_PreviewAnimatingTime;
    private RenderTexture m_RenderTexture;

    private uint m_RoleID;
    private int m_SkinID;
    private int m_HangWidgetID;
    private int m_DecorationID;
    private int m_TailPipeID;
    private int m_WingsID;

    /// <summary>
    /// Compares the role id stored by the last SetInfo with the local player id from InGameSceneMP;
    /// before any SetInfo the stored id is 0.
    /// </summary>
    public bool IsMySelf { get { return m_RoleID == InGameSceneMP.Inst.PlayerID; } }

    private bool m_Showed;
    void Awake()
    {

    }

    void Start()
    {

    }

    void OnEnable()
    {
        InitializeSlitherPreview();
    }

    private void InitializeSlitherPreview()
    {
        // The instance is created only once, so re-enabling the card reuses it instead of stacking
        // new previews.
        if (m_SlitherPreview == null)
        {
            GameObject slitherPreview = Instantiate<GameObject>(m_SlitherPreviewPrefab.gameObject);
            slitherPreview.SetActive(true);
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // anchor rather than its world placement.
            slitherPreview.transform.SetParent(m_SlitherPreviewTransform, false);

            m_SlitherPreview = slitherPreview.GetComponent<SlitherPreview>();
        }
    }

    void OnDisable()
    {

    }

    void Update()
    {
        // Skin id 0 is the field's default, so the preview stays idle until SetInfo supplies a
        // skin; the time passed in grows by the unscaled-by-code frame delta, e.g. about 0.0167
        // per frame at 60 fps.
        if (gameObject.activeSelf && m_SlitherPreview != null && m_SkinID != 0)
        {
            m_SlitherPreview.SetSkinID(m_SkinID, m_PreviewAnimatingTime);
            m_PreviewAnimatingTime += Time.deltaTime;
        }
    }

    public void SetInfo(PlayerSummaryInfo info, NameInfo nameInfo)
    {
        // A null summary returns before any field is touched; nameInfo itself is not checked and
        // is dereferenced right away.
        if (info == null) return;
		bool npc = nameInfo.npc;

        m_RoleID = nameInfo.id;
        m_SkinID = nameInfo.skinID;
		m_HangWidgetID = nameInfo.hangWidgetID;
        m_DecorationID = nameInfo.decorationID;
        m_TailPipeID = nameInfo.tailPipeID;
        m_WingsID = nameInfo.wingsID;
        m_SlitherPreview.SetSkinID(m_SkinID, m_PreviewAnimatingTime);
        m_SlitherPreview.SlitherBody.SetHangWidget(m_HangWidgetID);
        m_SlitherPreview.SlitherBody.SetDecorationID(m_DecorationID);
        m_SlitherPreview.SlitherBody.SetTailPipeID(m_TailPipeID);
        m_SlitherPreview.SlitherBody.SetWingsID(m_WingsID);
        // Lengths are floats floored for display, so 123.9 shows as "123".
        if (m_LengthHisText != null)
            m_LengthHisText.text = Mathf.FloorToInt(info.maxLengthHis).ToString();
        if (m_LengthFinalText != null)
            m_LengthFinalText.text = (Mathf.FloorToInt(info.length)).ToString();
        if (m_KillTotalText != null)
            m_KillTotalText.text = info.totalKillCount.ToString();
        if (m_TodayBestImage != null)
        {
            m_TodayBestImage.gameObject.SetActive(false);
        }
        if (m_HeadFrame != null)
        {
            // Frame state 1 marks the local player and 0 anyone else; this check uses
            // InGameScene.Inst, not the InGameSceneMP instance that IsMySelf reads.
            m_HeadFrame.State = (nameInfo.id == InGameScene.Inst.PlayerID) ? 1 : 0;
        }
        if (m_Sex != null)
        {
            m_Sex.State = nameInfo.publicInfo.sex;
        }
        m_HeadIcon.SetTexture(nameInfo.publicInfo.icon);
        m_NickNameText.text = nameInfo.name;
        if (m_NickNameText.GetComponent<ShowVipInfo>() != null)
        {
            m_NickNameText.GetComponent<ShowVipInfo>().SetIconBox(nameInfo.publicInfo.curHeadBox);
        }

        m_FollowStatus.SetFollowInfo(nameInfo.id, nameInfo.publicInfo.name, npc);
        // The flower button is hidden only when a free flower is available and witness mode is on;
        // in every other case it is configured for this player.
        if (m_FlowerStatus.m_CanSendFlowerFree && GameRuntimeMP.WitnessMode)
        {
            m_FlowerStatus.gameObject.SetActive(false);
        }
        else
        {
            m_FlowerStatus.SetFlowerInfo(nameInfo.id, nameInfo.publicInfo.name, npc);
        }

        var btn = gameObject.GetComponentInChildren<PlayerSpaceButton>();
        if (btn != null)
            btn.SetPlayerID(m_RoleID, -1, nameInfo.publicInfo);

        if (m_CupLayout != null && info.cups != null)
        {
            // The loop runs over the layout's child slots, not the cups array. Slot i is shown
            // only when cups[i] > 0 and takes that value as its state. Slots past the array's end
            // are hidden, and array entries past the slot count are ignored. Example: 3 slots and
            // cups {2,0} give slot 0 shown with state 2, and slots 1 and 2 hidden.
            for (int i = 0; i < m_CupLayout.childCount; i++)
            {
                var cup = m_CupLayout.GetChild(i).GetComponent<UIStateImage>();
                if (i < info.cups.Length)
                {
                    cup.gameObject.SetActive(info.cups[i] > 0);
                    cup.State = info.cups[i];
                }
                else
                {
                    cup.gameObject.SetActive(false);
                }
            }
        }

        // A real player gets the blue diamond icon bound to the role id, while an NPC card hides
        // the icon.
        if (!npc)
        {
            if (m_BlueVipIcon != null)
            {
                m_BlueVipIcon.SetRoleID(m_RoleID);
            }
        }
		else if (m_BlueVipIcon != null)
		{
			m_BlueVipIcon.gameObject.SetActive (false);
		}
    }
}
