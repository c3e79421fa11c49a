/*
 * One named block of award items inside a masked scroll area. SetInfos sets the label, shows the
 * "new" mark while the current time is before newTime, and has UIBlockBatching lay out one item
 * per id from the hidden prefab. The mask callbacks fade the block in or out over half a second
 * and accept input only while it is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LuckyDexAwardBlock : UIMaskItem
{
    public Text m_NameText;
    public GameObject m_NewMark;
    public LuckyDexAwardItem m_AwardItemPrefab;
    public UIBlockBatching m_BlockBatching;

    private CanvasGroup m_CanvasGroup;

    private void Awake()
    {
        m_CanvasGroup = GetComponent<CanvasGroup>();
        // The prefab stays inactive; Arrange supplies the visible copies.
        m_AwardItemPrefab.gameObject.SetActive(false);
    }

    public void SetInfos(int[] ids, string blockName = null, int newTime = 0)
    {
        if (m_NameText != null)
        {
            m_NameText.text = blockName;
        }
        if (m_NewMark != null)
        {
            m_NewMark.SetActive(UtcTimeStamp.Now < newTime);
        }
        m_BlockBatching.Arrange(ids.Length, m_AwardItemPrefab.gameObject);
        for (int i = 0; i < ids.Length; i++)
        {
            // Relies on Arrange leaving at least ids.Length active objects, in id order.
            m_BlockBatching.m_ActiveObjects[i].GetComponent<LuckyDexAwardItem>().SetInfo(ids[i]);
        }
    }

    public override void OnVisibleInUIMask()
    {
        // The alpha is reset first, so each fade starts from fully hidden or fully shown.
        m_CanvasGroup.alpha = 0;
        m_CanvasGroup.DOFade(1, 0.5f);
        m_CanvasGroup.blocksRaycasts = true;
        m_CanvasGroup.interactable = true;
    }

    public override void OnInvisibleInUIMask()
    {
        m_CanvasGroup.alpha = 1;
        m_CanvasGroup.DOFade(0, 0.5f);
        m_CanvasGroup.blocksRaycasts = false;
        m_CanvasGroup.interactable = false;
    }
}
