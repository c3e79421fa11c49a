/*
 * Lists reward boxes from LocalPlayerDatabase.MessInfo. Entering the UI requests the info when
 * none is cached, and otherwise marks the list dirty. OnMessInfoChanged also marks it dirty, and
 * Update rebuilds the list at most once per frame.
 */
using UnityEngine;
using System;

using Object = UnityEngine.Object;

public class MessAwardUI : UIEventListener
{
    public BoxAwardItem m_BoxAwardItemPrefab;
    

    public UIBlockBatching m_Batching;

    bool m_Dirty;

    void Awake()
    {
        // The prefab is kept hidden and serves only as a template for m_Batching.
        m_BoxAwardItemPrefab.gameObject.SetActive(false);
        LocalPlayerDatabase.OnMessInfoChanged += OnMessInfoChanged;
    }

    void OnDestroy()
    {
        LocalPlayerDatabase.OnMessInfoChanged -= OnMessInfoChanged;
    }

    public override void OnEnterUI(int param)
    {
        if (LocalPlayerDatabase.MessInfo == null)
        {
            LocalPlayerDatabase.RefreshMessInfo();
        }
        else
        {
            MarkDirty();
        }
    }

    protected void MarkDirty()
    {
        m_Dirty = true;
    }

    void Update()
    {
       if (m_Dirty)
        {
            UpdateContent();
            m_Dirty = false;
        }
    }

    void OnMessInfoChanged()
    {
        MarkDirty();
    }

    protected virtual void UpdateContent()
    {
        GameMessages.HttpResponseMessInfo messInfo = LocalPlayerDatabase.MessInfo;
        if (messInfo == null)
        {
            return;
        }
        // Arrange sizes the pooled objects to the award count, then each active object receives
        // the award at the same index.
        m_Batching.Arrange(messInfo.awards.Length, m_BoxAwardItemPrefab.gameObject);
        for (int i = 0; i < messInfo.awards.Length; i++)
        {
            m_Batching.m_ActiveObjects[i].GetComponent<BoxAwardItem>().SetInfo(messInfo.awards[i]);
        }

    }
}
