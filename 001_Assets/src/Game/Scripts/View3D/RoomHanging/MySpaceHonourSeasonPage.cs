/*
 * Lists a player's past season records fetched from the server, newest first. Enabling the page
 * marks it dirty and resets the horizontal scroll. The next Update sends one request for
 * m_PlayerID, so SetPlayerInfo has to run before then. The response callback shows either one item
 * per record or the empty placeholder.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MySpaceHonourSeasonPage : MonoBehaviour
{
    public MySpaceHonourSeasonItem m_SeasonItemPrefab;
    public UIBlockBatching m_BlockBatching;
    public GameObject m_Empty;

    private bool m_Dirty;
    private uint m_PlayerID;

    void Awake()
    {
        // The item prefab stays inactive so that only the arranged clones appear.
        m_SeasonItemPrefab.gameObject.SetActive(false);
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
        if (m_Dirty)
        {
            RequestSeasonRecords();
            m_Dirty = false;
        }
    }

    // ReSharper disable once UnusedMember.Local
    void OnEnable()
    {
        MarkDirty();
        RectTransform rect = m_BlockBatching.GetComponent<RectTransform>();
        // Only x is reset; y keeps its current value.
        rect.anchoredPosition = new Vector2(0, rect.anchoredPosition.y);
    }

    public void SetPlayerInfo(uint playerID)
    {
        m_PlayerID = playerID;
        m_Empty.SetActive(false);
        // Both the list and the placeholder stay hidden until a response arrives.
        m_BlockBatching.gameObject.SetActive(false);
    }

    void RequestSeasonRecords()
    {
        GameMessages.HttpRequestSeasonRecords request = new GameMessages.HttpRequestSeasonRecords();
        request.playerID = m_PlayerID;

        request.startID = 0;
        request.endID = 23;
        GameHttpManager.Inst.Send(request, delegate (GameMessages.HttpResponseSeasonRecords response)
        {
            m_BlockBatching.gameObject.SetActive(true);
            // A null seasonRecords array is handled the same way as an empty one.
            var records = response.seasonRecords == null ? null : response.seasonRecords.ToList();
            if (records != null)
            {
                records.Sort(SeasonSort);
            }
            if (records != null && records.Count > 0)
            {
                m_BlockBatching.Arrange(records.Count, m_SeasonItemPrefab.gameObject);
                for (int i = 0; i < records.Count; i++)
                {
                    m_BlockBatching.m_ActiveObjects[i].GetComponent<MySpaceHonourSeasonItem>().SetInfo(records[i]);
                }
            }
            else
            {
                // Only this branch turns m_Empty on; SetPlayerInfo turns it off again.
                m_Empty.gameObject.SetActive(true);
                m_BlockBatching.Clear();
            }
        });
    }

    int SeasonSort(GameMessages.SeasonRecordInfo a, GameMessages.SeasonRecordInfo b)
    {
        // The negated comparison sorts by descending endTime, so the latest season comes first.
        return -a.endTime.CompareTo(b.endTime);
    }
}
