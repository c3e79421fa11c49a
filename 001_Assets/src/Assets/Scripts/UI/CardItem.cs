/*
 * A flippable reward card. SetInfo fills the frame, icon and text from the drop-item table. DoFlip
 * plays a sequence that scales the card to zero width, swaps the face and scales it back, hiding
 * the back frame at the halfway point. A selected card is enlarged first, stays at m_Scale, spawns
 * its effect, and is the only case in which the completion callback runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameMessages;
using System;

public class CardItem : MonoBehaviour
{
    public Image m_FrameImage;//框
    public Image m_IconImage;//道具
    public Text m_DescText;
    public GameObject m_DefaultFrame;//背面框
    public GameObject m_GradeUpDesc;//升级描述
    public GameObject m_Selected;
    public GameObject m_Mask;//灰面
    public GameObject m_Effect;

    public float m_Scale = 1.2f;
    public float m_ScaleDuration = 0.2f;
    public float m_FlipHalfDuration = 0.3f;

    void Start()
    {
        SetSelected(false);
        m_DefaultFrame.SetActive(true);
        // SetSelected(false) above turns the mask on, so it is switched back off here. An
        // unselected card turns gray only once it is flipped.
        if (m_Mask != null)
        {
            m_Mask.SetActive(false);
        }
    }

    public void SetSelected(bool selected)
    {
        if (m_Selected != null)
        {
            m_Selected.SetActive(selected);
        }
      
        if (m_Mask != null)
        {
            m_Mask.SetActive(!selected);
        }
    }

    public void Flip()
    {
          m_DefaultFrame.SetActive(false);
    }

    public void DoFlip(bool selected, Delegates.VoidCallback onFlipCardComplete = null)
    {
        Sequence seq = DOTween.Sequence();
        if (selected)
        {
            seq.Append(transform.DOScale(m_Scale, m_ScaleDuration));
        }
        // The face is swapped at the midpoint, while the card is edge-on, so the change is not
        // visible.
        seq.Append(transform.DOScaleX(0, m_FlipHalfDuration).OnComplete(() => {

            Flip();
            SetSelected(selected);
        }));

        // The card widens back to m_Scale (1.2 by default) if selected, otherwise to normal width
        // 1.
        seq.Append(transform.DOScaleX(selected ? m_Scale : 1.0f, m_FlipHalfDuration));
        // The callback is attached only for selected cards, so an unselected flip never calls it.
        if (selected ) {
            seq.OnComplete(() => {
                if (onFlipCardComplete != null)
                {
                    onFlipCardComplete();
                }
            });
        }
        seq.Play();
        // The effect starts at once, not when the flip ends.
        if (selected)
        {
            ShowEffect();
        }
    }

    void ShowEffect()
    {
        // A copy of the effect template is parented without keeping its world position, so it sits
        // relative to the card.
        GameObject go = Instantiate(m_Effect);
        go.SetActive(true);
        go.transform.SetParent(transform, false);
    }

    public void SetInfo(ItemInfo info)
    {
        DropItem dropItem = LocalResources.DropItemTable.Get(info.itemID);

        if (m_FrameImage != null)
        {
            // The frame sprite name is the drop item's frame name with a "_Card" suffix.
            m_FrameImage.sprite = SpriteSource.Inst.FindSprite(dropItem.Frame + "_Card");
        }

        if (m_IconImage != null)
        {
            m_IconImage.sprite = SpriteSource.Inst.FindSprite(dropItem.Icon);
            m_IconImage.SetNativeSize();
        }

        // Grade-up items show the grade-up description in place of the text, though the text is
        // still filled in below.
        m_DescText.gameObject.SetActive(!(dropItem.Type == DropItemType.GradeUp));
        m_GradeUpDesc.SetActive(dropItem.Type == DropItemType.GradeUp);

        m_DescText.text = string.Format("{0} x{1}",dropItem.Name,info.itemCount);
    }
}
