/// <summary>
/// Also toggles m_Selected's object to match the selection state.
/// </summary>
public class GarderobeTabItem : UITabButton
{
    public override void Select(bool select)
    {
        base.Select(select);
        m_Selected.gameObject.SetActive(select);
    }
}
