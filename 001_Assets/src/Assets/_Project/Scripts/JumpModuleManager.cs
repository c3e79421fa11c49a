/*
 * Opens a UI module by its type. JumpModule looks up the module's prefab info. A tab that lives
 * inside the activity lobby opens the lobby and then switches to that tab; any other module loads
 * its own prefab. Show puts the prefab up as a page if it has a UIPage, otherwise as a popup if it
 * has a UIPopup, and then attaches the optional close callback to whatever is now current. Inst is
 * set in Awake, so callers need this object to have awoken first.
 */
using UnityEngine;

public enum ModuleShowPosition
{
    Center = 0,
    BackPackChose = 1
}
public class JumpModuleManager : MonoBehaviour
{
    public static JumpModuleManager Inst;

    private void Awake()
    {
        Inst = this;
    }

    public void JumpModule(GameMessages.OpenModuleType type, Delegates.VoidCallback onClose = null, int subModule = 0)
    {
        var resPrefabInfo = LocalResources.GetResourcePrefabInfo(type);
        if(resPrefabInfo.IsActivityLobbyChild)
        {
            // 如果跳转目标是活动界面的标签页（而不是独立的界面）
            // 1) 首先打开活动界面；
            var prefab1 = ResourcePrefabsManager.GetOrLoadPrefab(GameMessages.OpenModuleType.ActivityLobby);
            Show(prefab1, onClose, subModule);

            // 2) 然后直接跳转到该标签页。
            var lobby = UILobby.Current.CurrentPopup().GetComponent<ActivityLobby>();
            lobby.GoToPage(type);
        }
        else
        {
            var prefab = ResourcePrefabsManager.GetOrLoadPrefab(type);
            if (prefab != null && prefab.gameObject != null)
            {
                Show(prefab, onClose, subModule);
                if (type == GameMessages.OpenModuleType.MySpace)
                {
                    UILobby.Current.CurrentPage().GetComponent<MySpaceUI>().UseOtherPlayerInfo(0);
                }
            }
            else
            {
                // A missing prefab for a type whose integer value is 0 or 1 fails without a
                // warning.
                if ((int)type > 1)
                {
                    Debugger.LogWarning("Cannot find " + type.ToString());
                }
            }
        }
    }

    private void Show(DynamicPrefab prefab, Delegates.VoidCallback onClose, int subModule = 0)
    {
        if (prefab == null) { return; }

        var page = prefab.gameObject.GetComponent<UIPage>();
        if (page != null)
        {
            ShowPage(page, subModule);
            if (onClose != null)
            {
                // Set after showing, so the callback lands on the page just opened and not on the
                // previous one.
                UILobby.Current.CurrentPage().OnCloseOnce = onClose;
            }
        }
        else
        {
            var popup = prefab.gameObject.GetComponent<UIPopup>();
            if (popup != null)
            {
                ShowPopup(popup, subModule);
                if (onClose != null)
                {
                    UILobby.Current.CurrentPopup().OnCloseOnce = onClose;
                }
            }
            else
            {
                Debugger.LogError("jump module faild.");
            }
        }
    }

    private void ShowPage(UIPage page, int subModule = 0)
    {
        UILobby.Current.GoToPage(page, subModule);
    }

    private void ShowPopup(UIPopup popup, int subModule = 0)
    {
        UILobby.Current.Popup(popup, subModule);
    }
}
