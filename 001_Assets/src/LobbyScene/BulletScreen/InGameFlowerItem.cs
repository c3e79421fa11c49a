/*
 * One sender's flower counter. m_RealNum counts every flower received. m_Num, the shown number,
 * rises directly up to m_FlowerShowNum; past that, each flower adds a step to m_tweenNum, and
 * Update and DoTween play these steps one at a time as a scale pulse. Each AddNum or animation
 * step restarts an m_RemoveTime timer, and when it ends IsOver is set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 送花Item
/// </summary>
public class InGameFlowerItem : MonoBehaviour
{
    [HideInInspector]
    public uint m_ID;

    [HideInInspector]
    public int m_Num;

    public Text m_NameText;
    public Text m_NumText;

    private Tweener m_Tweener;

    int m_tweenNum;
    int m_RealNum;//已经收到的花的数量
    bool flag;

    [HideInInspector]
    public bool IsShow;

    [HideInInspector]
    public bool IsOver;

    public int m_FlowerShowNum = 5;

    public float m_RemoveTime = 5;

    void OnEnable()
    {
        if (IsShow)
        {
            m_NumText.gameObject.transform.localScale = new Vector3(1, 1, 1);
            // A display that fell behind while hidden jumps to one below the real count, so only
            // the last increment animates; e.g. shown 6 of 9 becomes 8 with one step pending.
            if (m_Num < m_RealNum)
            {
                //补算
                m_Num = m_RealNum - 1;
                m_tweenNum = 1;
            }
            else
            {
                m_tweenNum = 0;
            }

            if (m_tweenNum > 0 && m_Tweener != null && !m_Tweener.IsPlaying())
            {
                flag = false;
            }
        }
        else if(m_tweenNum > 0)
        {
            IsShow = true;
        }

        m_NumText.text = m_Num.ToString();
        
    }

    void OnDisable()
    {
        if (IsShow && m_Tweener != null)
            m_Tweener.Kill();
    }

    public bool NeedTween()
    {
        return m_tweenNum > 0;
    }

    public void AddNum()
    {
        CancelInvoke("RemoveSelf");
        Invoke("RemoveSelf", m_RemoveTime);

        m_RealNum ++;

        // With the default of 5, flowers past the fifth are animated rather than counted directly.
        if(m_Num >= m_FlowerShowNum)
        {
            m_tweenNum ++;
        }
        else
        {
            m_Num++;
        }
    }

    void DoTween()
    {
        if (m_tweenNum <= 0)
        {
            flag = false;
            return;
        }

        if (m_Tweener != null && m_Tweener.IsPlaying())
        {
            return;
        }

        CancelInvoke("RemoveSelf");
        Invoke("RemoveSelf", m_RemoveTime);

        // Scales up to 3, writes the incremented number, scales back, consumes the step and chains
        // to the next; flag stays set until no steps remain, so Update never starts a second
        // chain.
        m_Tweener = m_NumText.transform.DOScale(3, 0.25f).SetEase(Ease.InBack).OnComplete(delegate ()
        {
            m_NumText.text = (++m_Num).ToString();

            m_NumText.transform.DOScale(1, 0.25f).
                OnComplete(delegate ()
                {
                    m_tweenNum--;
                    DoTween();
                });
        });
    }

    void Update()
    {
        if (m_tweenNum > 0 && !flag)
        {
            flag = true;
            DoTween();
        }
    }

    public void InitData(uint id, string senderName, int num)
    {
        m_ID = id;
        m_RealNum = m_Num = num;
        m_NameText.text = senderName;
        m_NumText.text = num.ToString();
        
        if (m_NameText.GetComponent<ShowVipInfo>()!=null)
        {
            var nameInfo = InGameSceneMP.Inst.GetNameInfo(id);            
            m_NameText.GetComponent<ShowVipInfo>().UpdateVipInfo(id, nameInfo == null ? null : nameInfo.publicInfo);
        }
    }


    public void RemoveSelf()
    {
        IsOver = true;
        CancelInvoke("RemoveSelf");
    }
}
