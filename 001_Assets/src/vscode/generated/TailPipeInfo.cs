/// <summary>
/// Table row for a tail pipe: prefab, skin, icon, text, priority, quality, charm, channels and
/// price.
/// </summary>
public class TailPipeInfo : IdBased
{
    public string PrefabName;
    public int SkinID;
    public string Icon;
    public string Desc;
    public int Priority;
    public int Quality;
    public int Charm;
    public int[] ObtainChannel;
    public int Price_Type;
    public int Price;
}
