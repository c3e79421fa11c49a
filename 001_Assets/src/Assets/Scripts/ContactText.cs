/*
 * Shows one of two contact strings from the notice data and copies it to the clipboard when its
 * button is clicked. m_ContactType selects contact1 or contact2. UpdateContent refreshes the text
 * on enable and whenever LocalPlayerDatabase.OnNoticeChanged fires. OnClicked copies either the
 * raw string or MathUtility.ExtractNumbers applied to it, then shows a success tip.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ContactText : MonoBehaviour
{
    public GameObject m_Info;
    public ContactType m_ContactType;
    public bool m_ExtractOnlyNumberWhenCopy;

    private void Awake()
    {
        base.GetComponentInChildren<Button>(true).onClick.AddListener(new UnityAction(this.OnClicked));
        // Subscribed in Awake and removed in OnDestroy, so updates also arrive while the object is
        // disabled.
        LocalPlayerDatabase.OnNoticeChanged += new Delegates.VoidCallback(this.UpdateContent);
    }

    private void OnDestroy()
    {
        LocalPlayerDatabase.OnNoticeChanged -= new Delegates.VoidCallback(this.UpdateContent);
    }

    private void UpdateContent()
    {
        // The first Text in the children, inactive ones included, receives the formatted contact;
        // without one nothing changes, not even m_Info.
        Text componentInChildren = base.GetComponentInChildren<Text>(true);
        if (componentInChildren != null)
        {
            if (LocalPlayerDatabase.NoticeInfo != null)
            {
                switch (this.m_ContactType)
                {
                    case ContactType.Contact1:
                        // An empty or null contact hides m_Info rather than showing a blank line;
                        // a non-empty one is trimmed before formatting.
                        if (string.IsNullOrEmpty(LocalPlayerDatabase.NoticeInfo.contact1))
                        {
                            this.m_Info.SetActive(false);
                        }
                        else
                        {
                            this.m_Info.SetActive(true);
                            componentInChildren.text = string.Format(Localization.Contact1Format, LocalPlayerDatabase.NoticeInfo.contact1.Trim());
                        }
                        break;

                    case ContactType.Contact2:
                        if (string.IsNullOrEmpty(LocalPlayerDatabase.NoticeInfo.contact2))
                        {
                            this.m_Info.SetActive(false);
                        }
                        else
                        {
                            this.m_Info.SetActive(true);
                            componentInChildren.text = string.Format(Localization.Contact2Format, LocalPlayerDatabase.NoticeInfo.contact2.Trim());
                        }
                        break;
                }
            }
            else
            {
                // With no notice data yet, the whole info block stays hidden until OnNoticeChanged
                // fires.
                this.m_Info.SetActive(false);
            }
        }
    }

    private void OnEnable()
    {
        this.UpdateContent();
    }

    private void OnClicked()
    {
        if (LocalPlayerDatabase.NoticeInfo != null)
        {
            switch (this.m_ContactType)
            {
                case ContactType.Contact1:
                    // The copied value is the untrimmed contact, or ExtractNumbers applied to it
                    // when m_ExtractOnlyNumberWhenCopy is set.
                    if (this.m_ExtractOnlyNumberWhenCopy)
                    {
                        ClipboardTool.CopyToSystemClipboard(MathUtility.ExtractNumbers(LocalPlayerDatabase.NoticeInfo.contact1));
                    }
                    else
                    {
                        ClipboardTool.CopyToSystemClipboard(LocalPlayerDatabase.NoticeInfo.contact1);
                    }
                    // The tip is shown after the copy call whatever the contact holds.
                    UILobby.Current.ShowTips(Localization.TipsContact1CopySuccess);
                    break;

                case ContactType.Contact2:
                    if (this.m_ExtractOnlyNumberWhenCopy)
                    {
                        ClipboardTool.CopyToSystemClipboard(MathUtility.ExtractNumbers(LocalPlayerDatabase.NoticeInfo.contact2));
                    }
                    else
                    {
                        ClipboardTool.CopyToSystemClipboard(LocalPlayerDatabase.NoticeInfo.contact2);
                    }
                    UILobby.Current.ShowTips(Localization.TipsContact2CopySuccess);
                    break;
            }
        }
    }

    public enum ContactType
    {
        Contact1,
        Contact2
    }
}
