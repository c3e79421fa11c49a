/// <summary>
/// Table row for a decoration: name, sprite path, skin, sell value, priority, charm, channels and
/// price.
/// </summary>
public class DecorationInfo : IdBased
{
    public string Name;
    public string DecorationSpritePath;
    public int SkinID;
    public int Sell;
    public int ShowPriority;
    public int Charm;
    public int[] ObtainChannel;
    public int Price_Type;
    public int Price;
}
