/*
 * Shows a cloth summon page. SetInfo stores the cloth ID, and RefreshUI resets the animation
 * state, loads the head model, and sets the stars, name and a material layout. The layout is
 * chosen by how many materials the cloth's forever store entry needs: 2, 3 or 4. OnSummonClick
 * sends a buy request once the summon progress reaches 1, refreshes the player's assets, and then
 * plays the animation matching the same material count. Show opens the page and configures it in
 * one call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SummonClothUI : UIEventListener
{
    private int m_ClothID;

    /// <summary>
    /// Set in RefreshUI and read again in PlayAnim, so a summon plays the animation for the layout
    /// last shown.
    /// </summary>
    private int m_MaterialCount;

    public Text m_ClothName;

    public Text m_ButtonText;

    public MaterialItem m_MaterialItemPrefab;

    public Transform m_ClothHeadContainer;

    public GameObject[] m_Stars;

    public GameObject m_Pos02;

    public GameObject m_Pos03;

    public GameObject m_Pos04;

    public Transform[] m_PosList02;

    public Transform[] m_PosList03;

    public Transform[] m_PosList04;

    public GameObject m_Mask;

    public AudioItem m_RollSound;

    public Delegates.VoidCallback onSummonClothCallBack;

    public Animator m_Anim02;

    public Animator m_Anim03;

    public Animator m_Anim04;

    public GameObject m_FX02;

    public GameObject m_FX03;

    public GameObject m_FX04;

    /// <summary>
    /// Each list caches the material items for one layout; they are created the first time that
    /// layout is shown and reused afterwards.
    /// </summary>
    private System.Collections.Generic.List<MaterialItem> m_MaterialItem02 = new System.Collections.Generic.List<MaterialItem>();

    private System.Collections.Generic.List<MaterialItem> m_MaterialItem03 = new System.Collections.Generic.List<MaterialItem>();

    private System.Collections.Generic.List<MaterialItem> m_MaterialItem04 = new System.Collections.Generic.List<MaterialItem>();

    /// <summary>
    /// The head model currently shown; it is returned to the pool before the next one is requested.
    /// </summary>
    private SlitherCloth m_SlitherCloth;

    public void SetInfo(int clothID)
    {
        m_ClothID = clothID;
        RefreshUI();
    }

    /// <summary>
    /// Resets the rotations, effects and animators first, because a disabled Animator leaves the
    /// transforms in the last pose of the previous summon animation.
    /// </summary>
    private void RefreshUI()
    {
        m_Mask.SetActive(false);
        m_Anim02.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_Anim03.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_Anim04.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_FX02.gameObject.SetActive(false);
        m_FX03.gameObject.SetActive(false);
        m_FX04.gameObject.SetActive(false);
        m_Anim02.enabled = false;
        m_Anim03.enabled = false;
        m_Anim04.enabled = false;
        SkinInfo skinInfo = LocalResources.SkinTable.Find(m_ClothID);
        // For an unknown cloth the method stops after the reset, leaving the previous name, stars
        // and materials on screen.
        if (skinInfo == null)
        {
            return;
        }
        int summonedClothMaxStar = ClothManager.GetSummonedClothMaxStar(m_ClothID);
        if (m_SlitherCloth != null)
        {
            PoolSpawner.DeSpawn(m_SlitherCloth.gameObject);
        }
        ClothLoader.Inst.Acquire(skinInfo.ClothHeadPath, delegate (GameObject go)
        {
            m_SlitherCloth = PoolSpawner.Spawn(go, null).GetComponent<SlitherCloth>();
            m_SlitherCloth.transform.SetParent(m_ClothHeadContainer, false);
            UnityUtilities.SetLayer(m_SlitherCloth.gameObject, m_ClothHeadContainer.gameObject.layer);
            m_SlitherCloth.StopAllAnimation();
            // The model is parented under the container and moved onto its layer so it renders
            // with that container, then set to loop the lobby idle animation.
            m_SlitherCloth.SetAnimation(SlitherCloth.AnimationType.LobbyIdle, true);
        });
        for (int i = 0; i < m_Stars.Length; i++)
        {
            // Stars up to and including the max star index are shown; for example, a max star of 2
            // shows the first three stars.
            m_Stars[i].SetActive(i <= summonedClothMaxStar);
        }
        m_ClothName.text = skinInfo.Name;
        int clothForeverStoreID = ClothManager.GetClothForeverStoreID(m_ClothID);
        ClothStoreInfo clothStoreInfo = LocalResources.ClothStoreTable.Find(clothForeverStoreID);
        m_MaterialCount = clothStoreInfo.MaterialID.Length;
        m_Pos02.SetActive(false);
        m_Pos03.SetActive(false);
        m_Pos04.SetActive(false);
        // Counts other than 2, 3 or 4 leave all three layouts hidden.
        switch (m_MaterialCount)
        {
            case 2:
                m_Pos02.SetActive(true);
                // One item is created per position, and the loop below reads MaterialID by item
                // index, so each position list needs no more entries than its material count.
                if (m_MaterialItem02.Count <= 0)
                {
                    for (int j = 0; j < m_PosList02.Length; j++)
                    {
                        m_MaterialItem02.Add(Object.Instantiate(m_MaterialItemPrefab, m_PosList02[j]).GetComponent<MaterialItem>());
                    }
                }
                for (int l = 0; l < m_MaterialItem02.Count; l++)
                {
                    // GoBack is passed so a material item can leave this page.
                    m_MaterialItem02[l].SetInfo(clothStoreInfo.MaterialID[l], m_ClothID, GoBack);
                }
                break;
            case 3:
                m_Pos03.SetActive(true);
                if (m_MaterialItem03.Count <= 0)
                {
                    for (int m = 0; m < m_PosList03.Length; m++)
                    {
                        m_MaterialItem03.Add(Object.Instantiate(m_MaterialItemPrefab, m_PosList03[m]).GetComponent<MaterialItem>());
                    }
                }
                for (int n = 0; n < m_MaterialItem03.Count; n++)
                {
                    m_MaterialItem03[n].SetInfo(clothStoreInfo.MaterialID[n], m_ClothID, GoBack);
                }
                break;
            case 4:
                m_Pos04.SetActive(true);
                if (m_MaterialItem04.Count <= 0)
                {
                    for (int k = 0; k < m_PosList04.Length; k++)
                    {
                        m_MaterialItem04.Add(Object.Instantiate(m_MaterialItemPrefab, m_PosList04[k]).GetComponent<MaterialItem>());
                    }
                }
                for (int num = 0; num < m_MaterialItem04.Count; num++)
                {
                    m_MaterialItem04[num].SetInfo(clothStoreInfo.MaterialID[num], m_ClothID, GoBack);
                }
                break;
        }
    }

    public void OnSummonClick()
    {
        // Below full progress the click does nothing; at 1 or above the buy request is sent.
        if (ClothManager.GetClothSummonProgress(m_ClothID) >= 1f)
        {
            GameMessages.HttpRequestBuyCloth httpRequestBuyCloth = new GameMessages.HttpRequestBuyCloth();
            httpRequestBuyCloth.clothID = m_ClothID;
            GameHttpManager.Inst.Send<GameMessages.HttpResponseBase>(httpRequestBuyCloth, null, delegate
            {
                // The animation waits until the asset refresh finishes, so the page shows updated
                // data when it plays.
                LocalPlayerDatabase.RefreshAssetsInfo(delegate
                {
                    PlayAnim();
                }, null);
            }, null, true);
        }
    }

    private void PlayAnim()
    {
        m_Mask.SetActive(true);
        SoundManager.PlayOnce(m_RollSound);
        switch (m_MaterialCount)
        {
            case 2:
                m_FX02.gameObject.SetActive(true);
                m_Anim02.enabled = true;
                m_Anim02.Play("SummonClothUI");
                break;
            case 3:
                m_FX03.gameObject.SetActive(true);
                m_Anim03.enabled = true;
                m_Anim03.Play("SummonClothUI");
                break;
            case 4:
                m_FX04.gameObject.SetActive(true);
                m_Anim04.enabled = true;
                m_Anim04.Play("SummonClothUI");
                break;
        }
        // The mask stays on for 2 seconds and is then turned off by name through Invoke, so
        // OnComplete must keep its name.
        Invoke("OnComplete", 2f);
    }

    private void OnComplete()
    {
        m_Mask.SetActive(false);
    }

    public static SummonClothUI Show(SummonClothUI prefab, int clothID)
    {
        // The component is read from the current page after navigation, so the returned instance
        // is the opened page, not the prefab.
        UILobby.Current.GoToPage(prefab.GetComponent<UIPage>());
        SummonClothUI component = UILobby.Current.CurrentPage().GetComponent<SummonClothUI>();
        component.SetInfo(clothID);
        return component;
    }

    private void GoBack()
    {
        GetComponent<UIPage>().GoBack();
    }
}
