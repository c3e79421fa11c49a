/*
 * A toggleable suggestion entry: each button click flips the tick image and raises onTick or
 * onUntick with the stored role ID, and the Set extension fills the role ID and avatar from player
 * info.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using UnityEngine.Events;
using GameMessages;
using System;

[RequireComponent(typeof(Button))]
public sealed class ProposedFriendItem : MonoBehaviour
{
    #region SerializeField

    [SerializeField]
    private Image m_Tick;

    [SerializeField]
    private HeadItem m_Avatar;

    #endregion

    #region Unity Event

    public ProposedFriendItemEvent onTick;
    public ProposedFriendItemEvent onUntick;

    #endregion

    #region Private

    private Button m_Button;

    private uint m_RoleID;

    #endregion

    #region Unity Event

    private void Awake()
    {
        if (!m_Tick)
        {
            Debugger.LogError("Missing tick image object");
            return;
        }

        this.m_Button = GetComponent<Button>();
    }

    private void OnEnable()
    {
        // Adding on enable and removing on disable keeps a single click listener however often the
        // item is toggled.
        this.m_Button.onClick.AddListener(OnClicked);
    }

    private void OnDisable()
    {
        this.m_Button.onClick.RemoveListener(OnClicked);
    }

    #endregion

    private void OnClicked()
    {
        // The tick image's active state is the selection itself; ticked reads it back and the
        // click event reports the new state.
        this.m_Tick.gameObject.SetActive(!this.m_Tick.gameObject.activeSelf);
        if (this.m_Tick.gameObject.activeSelf)
        {
            onTick.Invoke(this.m_RoleID);
        }
        else
        {
            onUntick.Invoke(this.m_RoleID);
        }
    }

    public bool ticked { get { return this.m_Tick.gameObject.activeSelf; } }

    public uint roleID { set { this.m_RoleID = value; } get { return this.m_RoleID; } }

    public HeadItem avatar { get { return this.m_Avatar; } }
}

/// <summary>
/// A concrete serializable subclass lets this uint event be shown and wired in the Inspector.
/// </summary>
[Serializable]
public class ProposedFriendItemEvent : UnityEvent<uint>
{ }

public static class ProposedFriendItemExtentions
{
    /// <summary>
    /// The role ID is stored first, then the same ID and info go to the avatar.
    /// </summary>
    public static void Set(this ProposedFriendItem item, uint roleID, PlayerPublicInfo info)
    {
        item.roleID = roleID;
        item.avatar.SetInfo(roleID, info);
    }
}
