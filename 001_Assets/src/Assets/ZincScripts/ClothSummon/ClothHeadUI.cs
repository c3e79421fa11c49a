using UnityEngine;

// A cloth's head shown in a wardrobe cell: a copy of the cloth under this object, running when selected and
// idle otherwise.
public class ClothHeadUI : MonoBehaviour
{
    private SlitherCloth m_ClothInst;

    public void Initialize(SlitherCloth cloth)
    {
        if (m_ClothInst != null)
            Destroy(m_ClothInst.gameObject);
        m_ClothInst = Instantiate(cloth, transform, false);
    }

    public void SetAnimation(bool selected)
    {
        m_ClothInst.SetAnimation(selected ? SlitherCloth.AnimationType.LobbyRun : SlitherCloth.AnimationType.LobbyIdle, true);
    }
}
