/*
 * Plays intro screens in order by fading CanvasGroups, then additively loads the scene after the
 * active one by build index and hides itself. Steps whose child Image has no sprite are dropped in
 * Start. Each step fades in, stays for its showTime plus the fade time, then fades out as the next
 * one fades in. The last step's showTime becomes the least time it stays up while the scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;

public class IntroUI : MonoBehaviour
{
    [Serializable]
    public class StepParam
    {
        public CanvasGroup canvas;
        public float showTime;
    }
    public StepParam[] m_Steps;
    private List<StepParam> m_StepList = new List<StepParam>();
    private int m_CurrentStep;

    public float m_DelayTime = 0.1f;
    public float m_FadeInTime = 0.3f;
    private float m_ShowTime = 0.8f;

    void Start()
    {
        for (int i = 0; i < m_Steps.Length; i ++ )
        {
            m_Steps[i].canvas.gameObject.SetActive(false);

            Image image = m_Steps[i].canvas.GetComponentInChildren<Image>();
            // A step is kept when it has no Image or its Image has a sprite.
            if (image == null || image.sprite != null)
                m_StepList.Add(m_Steps[i]);
        }

        Invoke("BeginFadeIn", m_DelayTime);
        
        UnityLocalNotification.Instance.CleanAllNotification();
    }

    void BeginFadeIn()
    {
        // Starting at -1 makes the first NextStep show index 0 with nothing to fade out.
        m_CurrentStep = -1;
        NextStep();
    }

    void NextStep()
    {
        if (m_StepList.Count <= 0)
        {
            LoadScene();
            return;
        }

        if (m_CurrentStep >= 0)
        {
            var current = m_StepList[m_CurrentStep];
            current.canvas.DOFade(0.0f, m_FadeInTime).OnComplete(() =>
            {
                current.canvas.gameObject.SetActive(false);
            });
        }

        var next = m_StepList[m_CurrentStep + 1];
        next.canvas.gameObject.SetActive(true);
        next.canvas.alpha = 0;
        // Example with 3 steps: at -1, step 0 is shown and the next step is scheduled; at 0, step
        // 1 is shown and scheduled; at 1, 1 + 2 is not below 3, so step 2 is final and loads the
        // scene when its fade completes.
        if (m_CurrentStep + 2 < m_StepList.Count)
        {
            next.canvas.DOFade(1.0f, m_FadeInTime);
            this.Invoke("NextStep", next.showTime + m_FadeInTime);
        }
        else
        {
            // With no steps, m_ShowTime keeps its default of 0.8.
            m_ShowTime = next.showTime;
            next.canvas.DOFade(1.0f, m_FadeInTime).OnComplete(LoadScene);
        }

        m_CurrentStep++;
    }

    void LoadScene()
    {
        StartCoroutine(LoadSceneCoroutine());
    }

    IEnumerator LoadSceneCoroutine()
    {
        float time = Time.realtimeSinceStartup;
        var asyncOp = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1, LoadSceneMode.Additive);
        // Waits until loading is done or progress reaches 0.9, the point where a scene is loaded
        // but not yet activated.
        while (!asyncOp.isDone && asyncOp.progress < 0.9f)
        {
            yield return Yielders.EndOfFrame;
        }

        yield return null;

        // Keeps the last screen up for what remains of m_ShowTime. Example: 2 seconds of show time
        // and a 0.5 second load wait 1.5 more; a longer load waits 0.
        var dt = Mathf.Max(0, m_ShowTime - (Time.realtimeSinceStartup - time));
        yield return Yielders.GetWaitForSeconds(dt);
        
        gameObject.SetActive(false);
    }
}
