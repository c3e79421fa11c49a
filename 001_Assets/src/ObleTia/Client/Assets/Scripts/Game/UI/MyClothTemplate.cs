/*
 * Draws one owned cloth entry in the wardrobe list and handles its dress, undress, preview and
 * select buttons. While enabled, it subscribes to MyClothUI.m_RefreshPageCallBack to redraw
 * whenever that panel refreshes, and it polls the expiry countdown once a second; OnDisable undoes
 * both. Selection comes from MyClothUI.m_NowSelectingCloth, while ownership, the worn cloth and
 * expiry come from LocalPlayerDatabase.PlayerInfo. Dress and undress send an HTTP request, refresh
 * the player's assets on success, and then tell MyClothUI to redraw; dressing also selects the
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;
using LightUI;
using UnityEngine.SceneManagement;

public class MyClothTemplate : UIMaskItem
{
    //=============================================================

    public int m_ClothID;
    public ClothHeadUI m_ClothHead;
    public Text m_ClothName;
    public Text m_Charm;
    public GameObject[] m_Star;
    public GameObject m_Using;
    public GameObject m_RedPoint;
    public GameObject m_Select;
    public GameObject m_DressButton;
    public GameObject m_UndressButton;
    public Text m_Time;

    public Delegates.IntCallback m_OnClickedCallBack;

    public AudioItem m_UsingSound;
    public AudioItem m_CancelSound;

    //=============================================================

    void OnEnable()
    {
        MyClothUI.Instance.m_RefreshPageCallBack += OnRefreshPage;
        // The first tick comes after 0.1 seconds and then every second; CancelInvoke in OnDisable
        // stops it.
        InvokeRepeating("RefreshTimeUI", 0.1f, 1f);
    }

    void OnDisable()
    {
        MyClothUI.Instance.m_RefreshPageCallBack -= OnRefreshPage;
        CancelInvoke();
    }

    public void OnRefreshPage()
    {
        if (m_ClothID <= 0)
        {
            return;
        }
        RefreshUI();
    }

    private void RefreshUI()
    {
        SkinInfo skinInfo = LocalResources.SkinTable.Find(m_ClothID);
        GameMessages.ClothInfo clothInfo = null;
        for (int i = 0; i < LocalPlayerDatabase.PlayerInfo.clothOwned.Length; i++)
        {
            if (LocalPlayerDatabase.PlayerInfo.clothOwned[i].clothID == m_ClothID)
            {
                clothInfo = LocalPlayerDatabase.PlayerInfo.clothOwned[i];
            }
        }

        // Entries with no skin row, zero stars or no ownership record are left as they were.
        if (skinInfo == null || skinInfo.Star <= 0 || clothInfo == null)
        {
            return;
        }

        // An entry counts as new when its ID is listed in GarderobeNewObtain.newCloth.
        bool bNew = (LocalPlayerDatabase.GarderobeNewObtain != null) && ArrayUtility.Find(LocalPlayerDatabase.GarderobeNewObtain.newCloth, p => p == m_ClothID) == m_ClothID;
        bool isSelected = MyClothUI.Instance.m_NowSelectingCloth == m_ClothID;
        m_Select.SetActive(isSelected);
        m_RedPoint.SetActive(!isSelected && bNew);
        // Selecting a new entry clears its new mark and refreshes the wardrobe dots, so the red
        // point stays off on later redraws.
        if (isSelected && bNew)
        {
            ClothManager.ClearNewCloth(m_ClothID);
            GarderobeUI.Instance.RefreshRedPoint();
        }

        // The head stays hidden until its asset loads; it is then built from the loaded
        // SlitherCloth and animates only when this entry is selected.
        m_ClothHead.gameObject.SetActive(false);
        ClothLoader.Inst.Acquire(skinInfo.ClothHeadPath, (GameObject go) =>
        {
            m_ClothHead.Initialize(go.GetComponent<SlitherCloth>());
            m_ClothHead.SetAnimation(isSelected);
            m_ClothHead.gameObject.SetActive(true);
        });

        m_ClothName.text = skinInfo.Name;
        m_Charm.text = skinInfo.Charm.ToString();

        for (int i = 0; i < m_Star.Length; i++)
        {
            m_Star[i].SetActive(i < skinInfo.Star);
        }

        // The worn cloth shows the using badge and the undress button; any other entry shows only
        // the dress button.
        bool bUsing = (LocalPlayerDatabase.PlayerInfo.currentCloth == m_ClothID);
        m_Using.SetActive(bUsing);
        m_DressButton.SetActive(!bUsing);
        m_UndressButton.SetActive(bUsing);
    }

    void RefreshTimeUI()
    {
        GameMessages.ClothInfo clothInfo = ArrayUtility.Find(LocalPlayerDatabase.PlayerInfo.clothOwned, p => p.clothID == m_ClothID);
        // A negative time left means no expiry and blank text, 0 means expired, and a positive
        // value is shown as a formatted countdown.
        if (clothInfo == null || clothInfo.expiredTimeLeft < 0)
        {
            m_Time.text = string.Empty;
            return;
        }

        if (clothInfo.expiredTimeLeft == 0)
        {
            m_Time.text = Localization.Overdue;
        }
        else
        {
            m_Time.text = UITimeText.GetFormatTime(clothInfo.expiredTimeLeft);
        }
    }

    //==============================================

    public void OnDressClicked()
    {
        // No request is sent when this cloth is already worn.
        if (LocalPlayerDatabase.PlayerInfo.currentCloth != m_ClothID)
        {
            GameMessages.HttpRequestDressCloth request =
                new GameMessages.HttpRequestDressCloth();
            request.clothID = m_ClothID;
            GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(request,
                null,
                () =>
                {
                    // The sound, redraw and selection run only after the asset refresh completes,
                    // so they see the refreshed player info.
                    LocalPlayerDatabase.RefreshAssetsInfo(() =>
                    {
                        SoundManager.PlayOnce(m_UsingSound);
                        MyClothUI.Instance.OnDressClicked(m_ClothID);
                        OnClicked();
                    });
                },
                null, true);
        }
    }

    public void OnUndressClicked()
    {
        if (LocalPlayerDatabase.PlayerInfo.currentCloth == m_ClothID)
        {
            GameMessages.HttpRequestUndressCloth request =
                new GameMessages.HttpRequestUndressCloth();
            request.clothID = m_ClothID;
            GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(request,
                null,
                () =>
                {
                    LocalPlayerDatabase.RefreshAssetsInfo(() =>
                    {
                        SoundManager.PlayOnce(m_CancelSound);
                        MyClothUI.Instance.OnUndressClicked(m_ClothID);
                    });
                },
                null, true);
        }
    }

    public void OnPreviewClicked()
    {
        ClothPreviewUI.Show(GarderobeUI.Instance.m_ClothPreviewUI, m_ClothID);
    }

    /// <summary>
    /// Clicking the cloth that is already selected is ignored, which avoids a redundant redraw.
    /// </summary>
    public void OnClicked()
    {
        if(MyClothUI.Instance.m_NowSelectingCloth != m_ClothID)
        {
            MyClothUI.Instance.OnTemplateClicked(m_ClothID);
        }
    }
}
