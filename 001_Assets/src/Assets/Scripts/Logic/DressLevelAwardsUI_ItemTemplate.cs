/*
 * Reads the integer stored under "level" in the bound data and passes it to the item template.
 */
using LightUI;

internal class DressLevelAwardsUI_ItemTemplate
{
	public UIDataBinder m_Host;

	public DressLevelAwardItem m_ItemTemplate;

	public void Bind(CommonDataCollection args)
	{
		int level = (int)args["level"];
		m_ItemTemplate.SetInfo(level);
	}
}
