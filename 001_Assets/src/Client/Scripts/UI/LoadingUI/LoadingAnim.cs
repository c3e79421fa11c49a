/*
 * Drives a loading display: a percent text and a row of objects, each with at least two children.
 * From 0.1 onward, each tenth of progress turns off child 0 and turns on child 1 of one object,
 * and deactivates all objects before it. At 1.0 the first nine objects are deactivated and the
 * start icon appears.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadingAnim : MonoBehaviour {
    public List<GameObject> objectList;
    public Text m_ProgressText;
    public GameObject m_StartIcon;

	// Use this for initialization
	void Start ()
    {
		for(int i =0; i < objectList.Count; i ++)
        {
            GameObject temp = objectList[i];
            // Child 1 of every object starts hidden, so each object needs at least two children.
            temp.transform.GetChild(1).gameObject.SetActive(false);
        }
	}

    public void SetProgress(float p)
    {
        // The percent is truncated; for example, 0.257 shows "25%".
        m_ProgressText.text = string.Format("{0}%", (int)(p * 100));
        // Below 0.1 only the text changes. Example: 0.35 switches object 2 and deactivates objects
        // 0 and 1. A jump across several bands still deactivates every earlier object. objectList
        // needs at least nine entries once p reaches 0.9.
        if (p >= 0.1 && p < 0.2)
        {
            m_StartIcon.SetActive(false);
            SetGo(0);
        }
        else if (p >= 0.2 && p < 0.3)
        {
            SetGo(1);
            m_StartIcon.SetActive(false);
            RemoveGo(0, 1);
        }
        else if (p >= 0.3 && p < 0.4)
        {
            SetGo(2);
            m_StartIcon.SetActive(false);
            RemoveGo(0, 2);
        }
        else if (p >= 0.4 && p < 0.5)
        {
            SetGo(3);
            m_StartIcon.SetActive(false);
            RemoveGo(0, 3);
        }
        else if (p >= 0.5 && p < 0.6)
        {
            SetGo(4);
            m_StartIcon.SetActive(false);
            RemoveGo(0, 4);
        }
        else if (p >= 0.6 && p < 0.7)
        {
            SetGo(5);
            m_StartIcon.SetActive(false);
            RemoveGo(0, 5);
        }
        else if (p >= 0.7 && p < 0.8)
        {
            SetGo(6);
            m_StartIcon.SetActive(false);
            RemoveGo(0, 6);
        }
        else if (p >= 0.8 && p < 0.9)
        {
            SetGo(7);
            m_StartIcon.SetActive(false);
            RemoveGo(0, 7);
        }
        else if (p >= 0.9 && p < 1.0f)
        {
            SetGo(8);
            m_StartIcon.SetActive(false);
            RemoveGo(0, 8);
        }
        else if (p >= 1.0f)
        {
            m_StartIcon.SetActive(true);
            RemoveGo(0, 9);
        }
            
    }

    void SetGo(int index)
    {
        GameObject temp = objectList[index];
        temp.transform.GetChild(0).gameObject.SetActive(false);
        temp.transform.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// endIndex is exclusive.
    /// </summary>
    void RemoveGo(int startIndex, int endIndex)
    {
        for(int i = startIndex; i < endIndex; i ++)
        {
            GameObject temp = objectList[i];
            temp.SetActive(false);
        }
    }
}
