// [Protocal(...)] outside the namespace LightNet finds the namespace Protocal first and binds to this class instead;
// it is a LightNet.Protocal, so LightMessageRegister reads it the same way.
public class ProtocalAttribute : LightNet.Protocal
{
    public ProtocalAttribute(LightNet.ProtocalKind _type) : base(_type)
    {
    }
}
