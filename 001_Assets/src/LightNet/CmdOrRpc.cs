namespace LightNet
{
	//所有RPC，CMD消息的父亲类
	public abstract class CmdOrRpc { }

	//UDP消息必须继承的标记基类
	public abstract class UdpCmdOrRpc:CmdOrRpc
	{

	}
}
