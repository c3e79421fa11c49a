using LightUI;

/// <summary>
/// The adornment store's card binding (AdornmentStoreUI's list): each row's item and its type on the card.
/// </summary>
public class AdornmentStoreUI_AdornmentTemplate
{
	public AdornmentTemplate m_ItemTemplate;

	public void Bind(CommonDataCollection args)
	{
		m_ItemTemplate.m_ItemID = args["itemID"];
		// A missing adornmentType falls back to None instead of failing the cast.
		m_ItemTemplate.m_AdornmentType = args["adornmentType"].val != null ? (AdornmentType)(int)args["adornmentType"] : AdornmentType.None;
		m_ItemTemplate.RefreshInfo();
		m_ItemTemplate.RefreshUI();
	}
}
