/*
 * A toggled panel of six preset bullet-screen phrases taken from the local table. Choosing a
 * phrase sends its ID to the server and shows the phrase as a tip. The send is refused when the
 * setting is off or when the last send is too recent. A successful flower send also sends word ID
 * 0. Each respawn rebinds the flower button and the player-space button to the current PlayerID.
 * m_IsPanelShow tracks the panel's own active state together with m_ClickPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameWordsPanel : MonoBehaviour {
    public GameObject m_InGameWordItem;
    public GameObject m_BulletScreen;
    public GameObject m_SendFlowers;
    public GameObject m_ClickPanel;
    /// <summary>
    /// Minimum seconds between sends. Example: after a send at t=10, a choice at 15 is refused (the
    /// check uses &lt;=) and one at 15.1 is sent.
    /// </summary>
    public float m_TimeInterval = 5;
    public PlayerSpaceButton m_PlayerSpaceBtn;

    private bool m_IsPanelShow;
    /// <summary>
    /// Starts at 0, so choices within the first m_TimeInterval seconds of Time.time are refused.
    /// </summary>
    private float m_lastTime = 0;
    private FlowerButton m_FlowerButton;
	
	// Use this for initialization
	void Start ()
	{
        PlayerController.OnPlayerRespawn += this.InitialPlayerContent;
        m_InGameWordItem.SetActive(false);
        if (m_BulletScreen != null)
        {
            EventTriggerListener.Get(m_BulletScreen).onClick = OnSendBulletScreen;
        }
        // Builds the items, then ends hidden through HideSelf.
        InitWorsPanel();
    }

    void OnDestroy()
    {
        PlayerController.OnPlayerRespawn -= InitialPlayerContent;
    }

    void InitialPlayerContent()
    {
        if (m_SendFlowers != null)
        {
            m_FlowerButton = m_SendFlowers.GetComponent<FlowerButton>();
            uint id = InGameSceneMP.Inst.PlayerID;
            string name = InGameSceneMP.Inst.PlayerNameInfo.name;
            m_FlowerButton.SetFlowerInfo(id, name, false);
            m_FlowerButton.OnFlowerSent = OnSendFlowerSuccess;
            InGameFlowerContinueButton flowerButton = m_SendFlowers.GetComponent<InGameFlowerContinueButton>();
            if (flowerButton != null)
            {
                flowerButton.OnUp();
            }
        }
        if (m_PlayerSpaceBtn != null)
        {
            m_PlayerSpaceBtn.SetPlayerID(InGameSceneMP.Inst.PlayerID);
        }
    }

    void InitWorsPanel()
    {
        // Creates items for table IDs 1 to 6. A missing table row still yields a visible item, but
        // with no text and no click handler.
        for (int i = 1; i < 7; ++i)
        {
            GameObject temp = GameObject.Instantiate(m_InGameWordItem) as GameObject;
            temp.SetActive(true);
            temp.transform.SetParent(transform, false);
            BulletScreenInfo word = LocalResources.BulletScreenTable.Get(i);

            if (word != null)
            {
                temp.transform.GetComponentInChildren<Text>().text = word.Content;
                temp.GetComponent<InGameWordsItem>().id = i;

                // temp is declared inside the loop, so each handler passes its own item.
                EventTriggerListener.Get(temp).onClick = () => { this.OnChoose(temp); };
            }
        }
        HideSelf();
    }

    void OnChoose(GameObject go)
    {
        if (go != null)
        {
            if (GameSettings.Inst.BulletScreenStatus)
            {
                if (Time.time - m_lastTime <= m_TimeInterval)
                {
                    UILobby.Current.ShowTips(Localization.BulletScreenTooFast);
                }
                else
                {
                    m_lastTime = Time.time;
                    int id = go.GetComponent<InGameWordsItem>().id;
                    SendBulletScreenToServer(id);
                    string content = LocalResources.BulletScreenTable.Get(id).Content;
                    UILobby.Current.ShowTips(content);
                } 
            }
            else
            {
                UILobby.Current.ShowTips(Localization.BulletScreenOffTip);
            }
            
            // Runs after every choice; since the panel is showing, this hides it.
            OnSendBulletScreen();
        }
    }

    void OnSendFlowerSuccess()
    {
        // ID 0 is sent for a flower; phrase IDs start at 1.
        SendBulletScreenToServer(0);
    }

    void SendBulletScreenToServer(int id)
    {
        GameMessages.CmdSendWords CmdMsg = new GameMessages.CmdSendWords();
        CmdMsg.wordID = id;
        GameNetManager.Inst.Send<GameMessages.CmdSendWords>(CmdMsg);
    }

    public void OnSendBulletScreen()
    {
        TrriglePanel();
    }

    void TrriglePanel()
    {
        if (!m_IsPanelShow)
            ShowSelf();
        else
            HideSelf();
    }

    void ShowSelf()
    {
        m_ClickPanel.SetActive(true);
        m_IsPanelShow = true;
        gameObject.SetActive(true);
    }

    public void HideSelf()
    {
        m_ClickPanel.SetActive(false);
        gameObject.SetActive(false);
        m_IsPanelShow = false;
    }
}
