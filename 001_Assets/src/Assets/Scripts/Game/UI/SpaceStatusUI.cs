/*
 * Shows a player's latest space status: the state item follows the status key, the audio widget
 * gets the status info, and the newest photo and mood buttons are pointed at the player.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMessages;

public class SpaceStatusUI : MonoBehaviour
{

	public PlayerSpaceButton m_NewPhotoPlayerSpaceButton;   //最新相册

    public PlayerSpaceButton m_NewMoodPlayerSpaceButton;    //最新说说

    public UIStateItem m_SpaceStatus ; //最新播报

    public AudioUI m_AudioUI; //最新语音态

    private uint m_ID;

    /// <summary>
    /// idxInPage defaults to -1 when the caller has no list position.
    /// </summary>
    public void UpdateSpaceStatus(uint uid,SpaceStatus spaceStatus,int idxInPage = -1)
    {
        m_ID = uid;
        m_SpaceStatus.State = spaceStatus.key;

        m_AudioUI.SetData(uid,spaceStatus.info);

        m_NewPhotoPlayerSpaceButton.SetPlayerID(m_ID, idxInPage);
        m_NewMoodPlayerSpaceButton.SetPlayerID(m_ID, idxInPage);
    }
}
