/*
 * Extends the common reward popup with per-item effects and sounds and an optional extra button.
 * Show opens the prefab's page through UILobby, then sets up and returns the component on the page
 * that is now current, not the prefab. OnSetMoreBtnFuntion can then arm the extra button, whose
 * click closes the page before it runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIPage))]
public class MultiCommonRewardPopupUI : CommonRewardPopupUI
{

    public AudioItem m_ItemAudioClip;
    public AudioItem m_SurperRewardAudioClip;
    public Button m_MoreBtn;
    private Delegates.VoidCallback m_MoreBtnCallback;

    public void OnSetMoreBtnFuntion(Delegates.VoidCallback funtion, string btnText)
    {
        m_MoreBtnCallback = funtion;
        m_MoreBtn.GetComponentInChildren<Text>().text = btnText;
        m_MoreBtn.gameObject.SetActive(true);
    }

    public void OnClickMoreBtn()
    {
        if (m_MoreBtnCallback != null)
        {
            // The page is closed before the callback runs; with no callback set, the click does
            // nothing.
            GetComponent<UIPage>().GoBack();
            m_MoreBtnCallback();
        }
    }

    protected override void DoShowEffect(DropItemType type, CommonRewardItem rewardItem)
    {
        // Skin-type drops get the skin effect, and Percent drops get the super reward effect and
        // sound; every other type gets only the general effect and the item sound.
        rewardItem.m_SkinEffect.SetActive(type == DropItemType.SkinPiece ||
                type == DropItemType.Skin  ||
                type == DropItemType.HangWidget ||
                type == DropItemType.Decoration);

        rewardItem.m_SurperRewardEffect.SetActive(type == DropItemType.Percent);


        rewardItem.m_Effect.SetActive(true);
        if (type == DropItemType.Percent)
        {
            SoundManager.PlayOnce(m_SurperRewardAudioClip);
        }
        else
        {
            SoundManager.PlayOnce(m_ItemAudioClip);
        }
        
        // The progress bar is only switched on here, never off.
        if (rewardItem.m_ProBar.m_Show)
        {
            rewardItem.m_ProBar.gameObject.SetActive(true);
        }
    }


    public static MultiCommonRewardPopupUI Show(MultiCommonRewardPopupUI prefab, Delegates.VoidCallback onComplete = null)
    {
        UILobby.Current.GoToPage(prefab.GetComponent<UIPage>());
        var ui = UILobby.Current.CurrentPage().GetComponent<MultiCommonRewardPopupUI>();
        ui.ClearItems();

        ui.m_OnComplete = onComplete;        
        ui.hasClothMaterial = false;

        return ui;
    }
}
