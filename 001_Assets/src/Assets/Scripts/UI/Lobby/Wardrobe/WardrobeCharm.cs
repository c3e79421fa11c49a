/*
 * Displays a skin's table data. SetSkinID marks the panel dirty only when the ID changes. The next
 * Update then reads the skin from LocalResources.SkinTable and fills in the name, quality colour,
 * background, effects and stats, so several calls in one frame cost a single refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WardrobeCharm : MonoBehaviour
{
    public AudioItem m_UsingCharmSound;
    public AudioItem m_CancelCharmSound;
    public Text m_SkinName;
    public UIStateItem m_SkinNameBgStatus;
    public List<Color> m_SkinNameColorList;
    public GameObject m_OrangeSkinEff;
    public GameObject m_PurpleSkinEff;
    public Text m_CharmValue;
    public Text m_EnterLength;
    public Text m_RespawnLength;
    public UIStateItem m_DexterityState;
    public Text m_InfoText;

    private bool m_Dirty = false;
    private int m_SkinID = 0;

    void Start()
    {
    }

    void MarkDirty()
    {
        m_Dirty = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Dirty)
        {
            UpdateData();
            m_Dirty = false;
        }
    }

    public void SetSkinID(int skinId)
    {
        if (m_SkinID != skinId)
        {
            m_SkinID = skinId;
            MarkDirty();
        }
    }

    void UpdateData()
    {
        SkinInfo skinInfo = LocalResources.SkinTable.Get(m_SkinID);

        m_SkinName.text = skinInfo.Name;
        m_SkinNameBgStatus.State = skinInfo.Quality;
        // Quality indexes m_SkinNameColorList directly, so the list needs an entry for each
        // quality value used.
        m_SkinName.color = m_SkinNameColorList[skinInfo.Quality];
        
        m_OrangeSkinEff.SetActive(false);
        m_PurpleSkinEff.SetActive(false);

        // Both effects are turned off first; quality 3 then shows the orange effect, 2 the purple
        // one, and any other value neither.
        if (skinInfo.Quality == 3)
        {
            m_OrangeSkinEff.SetActive(true);
        }
        else if(skinInfo.Quality == 2)
        {
            m_PurpleSkinEff.SetActive(true);
        }

        // m_CharmValue is optional; the other fields are used without checks.
        if (m_CharmValue != null)
        {
            m_CharmValue.text = skinInfo.Charm.ToString();
        }

        m_EnterLength.text = skinInfo.EnterLength.ToString();
        m_RespawnLength.text = skinInfo.RespawnLength.ToString();
        m_DexterityState.State = skinInfo.Dexterity;
        m_InfoText.text = skinInfo.Desc;
    }
}
