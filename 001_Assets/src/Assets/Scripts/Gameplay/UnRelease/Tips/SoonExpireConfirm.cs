/*
 * Shows a notice that a skin is about to expire. ShowInfo sets the skin icon and name from the
 * local table, reads the owned skin's expiry stamp from the player database and appends it as a
 * date to the SoonExpired text. It then starts a four-second coroutine that hides and destroys the
 * notice, and CloseNow does the same at once.
 */
using System.Collections; using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class SoonExpireConfirm : MonoBehaviour
{

    public Image m_SkinImg;
    public Text m_SkinName;
    public Text m_ExpireText;
    private int m_CurrID;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 显示皮肤即将过期的信息
    /// </summary>
    /// <param name="data">皮肤ID</param>
    public void ShowInfo(object data)
    {
        this.m_CurrID = (int)data;
        SkinInfo nfo = LocalResources.SkinTable.Find(m_CurrID);

        if (null != m_SkinImg && null != nfo)
            m_SkinImg.sprite = SpriteSource.Inst.FindSprite(nfo.ShopIcon);
        m_SkinName.text = nfo.Name;
        GameMessages.SkinInfo skinInfo = LocalPlayerDatabase.FindSkinsOwnedItemInfo(m_CurrID, null);
        // Converts the owned skin's expiredTimeStamp to a DateTime through UtcTimeStamp.GetDate
        // with the given offset; the line below prints it as yyyy-MM-dd HH:mm:ss.
        System.DateTime abc = UtcTimeStamp.GetDate(skinInfo.expiredTimeStamp, -18000);
        m_ExpireText.text = Localization.SoonExpired + abc.ToString("yyyy-MM-dd HH:mm:ss");
        StartCoroutine(ClosePanel());
    }

    IEnumerator ClosePanel()
    {
        yield return Yielders.GetWaitForSeconds(4);

        if (gameObject)
        {
            gameObject.SetActive(false);
            // Hidden first so it vanishes at once; Destroy only completes at the end of the frame.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 立即关闭
    /// </summary>
    public void CloseNow()
    {
        if (gameObject)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
}
