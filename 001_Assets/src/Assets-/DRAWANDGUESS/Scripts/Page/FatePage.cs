/*
 * Lists fate entries under two tabs (fateType 0 and 1), filtered by the dropdown's index. Enabling
 * the page or switching tabs sends HttpRequestFateDetails, and UpdateContent fills a pool of
 * FateItem clones made from a hidden template. RefSize grows the pool or hides its surplus but
 * never destroys items, so clones are reused between requests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FatePage : MonoBehaviour
{
    public GameObject m_StartTab;
    public GameObject m_PersonalTab;
    public Dropdown Dropdown;
    public RectTransform m_Content;
    public FateItem m_ItemTemplate;
    /// <summary>
    /// 0 for the start tab, 1 for the personal tab; sent as request.fateType.
    /// </summary>
    int fateType;
    private List<FateItem> m_ItemList = new List<FateItem>();

    void Start()
    {
        List<Dropdown.OptionData> optionData = new List<Dropdown.OptionData>();
        // The option index is sent as filterType, so the order of these options matters.
        optionData.Add(new Dropdown.OptionData("ALL"));
        optionData.Add(new Dropdown.OptionData("Boy"));
        optionData.Add(new Dropdown.OptionData("Gril"));
        Dropdown.options = optionData;
        // Clones copy the template's inactive state; UpdateContent activates the ones it fills.
        m_ItemTemplate.gameObject.SetActive(false);
    }

    void Update()
    {
    }

    void OnEnable()
    {
        // Every enable resets to tab 0 and requests again.
        m_StartTab.SetActive(true);
        m_PersonalTab.SetActive(false);
        fateType = 0;
        RequestFateDetails();
    }

    public void OnClickStartTab()
    {
        // Clicking the tab already shown sends no request.
        if (fateType == 0)
        {
            return;
        }
        m_StartTab.SetActive(true);
        m_PersonalTab.SetActive(false);
        fateType = 0;

        RequestFateDetails();
    }

    public void OnClickPersonalTab()
    {
        if (fateType == 1)
        {
            return;
        }
        m_StartTab.SetActive(false);
        m_PersonalTab.SetActive(true);
        fateType = 1;

        RequestFateDetails();
    }

    public void RequestFateDetails()
    {
        GameMessages.HttpRequestFateDetails request = new GameMessages.HttpRequestFateDetails();
        request.fateType = fateType;
        // The dropdown value is read at send time.
        request.filterType = Dropdown.value;
        GameHttpManager.Inst.Send<GameMessages.HttpResponseFateDetails>(request, UpdateContent,null,null, true);
    }

    public void UpdateContent(GameMessages.HttpResponseFateDetails msg)
    {
        // players.Length sets the row count; the other arrays are indexed alongside it.
        int listCount = msg.players.Length;
        RefSize(listCount);
        for (int i = 0; i < listCount; i++)
        {
            m_ItemList[i].SetInfo(msg, i);
            m_ItemList[i].gameObject.SetActive(true);
        }
    }

    void RefSize(int count)
    {
        // E.g. 5 items for 3 entries gives differ 2 and hides items 4 and 3; 2 items for 5 entries
        // gives differ -3 and adds three clones.
        int differ = m_ItemList.Count - count;
        if (differ < 0)
        {
            for (int i = differ; i < 0; i++)
            {
                FateItem item = Instantiate(m_ItemTemplate);
                item.transform.SetParent(m_Content.transform, false);
                m_ItemList.Add(item);
            }
        }
        else if (differ > 0)
        {
            for (int i = 1; i <= differ; i++)
            {
                FateItem item = m_ItemList[m_ItemList.Count - i];
                // Hidden items stay in the list for later reuse.
                item.gameObject.SetActive(false);
            }
        }
    }

}
