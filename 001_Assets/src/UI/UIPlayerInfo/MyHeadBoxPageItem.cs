/*
 * One selectable head-box cell. SetData stores the table entry and the owning page, sets the frame
 * sprite and an ownership state, and hides the selection marker, which only
 * MyHeadBoxPage.SelectBox turns back on; clicks go back to the page.
 */
using UnityEngine;
using UnityEngine.UI;


public class MyHeadBoxPageItem : MonoBehaviour {
    public Image m_IconBox;
    public UIStateItem m_State;
    public Image m_UsingIcon;

    GameMessages.HttpResponsePlayerInfo m_Player;
    MyHeadBoxPage m_page;
    HeadBoxTableInfo m_Info;

    public void SetData(HeadBoxTableInfo info,MyHeadBoxPage page) {

        m_page = page;
        m_Player = LocalPlayerDatabase.PlayerInfo;
        m_Info = info;
        m_IconBox .sprite = SpriteSource.Inst.FindSprite(info.Icon);
        m_State.State = GetState();
        m_UsingIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns 0 when the player doesn't own this box, 1 when it is owned and worn, and 2 when it
    /// is owned but not worn.
    /// </summary>
    int GetState() {
        if (!IsOwned())
        {
            return 0;
        }
        if (IsSuing())
        {
            return 1;
        }

        return 2;
    }

    bool IsOwned() {
        foreach (GameMessages.HeadBoxInfo info in m_Player.headBoxesOwned)
        {
            if (info.id == m_Info.Id)
            {
                return true;
            }
        }
        return false;
    }

    bool IsSuing() {
        return m_Info.Id == m_Player.publicInfo.curHeadBox;
    }

    public void OnClick() {
        m_page.SelectBox(this, m_Info);
    }

    public void ClearSelect() {
        m_UsingIcon.gameObject.SetActive(false);
    }

    public HeadBoxTableInfo GetDataInfo() { 
       return m_Info;
    }
}
