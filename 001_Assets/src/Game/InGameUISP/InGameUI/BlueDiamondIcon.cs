using UnityEngine;

// The QQ blue-diamond mark beside a player's name. Whether a role is a blue-diamond member comes from the QQ
// platform (openID/openKey of a signed-in QQ user); nobody is signed in to it here, so the mark stays hidden.
public class BlueDiamondIcon : MonoBehaviour
{
    private uint m_RoleID;

    public void SetRoleID(uint roleID)
    {
        m_RoleID = roleID;
        gameObject.SetActive(false);
    }
}
