/*
 * Shows an image in the attached RawImage from one of three sources. An empty URL gets the preview
 * or default texture, and a URL without "http" gets an entry of HeadIcons.Inst.list. Any other URL
 * gets a texture fetched through RemoteTextureManager. Start applies the URL set in the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class RemoteTexture : MonoBehaviour {
    public string m_URL;
    public Texture m_Default;
    private RawImage m_RawImage;
    public Action OnCompleted;
    public bool m_UseAlphaMask = true;

    private void Start()
    {
        SetTexture(m_URL);
    }

    public void SetTexture(string url, Texture preview = null)
    {
        m_URL = url;
        m_RawImage = GetComponent<RawImage>();
        if (string.IsNullOrEmpty(url))
        {
            m_RawImage.texture = preview != null ? preview : m_Default;
        }
        else if (!m_URL.ToLower().Contains("http"))
        {
            // A non-numeric string leaves iconId at 0 from TryParse, and an out-of-range number is
            // reset to 0 and logged, so both show the first icon.
            int iconId = 0;
            if (int.TryParse(m_URL, out iconId))
            {
                if (iconId < 0 || iconId >= HeadIcons.Inst.list.Count)
                {
                    iconId = 0;
                    Debugger.LogError("ErrorIconURL " + url);
                }
            }
            m_RawImage.texture = HeadIcons.Inst.list[iconId];
        }
        else
        {
            m_RawImage.texture = preview != null ? preview : m_Default;
            // Captured so that a late result for an earlier URL is ignored once SetTexture has
            // been called again.
            string requestedUrl = m_URL;
            RemoteTextureManager.Inst.Acquire(m_URL, m_UseAlphaMask, tex =>
            {
                if (requestedUrl == m_URL)
                    OnComplete(tex);
            });
        }

        // Hidden while it has no texture; OnComplete shows it when the download arrives.
        m_RawImage.enabled = m_RawImage.texture != null;
    }

    public Texture GetTexture()
    {
        m_RawImage = GetComponent<RawImage>();
        if (m_RawImage != null)
            return m_RawImage.texture;
        return null;
    }

    private void OnComplete(Texture2D tex)
    {
        if (m_RawImage != null)
        {
            m_RawImage.texture = tex;
            m_RawImage.enabled = true;
        }

        if (OnCompleted != null)
        {
            OnCompleted();
        }
    }
}
