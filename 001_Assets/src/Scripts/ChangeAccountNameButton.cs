using UnityEngine;

// The "change name" button of the player's own space: marked with a red point when the player's old (QQ) name
// was taken and a free change is left.
public class ChangeAccountNameButton : MonoBehaviour
{
    private const string OldPlayerKey = "ChangeAccountNameOldPlayer";

    public GameObject m_RedPoint;

    public static void SetOldPlayer()
    {
        PlayerPrefs.SetInt(OldPlayerKey, 1);
    }

    public void Show()
    {
        LocalPlayerDatabase.OnGetChangeAccountNameInfo(Refresh);
    }

    private void Refresh()
    {
        GameMessages.HttpResponseChangeAccountNameInfo info = LocalPlayerDatabase.ChangeAccountNameInfo;
        m_RedPoint.SetActive(PlayerPrefs.GetInt(OldPlayerKey, 0) == 1 && info != null && info.freeCount > 0);
    }
}
