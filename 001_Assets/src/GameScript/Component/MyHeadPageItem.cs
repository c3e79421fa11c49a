/*
 * One photo tile: the page hands it its state, URL, type, ID and the shared photo list, and
 * ChangeIcon asks the server to make this tile the player's icon.
 */
using UnityEngine;

public class MyHeadPageItem : MonoBehaviour 
{
    public UIStateItem m_State;
    public RemoteTexture m_HeadIcon;

    int m_Type = 1;
    GameMessages.HttpResponsePhotoList m_PhotoList;
    int m_Id;
    int m_StateNum;

    public void SetState(int state = 3)
    {
        m_StateNum = state;
        m_State.State = state;
    }

    public void SetUrl(string url)
    {
        m_HeadIcon.SetTexture(url, null);
    }

    public void SetID(int idx)
    {
        m_Id = idx;
    }

    public void SetType(int type)
    {
        m_Type = type;
    }

    public void SetPhotoList(GameMessages.HttpResponsePhotoList list)
    {
        m_PhotoList = list;
    }

    public void ChangeIcon()
    {
        // Only tiles in state 2 send a change request; other states do nothing.
        if(m_StateNum == 2)
        {
            GameMessages.HttpRequestChangePlayerIcon request = new GameMessages.HttpRequestChangePlayerIcon();            
            request.id = m_Id;
            request.type = m_Type;
            // The response callback updates the local icon, and the second callback shows
            // TipsIconChanged.
            GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(
                request,
                (GameMessages.HttpResponseBase response) =>
                {
                    OnHttpChangeIcon();
                },
                () =>
                {
                    UILobby.Current.ShowTips(Localization.TipsIconChanged);
                }, null, true);
        }
    }

    private void OnHttpChangeIcon()
    {
        // Stays "0" if no photo in the list has this ID.
        string icon = "0";
        // Type 0 stores the index as a string, which MyHeadPage.UpdateContent parses back; type 1
        // stores the photo URL.
        if(m_Type == 0)
        {
            LocalPlayerDatabase.PlayerInfo.publicInfo.icon = m_Id.ToString();
        }
        else
        {
            for (int i = 0; i < m_PhotoList.id.Length; i++)
            {
                if (m_PhotoList.id[i] == m_Id)
                {
                    icon = m_PhotoList.iconURL[i];
                    break;
                }
            }
            LocalPlayerDatabase.PlayerInfo.publicInfo.icon = icon;
        }

        // MyHeadPage subscribes MarkDirty to this event, so the page reloads and moves state 3 to
        // the new icon.
        LocalPlayerDatabase.OnPlayerInfoChanged.Invoke();
        Debugger.Log("OnHttpChangeIcon", null);
    }
}
