/*
 * Sizes the trunk behind the glory road list: InitTrunkItems adds trunk pieces for the grade
 * count, and SetHeight matches the trunk's height to the scroll content one frame later.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GloryRoadTreeTrunk : GloryRoadFootage
{
    public GameObject m_TrunkItemPrefab;

    public void InitTrunkItems(int gradeCount)
    {
        // Integer division: 21 grades gives 2 + 12/6 = 4; counts below 9 truncate toward zero,
        // e.g. 5 gives 2.
        int trunkCount = 2 + (gradeCount - 9) / 6;
        Debug.Log("trunkCount :"+ trunkCount);
        while (m_RectTransform.childCount < trunkCount)
        {
            GameObject go = Instantiate(m_TrunkItemPrefab, m_RectTransform, false);
            go.transform.SetSiblingIndex(1);
        }
    }


    public void SetHeight()
    {
        StartCoroutine(SetContentHeight());
    }

    IEnumerator SetContentHeight()
    {
        // Waits one frame so the content rect holds its laid-out height.
        yield return 0;
        m_RectTransform.sizeDelta = new Vector2(m_RectTransform.sizeDelta.x, m_ScrollRect.content.rect.height);
    }
}
