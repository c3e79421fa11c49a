/*
 * Shows a join-approval notice with the union name; confirming refreshes player data, backs out of
 * a current CreateUnionSystemUI page, refreshes union info and destroys the notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnionPassJoinReviewItem : MonoBehaviour
{
    public Text m_Info;
    public void SetInfo(string unionName)
    {
        m_Info.text = string.Format(Localization.TipsPassJoinUnion, unionName);
    }

    void OnClickCancel()
    {
        Destroy(gameObject);
    }

    public void OnConfirm()
    {

        LocalPlayerDatabase.RefreshPlayerInfo(null, null, true);
        // Only a current lobby page that carries CreateUnionSystemUI is backed out of; any other
        // page stays open.
        if (UILobby.Current.CurrentPage() != null &&UILobby.Current.CurrentPage().GetComponent<CreateUnionSystemUI>()!= null)
        {
            var _cuisUI = UILobby.Current.CurrentPage().GetComponent<CreateUnionSystemUI>();
            if(_cuisUI!= null)
            {
                _cuisUI.gameObject.GetComponent<UIPage>().GoBack();
            }
        }
        LocalPlayerDatabase.RefreshPlayerUnionInfo();
        OnClickCancel();
    }
}
