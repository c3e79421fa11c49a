/*
 * Scrolls an item left at m_Speed units per second and destroys it once its right edge passes x 0;
 * a 200-wide item goes once x is below -200.
 */
using UnityEngine;

/// <summary>
/// 弹幕item移动
/// </summary>
public class InGameBulletSreenItem : MonoBehaviour
{
    RectTransform m_Rect;
    public float m_Speed = 500;
    void Start()
    {
        m_Rect = transform.GetComponent<RectTransform>();
    }

    void Update ()
    {
        //动画移动
        if (m_Rect.anchoredPosition.x +m_Rect.rect.width >= 0)
        {
            var dis = m_Speed * Time.deltaTime;
            m_Rect.anchoredPosition-=new Vector2(dis,0);
        }
        else
        {
            Destroy(gameObject);
        }

    }
}
