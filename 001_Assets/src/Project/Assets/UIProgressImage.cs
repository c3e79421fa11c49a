using System.Collections.Generic;
using UnityEngine;

// A row of m_MaxProgress marks (a grade's stars, the day's medals), the first m_Progress of them lit: each an
// instance of m_ItemTemplate under this object, whose UIStateItem shows 1 when lit and 0 when not.
public class UIProgressImage : MonoBehaviour
{
    public int m_Progress;
    public int m_MaxProgress;
    public UIStateItem m_ItemTemplate;

    private List<UIStateItem> m_Items = new List<UIStateItem>();

    private void Awake()
    {
        m_ItemTemplate.gameObject.SetActive(false);
    }

    private void Update()
    {
        UpdateProgress();
    }

    public void UpdateProgress()
    {
        while (m_Items.Count < m_MaxProgress)
        {
            UIStateItem item = Instantiate(m_ItemTemplate, transform, false);
            m_Items.Add(item);
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            bool shown = i < m_MaxProgress;
            m_Items[i].gameObject.SetActive(shown);
            if (shown)
                m_Items[i].State = i < m_Progress ? 1 : 0;
        }
    }

    public Transform GetProgressItem(int index)
    {
        UpdateProgress();
        return m_Items[Mathf.Clamp(index, 0, m_Items.Count - 1)].transform;
    }
}
