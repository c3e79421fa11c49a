/*
 * Fills one task row and handles its two buttons. SetInfo looks up the task type in the task table
 * and hides the row if the type is not found. Otherwise it sets the button state, the progress
 * text and the award slots. OnGetClick passes the task id to the owner's OnGetButtonClick, and
 * OnJumpClick sends the player to the module stored in m_ModuleType.
 */
using GameMessages;
using UnityEngine;
using UnityEngine.UI;

public class TimeLimitedTaskItem : UIMaskItem
{
    public DropItemUI[] m_AwardItem;
    public Text m_Target;
    public OpenModuleType m_ModuleType;
    private int m_TaskID;
    public UIStateItem m_Buttons;

    public Delegates.IntCallback OnGetButtonClick;

    public void SetInfo(int taskID, int taskType,  ItemInfo[] awardList, int reached, int request, int buttonState)
    {
        m_TaskID = taskID;
        TimeLimitedTaskTableInfo info = LocalResources.TimeLimiedTaskTable.Find(p => p.Id == taskType);

        if (info == null)
        {
            gameObject.SetActive(false);
            return;

        }

        // Progress is capped at the target, so 12 of 10 shows "10/10".
        reached = Mathf.Min(reached, request);
        m_ModuleType = info.ModuleType;

        // A task with no module to jump to never shows state 1 and shows state 4 instead.
        if (m_ModuleType == OpenModuleType.None && buttonState == 1)
        {
            m_Buttons.State = 4;        //1:领取 2：未完成 3：已领取 4：完成
        }
        else
        {
            m_Buttons.State = buttonState;
        }
        m_Target.text = string.Format(info.Task, StringUtility.FormatAmount(reached) + "/" + StringUtility.FormatAmount(request));

        // All slots are hidden, then filled up to the smaller of the award count and the slot
        // count; a null slot stops the fill.
        for (int i = 0; i < m_AwardItem.Length; i++)
        {
            m_AwardItem[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < awardList.Length && i < m_AwardItem.Length; i++)
        {
            if (m_AwardItem[i] == null)
            {
                break;
            }
            m_AwardItem[i].SetInfo(awardList[i].itemID, awardList[i].itemCount);
            DropItem dropItem = LocalResources.DropItemTable.Find(awardList[i].itemID);
            // Each slot needs a UITipsDialogController, and the item id must be in DropItemTable.
            m_AwardItem[i].GetComponent<UITipsDialogController>().SetTips(dropItem.Name);
            m_AwardItem[i].gameObject.SetActive(true);
        }
    }

    public void OnGetClick()
    {
        // The owning list must assign OnGetButtonClick before this button is used.
        OnGetButtonClick(m_TaskID);
    }

    public void OnJumpClick()
    {
        // Module types not listed here do nothing.
        switch (m_ModuleType)
        {
            case OpenModuleType.Union:
            case OpenModuleType.CreateUnionSystem:
                UnionButton.Inst.OnClick();
                break;
            case OpenModuleType.Teamplay:
            case OpenModuleType.TeamplayIntro:
                TeamplayStartButton.Inst.OnClick();
                break;
            case OpenModuleType.SingleBattle:
                if (GameLobbyUI.Inst != null)
                {
                    GameLobbyUI.Inst.OnStartGameClicked();
                }
                break;
            case OpenModuleType.MessRooms:
            case OpenModuleType.DiamondStore:
            case OpenModuleType.LuckyToy:
            case OpenModuleType.RandomStore:
            case OpenModuleType.Social:
                JumpModuleManager.Inst.JumpModule(m_ModuleType);
                break;
            case OpenModuleType.RelayChatUnion:
                // Leaves the current UI first, then opens chat and switches it to the union
                // channel.
                UILobby.Current.GoBack();
                RelayChatButton.Inst.OnButtonClicked();
                RelayChatButton.Inst.ChangeChannel(ChannelMode.Union);
                break;
                
        }
    }
}
