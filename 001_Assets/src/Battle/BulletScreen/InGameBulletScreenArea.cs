/*
 * Every m_ShowTimeInterval seconds, spawns one scrolling text item from the line
 * BulletData.DequeueWords returns, starting at the right edge of the area. In witness mode it
 * picks a random height and rolls again to avoid items still entering from the right; otherwise
 * items run at y 0. Polling stops once the scene reports game over. Clear removes every child
 * except the first.
 */
using UnityEngine;

/// <summary>
/// 弹幕区域
/// </summary>
[RequireComponent(typeof(BulletData))]
public class InGameBulletScreenArea : MonoBehaviour
{
    public GameObject m_InGameBulletSreenItem;//弹幕item
    RectTransform rectTransform;

    
    int m_TryCount;

    public float m_ShowTimeInterval = 2;

    public float m_TextHeight = 50;
    public int m_MaxTryPosYCount = 10;
    BulletData m_BulletData;
    void Awake()
    {
        m_BulletData = GetComponent<BulletData>();
    }

    void Start()
    {
        m_InGameBulletSreenItem.SetActive(false);

        rectTransform = GetComponent<RectTransform>();

        // The interval is read once here, so later edits to m_ShowTimeInterval do not change the
        // repeat rate.
        InvokeRepeating("ShowMsg", 0, m_ShowTimeInterval);
    }

    
    bool TryPosY(float posY)
    {
        //子节点里有没有y轴的值在posY上下m_TextHeight内的节点
        for (int i = 0; i < transform.childCount-1; i++)
        {
            var child = transform.GetChild(i);
            if (child==null || !child.gameObject.activeSelf)
            {
                continue;
            }

            
            var item = child.gameObject.GetComponent<RectTransform>();
            // An item whose right edge is already inside the area no longer blocks its row, e.g. x
            // 500 plus width 200 in an 800-wide area.
            if (item.anchoredPosition.x + item.rect.width < rectTransform.rect.width)
            {
                continue;
            }
            
            
            var itemY = item.anchoredPosition.y;
            if (Mathf.Abs(itemY - posY) < m_TextHeight)
            {
                return false;
            }
            
        }
        
        return true;
    }

    public void Clear()
    {
        while (transform.childCount>1)
        {
            var child = transform.GetChild(transform.childCount - 1);
            if (child!=null)
            {
                DestroyImmediate(child.gameObject);
            }
            
        }
        
    }
    void ShowMsg()
    {
        if (InGameSceneMP.Inst != null && InGameSceneMP.Inst.IsGameOver)
        {
            CancelInvoke();
            return;
        }
        var msg = m_BulletData.DequeueWords();
        if (!gameObject.activeInHierarchy)
            return;
        if (!string.IsNullOrEmpty(msg) && m_InGameBulletSreenItem!=null)
        {
            var itemGo = GameObject.Instantiate<GameObject>(m_InGameBulletSreenItem);
            var rect = rectTransform.rect;
            itemGo.SetActive(true);
            itemGo.transform.SetParent(transform,false);
            var text = itemGo.transform.GetComponentInChildren<UnityEngine.UI.Text>();
            float posY = 0;

            if (GameRuntimeMP.WitnessMode)
            {
                posY = Random.Range(0, rect.height);
                m_TryCount = 0;
                // Rolls again at most m_MaxTryPosYCount times; if every try collides, the last
                // roll is used anyway.
                while (!TryPosY(posY) && m_TryCount++ < m_MaxTryPosYCount)
                {
                    //寻找合适位置
                    posY = Random.Range(0, rect.height);
                }
            }
            
            
            itemGo.GetComponent<RectTransform>().anchoredPosition = new Vector2(rect.width, posY);
            text.text = msg;
        }

    }
}
