using LightUI;

/// <summary>
/// My clothes' card binding (MyClothUI's list): each row's cloth on the card.
/// </summary>
public class MyClothUI_MyClothTemplate
{
	public MyClothTemplate m_ItemTemplate;

	public void Bind(CommonDataCollection args)
	{
		m_ItemTemplate.m_ClothID = args["myClothID"];
		m_ItemTemplate.OnRefreshPage();
	}
}
