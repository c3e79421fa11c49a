/*
 * Runs the sugar bean store page. It builds store entries from the goods table and shows the sugar
 * bean and diamond balances. A recharge event records the amount and shows a reward popup, whose
 * callback flies an effect to the balance and then requests an asset refresh. The following
 * player-info change animates the balance up and shows a "+amount" tip that hides once the count
 * animation ends. Diamond buttons open the diamond store only when recharge is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class SugarBeanStoreUI : MonoBehaviour
{
    public Transform m_Container;
    public float m_MoveDuration = 1f;
    public UINumberGrow m_SugarBeanText;
    public Text m_SugarBeanTipsText;
    public CommonRewardPopupUI m_RewardPopup;
    public GameObject[] m_Effects;
    public GameObject m_SugarBeanEffect;
    public Transform m_SugarBeanEffectTarget;
    public Transform m_CenterTransform;
    public AudioItem m_Audio;

    public Text m_DiamondText;
    public UIPage m_DiamondStoreUI;

    /// <summary>
    /// Entries are keyed by goods ID, and Add throws if the table lists the same sugar bean ID
    /// twice.
    /// </summary>
    private Dictionary<int, SugarBeanItem> m_SugarBeanItemDic = new Dictionary<int, SugarBeanItem>();
    /// <summary>
    /// Amount of the last recharge, shown in the tip when player info later changes.
    /// </summary>
    private int m_SugarBeanCount;

    void Start()
    {
        InitUI();

        // Subscribed after the first balances are drawn. OnDestroy removes both handlers so the
        // static events stop calling this page once it is destroyed.
        LocalPlayerDatabase.OnSugarBeanRecharged += OnSugarBeanRecharged;
        LocalPlayerDatabase.OnPlayerInfoChanged += OnPlayerInfoChanged;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnSugarBeanRecharged -= OnSugarBeanRecharged;
        LocalPlayerDatabase.OnPlayerInfoChanged -= OnPlayerInfoChanged;
    }

    void OnEnable()
    {
        // Hides any leftover tip each time the page is shown again.
        if (Application.isPlaying)
        {
            OnHideSugarBeanTips();
        }
    }

    void InitUI()
    {
        IdBasedList<GoodsInfo> list = (IdBasedList<GoodsInfo>)LocalResources.GoodsTable;
        // index counts only sugar bean goods, so it gives the entry's position and picks its
        // effect prefab; e.g. the third sugar bean row gets index 2 and m_Effects[2].
        int index = 0;
        for (int i = 0; i < list.Count; i++)
        {
            GoodsInfo info = list[i];
            if ((GoodsStoreType)info.StoreType != GoodsStoreType.GS_SugarBean)
            {
                continue;
            }

            // The container must already hold a child whose name is the goods ID.
            SugarBeanItem item = m_Container.transform.Find(info.Id.ToString()).GetComponent<SugarBeanItem>();
            item.SetInfo(info, index);
            item.gameObject.SetActive(true);
            item.transform.SetParent(m_Container, false);
            m_SugarBeanItemDic.Add(info.Id, item);

            // Effects are optional: a short array or a null slot leaves the entry without one.
            if (m_Effects.Length > index && m_Effects[index] != null)
            {
                GameObject effect = Instantiate(m_Effects[index]);
                effect.transform.SetParent(item.transform, false);
            }

            index++;
        }

        ShowSugarBeanText(LocalPlayerDatabase.PlayerInfo.sugarBean);
        ShowDiamondText(LocalPlayerDatabase.PlayerInfo.diamonds);

        // Every button under the diamond text's parent, inactive ones included, opens the diamond
        // store.
        Button[] vButtons = m_DiamondText.transform.parent.gameObject.GetComponentsInChildren<Button>(true);
        if (vButtons != null)
        {
            for (int i = 0; i < vButtons.Length; i++)
            {
                vButtons[i].onClick.AddListener(OnDiamondClick);
            }
        }
    }

    void OnSugarBeanRecharged(int count)
    {
        // Ignored for zero or negative amounts and while an in-game scene instance exists.
        if (count <= 0 || InGameSceneMP.Inst != null)
        {
            return;
        }

        m_SugarBeanCount = count;

        CommonRewardPopupUI ui = CommonRewardPopupUI.Show(m_RewardPopup, ShowSugarBeanFlyEffect);
        ui.AddDropItem((int)DropItemType.SugarBean, count, 0, 0, null, null);
    }

    void OnRefreshAssets()
    {
        LocalPlayerDatabase.RefreshAssetsInfo(null, null);
    }

    void ShowSugarBeanFlyEffect()
    {
        GameObject effect = Instantiate(m_SugarBeanEffect);
        DestroyOnTime tempObj = effect.AddComponent<DestroyOnTime>();
        // With a 1 s move, the effect flies from 0 to 1 s, shrinks from 1 to 1.5 s and is
        // destroyed at 2 s.
        tempObj.m_Time = m_MoveDuration * 2f;
        effect.SetActive(true);
        effect.transform.position = m_CenterTransform.position;
        effect.transform.DOMove(m_SugarBeanEffectTarget.position, m_MoveDuration);
        effect.transform.DOScale(Vector3.zero, 0.5f).SetDelay(m_MoveDuration);
        SoundManager.PlayOnce(m_Audio);

        // The asset refresh is requested when the effect reaches its target.
        Invoke("OnRefreshAssets", m_MoveDuration);
    }

    void OnPlayerInfoChanged()
    {
        GameMessages.HttpResponsePlayerInfo playerInfo = LocalPlayerDatabase.PlayerInfo;
        if (playerInfo != null)
        {
            // A visible page animates from the current to the new value and shows the tip; a
            // hidden page just sets the number.
            if (gameObject.activeInHierarchy)
            {
                m_SugarBeanTipsText.text = "+" + StringUtility.FormatAmount(m_SugarBeanCount);
                m_SugarBeanText.GrowTo((long)playerInfo.sugarBean);
                m_SugarBeanTipsText.gameObject.SetActive(true);
                // The tip hides 0.1 s after the grow animation's set duration.
                Invoke("OnHideSugarBeanTips", m_SugarBeanText.m_GrowDuration + 0.1f);
            }
            else
            {
                ShowSugarBeanText(playerInfo.sugarBean);
            }

            ShowDiamondText(playerInfo.diamonds);
        }
        else
        {
            // With no player info, both balances show zero.
            ShowSugarBeanText(0);
            ShowDiamondText(0);
        }
    }

    void OnHideSugarBeanTips()
    {
        m_SugarBeanTipsText.gameObject.SetActive(false);
    }

    void ShowSugarBeanText(double count)
    {
        m_SugarBeanText.SetNumber((long)count);
    }

    void ShowDiamondText(int count)
    {
        m_DiamondText.text = StringUtility.FormatAmount(count);
    }

    void OnDiamondClick()
    {
        if (!LocalPlayerDatabase.Settings.enableRecharge)
        {
            UILobby.Current.ShowTips(Localization.RechargeNotOpenTips);
            return;
        }

        if (m_DiamondStoreUI != null)
        {
            UILobby.Current.GoToPage(m_DiamondStoreUI);
        }
    }
}
