/*
 * Builds rank rows from a template and animates the player's row climbing from its old slot to the
 * top while the rows it overtook drop one slot each. The first entry in ranks is treated as the
 * player's. State lives in items and the DOTween sequence: GetIsAnimating reports whether the
 * sequence is alive, SetToEndState jumps to the final layout, and clear destroys the rows.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using DG;
using GameMessages;

public class DressLevelRankUI : MonoBehaviour
{
    public UINumberEffect m_RankText;
    public DressLevelRankAnimatItemUI m_ItemTemplate;
    public AudioItem m_RankUp_Audio;
    public Ease m_MoveEase = Ease.InOutElastic;
    public float m_UpTime = 0.8f;
    public float m_DropTime = 0.4f;

    private List<GameObject> items;
    private DressLevelRankAnimatItemUI m_MyRankAnimatItem;
    private Vector3 originPos;
    private Sequence sequence; 
    void Awake()
    {
        items = new List<GameObject>();
        m_ItemTemplate.gameObject.SetActive(false);	

        originPos = m_ItemTemplate.transform.localPosition;
    }
    /// <summary>
    /// Slot spacing; slot n sits n × 95 below originPos.
    /// </summary>
    static float height = 95f;
    static Vector3 perItemLoc = new Vector3(0,height,0);

    public void Show(GameMessages.RankMsgInfo[] ranks, DressLevelManager.DressLevel oldDressLevel)
    {
        clear();
        var count = 0; 
        var length = ranks.Length;
        int index = 0;
        for (count = 0; count < length; count++)
        {
            GameObject go = GameObject.Instantiate(m_ItemTemplate.gameObject, m_ItemTemplate.transform.parent) as GameObject;
            go.SetActive(true);
            DressLevelRankAnimatItemUI rankItem = go.GetComponent<DressLevelRankAnimatItemUI>();
            rankItem.SetRank(ranks[count]);
            items.Add(go);
            // Rows ranked better than the old rank are placed one slot higher, and index ends at
            // the last of them. Example: old rank 10 and ranks me 3, A 4, B 5, C 11. A goes to
            // slot 0, B to slot 1, C to slot 3, index is 2, and the player's row is then moved to
            // slot 2.
            if(oldDressLevel.rank > ranks[count].rank)
            {
                go.transform.localPosition = originPos - perItemLoc * (count-1);
                index = count;
            }else{
                go.transform.localPosition = originPos - perItemLoc * count;
            }
        }
        m_MyRankAnimatItem = items[0].GetComponent<DressLevelRankAnimatItemUI>(); 
        items[0].transform.localPosition =  originPos - perItemLoc * index;
        RankMsgInfo myInfo = ranks[0];
        m_RankText.SetNum(ranks[0].rank, oldDressLevel.rank);
        RankMsgInfo my = new RankMsgInfo();
        my.rank = oldDressLevel.rank;
        my.headInfo = LocalDataCenter.MyHeadInfo;
        my.headInfo.reservedParams[0] = oldDressLevel.level;
        // When the climb spans more than one slot, the row first shows the old rank and the old
        // level in reservedParams[0]. The new info replaces it after the move.
        if(index <= 1 )
        {
            m_MyRankAnimatItem.SetRank(myInfo); 
        }else{
            m_MyRankAnimatItem.SetRank(my); 
        } 
        m_MyRankAnimatItem.transform.SetAsLastSibling();
        sequence = DOTween.Sequence();
        sequence.OnStart(() => {
            m_MyRankAnimatItem.ShowEff(false);
            if(m_RankUp_Audio != null)
                SoundManager.PlayOnce(m_RankUp_Audio);
        });
        // Waits one second before the rank text starts counting and the row moves to originPos.
        sequence.PrependInterval(1);
        sequence.AppendCallback(() =>
        { 
            m_RankText.m_MaxDurationTime = m_UpTime + 0.2f;
            m_RankText.Animate(oldDressLevel.rank);
        });
        sequence.Append(m_MyRankAnimatItem.transform.DOLocalMove(originPos, m_UpTime).SetEase(m_MoveEase));
        sequence.AppendCallback(()=>{  
             m_MyRankAnimatItem.SetRank(myInfo); 
        });
        // Joined to the preceding callback, so rows 1 to index slide down one slot over m_DropTime
        // after the climb.
        sequence.Join(DOVirtual.Float(0, 1, m_DropTime, (float v) =>
        {
            var addLoc = v * 95;
            for (int i = items.Count, j = 1; j < i; j++)
            {  
                if(j <= index)
                {
                    items[j].transform.localPosition = originPos - new Vector3(0, (j-1) * 95 + addLoc, 0);
                }
            }  
        }));
        // Shows the final info and shine, finishes the number effect, and clears sequence so
        // GetIsAnimating turns false.
        sequence.OnComplete(() =>{
             m_MyRankAnimatItem.SetRank(myInfo); 
             m_MyRankAnimatItem.ShowEff(true);
             m_RankText.ForceFinish();
             sequence = null;
        });
    }

    public bool GetIsAnimating()
    {
        return sequence != null;
    }

    public void SetToEndState()
    {
        if (sequence != null)
        {
            // Kill(true) completes the sequence first, so OnComplete still runs. The rows are then
            // snapped to slot j in list order.
            sequence.Kill(true);
        }

        for (int i = items.Count, j = 0; j < i; ++j)
        {
            GameObject goItem = items[j];
            goItem.transform.localPosition = originPos - perItemLoc * j;
        }
    }

    /// <summary>
    /// Destroys the cloned rows and kills the sequence without completing it.
    /// </summary>
    public void clear()
    {
        while(items.Count > 0)
        {
            GameObject.Destroy(items[items.Count-1]);
            items.RemoveAt(items.Count-1);
        }
        if(sequence != null)
        {
            sequence.Kill();
            sequence = null;
        }
    }
}
