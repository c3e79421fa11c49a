using GameMessages;
using XLua;
using Xunit;

public class XLuaTests
{
	// A Lua chunk reaches LocalPlayerDatabase through its generated wrap: a static method called, a static field read and set.
	[Fact]
	public void LuaChunkCallsWrappedStaticMethodAndProperty()
	{
		// Saved because these statics outlive the test; the finally block puts them back.
		HttpResponseMyVipInfo vipInfo = LocalPlayerDatabase.MyVipInfo;
		bool coinFly = LocalPlayerDatabase.CoinFly;
		try
		{
			// Expiry an hour ahead, so IsMyMonthCardVip is expected true.
			LocalPlayerDatabase.MyVipInfo = new HttpResponseMyVipInfo { monthCardExpireTime = UtcTimeStamp.Now + 3600 };
			// Starting false lets "before" prove the getter and the later true prove the setter.
			LocalPlayerDatabase.CoinFly = false;
			using (LuaEnv env = new LuaEnv())
			{
				object[] results = env.DoString(
					"local before = CS.LocalPlayerDatabase.CoinFly\n" +
					"CS.LocalPlayerDatabase.CoinFly = true\n" +
					"return CS.LocalPlayerDatabase.IsMyMonthCardVip(), before");

				Assert.Equal(new object[] { true, false }, results);
				Assert.True(LocalPlayerDatabase.CoinFly);
			}
		}
		finally
		{
			LocalPlayerDatabase.MyVipInfo = vipInfo;
			LocalPlayerDatabase.CoinFly = coinFly;
		}
	}
}
