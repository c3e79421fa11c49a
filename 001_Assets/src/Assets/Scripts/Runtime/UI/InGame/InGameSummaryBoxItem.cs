/*
 * Shows the reward box from the finished game, if one exists. On start it records the box in the
 * local player's box list and sets the box sprite and name. Without a box, it shows the full flag
 * instead and disables the button. Clicking opens an unlock-info popup whose status callback
 * switches the sprite between its timer and opened looks.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameSummaryBoxItem : MonoBehaviour
{
    /// <summary>
    /// Status values matched in OnChangeBoxIcon; any other value leaves the sprite unchanged.
    /// </summary>
    public static int TIMING = 1;
    public static int OPENED = 2;

    public BoxSprite m_BoxSprite;
    public UIPopup m_BoxUnLockInfoUI;
    public UIPage m_BoxOpenUI;
    public GameObject m_IsFullFlag;
    public Text m_BoxName;

    void Start()
    {
        bool exist = GameRuntimeMP.GameOverBoxExist;
        if (exist)
        {
            // The box is added here because ShowBoxInfo later finds it in that list by its
            // position.
            LocalPlayerDatabase.AddBoxListInfo(GameRuntimeMP.GameRewards.box);
            BoxSprite boxSprite = gameObject.GetComponentInChildren<BoxSprite>();
            if (boxSprite != null)
                boxSprite.SetBoxId(GameRuntimeMP.GameRewards.box.boxID);

            BoxInfo info = LocalResources.BoxTable.Get(GameRuntimeMP.GameRewards.box.boxID);
            m_BoxName.text = info.Name;
        }

        m_IsFullFlag.SetActive(!exist);
        m_BoxName.gameObject.SetActive(exist);
        // With no box, the button is disabled so clicks cannot open the info popup.
        GetComponent<Button>().enabled = exist;
    }

    public void ShowBoxInfo()
    {
		// The lookup is by box position; if nothing is found, no popup opens.
		GameMessages.BoxItemInfo boxItemInfo = LocalPlayerDatabase.FindOneBoxListInfo(GameRuntimeMP.GameRewards.box.boxPosition);
        if(boxItemInfo != null)
        {
			m_BoxSprite.SetBoxId(boxItemInfo.boxID);
            UILobby.Current.Popup(m_BoxUnLockInfoUI);
            BoxInfo boxInfo = LocalResources.BoxTable.Get(GameRuntimeMP.GameRewards.box.boxID);
            // The popup must be opened first so that CurrentPopup returns it when its info and
            // icon callback are set.
            UILobby.Current.CurrentPopup().GetComponent<BoxUnLockUI>().SetInfo(boxInfo, boxItemInfo, OnChangeBoxIcon, true);
        }
    }

    void OnChangeBoxIcon(int status)
    {
        if(status == TIMING)
        {
            m_BoxSprite.ShowTimeIcon();
        }
        else if(status == OPENED)
        {
            m_BoxSprite.HideTimeIcon();
            m_BoxSprite.OpenBox();
        }
    }
}
