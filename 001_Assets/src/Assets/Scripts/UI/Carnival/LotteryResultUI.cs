/*
 * Shows the prize of one lottery spin with its icon and name. Each time the object is enabled, the
 * continue button is held back for m_MinShowDelay seconds. SetResult stores the completion and
 * address callbacks. Pressing continue runs the completion callback and leaves the page, then
 * opens the address popup if the prize is physical and no address is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotteryResultUI : MonoBehaviour
{
    public Image m_ResultImage;
    public Image m_ResultTitle;
    public Button m_ContinueButton;
    public UIPopup m_RewardAddressUI;
    public AudioItem m_Audio;
    public float m_MinShowDelay = 1f;

    public Delegates.VoidCallback m_Complete;
    public Delegates.VoidCallback m_OnNeedRewardAddress;

    public Text m_TitleText;
    /// <summary>
    /// Set from the lottery item's Entity flag in SetResult and read when continue is pressed.
    /// </summary>
    bool m_Entity;

    private void OnEnable()
    {
        EnableButtonLater();
    }

    public void SetResult(int itemID, int itemCount, Delegates.VoidCallback complete, Delegates.VoidCallback onNeedRewardAddress)
    {
        m_Complete = complete;
        m_OnNeedRewardAddress = onNeedRewardAddress;
        
        DropItem dropItem = LocalResources.DropItemTable.Get(itemID);
        if (dropItem != null)
        {
            if (dropItem.Type == DropItemType.Skin)
            {
                // Skin prizes are registered as new skins in StoreData.
                StoreData.AddNewSkins(dropItem.TypeId);
            }
            
            var item = LocalResources.GetLotteryItem(itemID, itemCount);
            if (item != null)
            {
                m_ResultImage.sprite = SpriteSource.Inst.FindSprite(dropItem.Icon);
                string itemCountString = string.Empty;
                if (itemCount > 1)
                {
                    // For example, itemCount 5 makes the title the item name followed by "(5)".
                    itemCountString = "(" + itemCount + ")";
                }
                m_TitleText.text = dropItem.Name + itemCountString;
                m_TitleText.gameObject.SetActive(true);
                m_ResultTitle.gameObject.SetActive(false);

                m_Entity = (item.Entity == 1);
            }
            else
            {
                Debug.LogErrorFormat("itemID{0} itemCount{1}", itemID, itemCount);
                m_ResultImage.sprite = null;
                m_ResultTitle.sprite = null;
                m_TitleText.text = string.Empty;
            }
        }
        

        SoundManager.PlayOnce(m_Audio);
    }
    
    private void EnableButton()
    {
        m_ContinueButton.gameObject.SetActive(true);
    }

    private void EnableButtonLater()
    {
        m_ContinueButton.gameObject.SetActive(false);
        Invoke("EnableButton", m_MinShowDelay);
    }

    public void OnContiueButton()
    {
        // Hidden first so a second press cannot run the completion callback again. The address
        // popup opens after GoBack, so it appears once the result page has closed.
        m_ContinueButton.gameObject.SetActive(false);
        if (m_Complete != null)
        {
            m_Complete();
        }
        UILobby.Current.GoBack();
        if (m_Entity && LocalPlayerDatabase.IsRewardAddressEmpty)
        {
            UILobby.Current.Popup(m_RewardAddressUI);
            if (m_OnNeedRewardAddress != null)
            {
                m_OnNeedRewardAddress();
            }
        }
    }

}
