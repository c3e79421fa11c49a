/*
 * Shows a pendant-expired notice. ShowInfo looks up the pendant by ID, sets its icon when the
 * player owns it, sets the quality frame and name, and schedules ClosePanel after four seconds.
 * The timed close only hides the object, while CloseNow hides and destroys it.
 */
using System.Collections; using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PendanExpireUI : MonoBehaviour
{

    public Image m_SkinImg;
    public Text m_NameTxt;
    public UIStateImage m_StateImage;
    private int m_CurrID;
    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// 显示挂饰过期的信息
    /// </summary>
    /// <param name="data">挂饰物品ID</param>
    public void ShowInfo(object data)
    {
        this.m_CurrID = (int)data;
        HangWidgetInfo nfo = LocalResources.HangWidgetTable.Find(m_CurrID);
        GameMessages.PendantInfo pendant = LocalPlayerDatabase.FindPendantOwned(m_CurrID);
        // The icon is only set while the player database still lists the pendant as owned;
        // otherwise the image keeps its previous sprite.
        if (null != m_SkinImg && null != pendant)
            m_SkinImg.sprite = SpriteSource.Inst.FindSprite(nfo.Icon);
        m_StateImage.State = nfo.Quality;
        m_NameTxt.text = nfo.Name;
        /// 4秒自动关闭
        Invoke("ClosePanel", 4);
    }


    /// <summary>
    /// Invoked by name from ShowInfo, so its name must match that string.
    /// </summary>
    void ClosePanel()
    {
        if (gameObject)
        {
            gameObject.SetActive(false);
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
