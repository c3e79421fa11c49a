/*
 * Round-trips messages through LightMessageEncoder and LightMessageDecoder and checks
 * LightMessageRegister's tables against the MessageID attributes. A binary union message and a
 * JSON login command are each packed, unpacked and compared field by field. The last test builds
 * the HTTP form GameHttpManager posts and reads back its msg_id and common fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GameMessages;
using LightNet;
using UnityEngine;
using Xunit;

public class MessageTests
{
	[Fact]
	public void BinaryMessageSurvivesEncoderAndDecoder()
	{
		var sent = new UnionMatchInitUnionName();
		// A negative id and a non-ASCII name check that signed values and UTF-8 text both survive
		// the binary form.
		sent.names = new[]
		{
			new UnionName { id = 7, name = "Red Snakes" },
			new UnionName { id = -40000, name = "蛇" },
		};

		BinaryPacket packet = LightMessageEncoder.PackMessage(sent);
		Assert.Equal((ushort)GameMessageID.Union_Info_Sync, packet.protocalID);

		// Only the first Length bytes are copied into an exactly sized array, so the decoder sees
		// just the bytes the encoder wrote.
		var data = new byte[packet.Length];
		Array.Copy(packet.data, data, packet.Length);
		var received = LightMessageDecoder.UnPackMessage(new BinaryPacket { protocalID = packet.protocalID, data = data, Length = data.Length }) as UnionMatchInitUnionName;

		Assert.NotNull(received);
		Assert.Equal(2, received.names.Length);
		Assert.Equal(7, received.names[0].id);
		Assert.Equal("Red Snakes", received.names[0].name);
		Assert.Equal(-40000, received.names[1].id);
		Assert.Equal("蛇", received.names[1].name);
	}

	[Fact]
	public void RegisterGivesEachMessageClassOneId()
	{
		// Every type in the register's assembly that carries a MessageID attribute counts as a
		// message class.
		var messages = typeof(LightMessageRegister).Assembly.GetTypes()
			.Where(t => t.GetCustomAttributes(typeof(MessageID), false).Length > 0).ToList();
		Assert.NotEmpty(messages);

		var ids = new HashSet<ushort>();
		foreach (Type type in messages)
		{
			ushort id = ((MessageID)type.GetCustomAttributes(typeof(MessageID), false)[0]).id;
			// HashSet.Add returns false on a repeat, so a shared id fails here, naming the second
			// class.
			Assert.True(ids.Add(id), type.Name + " shares id " + id);
			Assert.Equal(id, LightMessageRegister.MessageType2ID[type]);
			Assert.Equal(type, LightMessageRegister.MessageID2Type[id]);

			var protocal = type.GetCustomAttributes(typeof(LightNet.Protocal), false);
			bool binary = protocal.Length > 0 && ((LightNet.Protocal)protocal[0]).type == ProtocalKind.Binary;
			// Classes marked Protocal Binary are registered under their own id; every other class
			// maps to the shared ProtocalKind.Json value.
			Assert.Equal(binary ? id : (ushort)ProtocalKind.Json, LightMessageRegister.MessageProtocal[type]);
		}
		// Equal counts mean the id-to-type table holds no entry beyond the attributed classes.
		Assert.Equal(messages.Count, LightMessageRegister.MessageID2Type.Count);
	}

	[Fact]
	public void JsonMessageSurvivesEncoderAndDecoder()
	{
		var sent = new CmdLogin
		{
			version = "1.2.3", gameAuthKey = "key", name = "snake", reconnect = true, roleID = 4000000001u, time = 77u,
			followID = 9u, join = 1, room = 2, playMode = 5, roomGradeId = 6, useVoiceChat = true, teamOrderID = 3,
			sugarInfoList = "s", skillList = "k", messSkillInfo = "m", buffs = "b", unionName = "u",
			arenaWinCount = 10, arenaLostCount = 11, arenaTargetCups = new[] { 1, 2, 3 },
			inGameSkinInfo = new InGameSkinInfo { skinID = 10103, wingsID = 4 },
			publicInfo = new PlayerPublicInfo { name = "pub", grade = 12 },
			jackpotInfo = new JackpotInfo { jackpotLevel = 2, jackpotSugarBean = 1.5 },
			customRoomInfo = new InGameCustomRoomInfo { id = 8, maxNum = 20 },
		};

		BinaryPacket packet = LightMessageEncoder.PackMessage(sent);
		// A JSON message's packet uses ProtocalKind.Json as protocalID instead of a per-class id,
		// so the class has to be recoverable from the packet's data.
		Assert.Equal((ushort)ProtocalKind.Json, packet.protocalID);
		var got = LightMessageDecoder.UnPackMessage(packet) as CmdLogin;

		Assert.NotNull(got);
		// roleID 4000000001 is above int.MaxValue (2147483647), so it checks that uint fields keep
		// their full range through JSON.
		Assert.Equal(new object[] { "1.2.3", "key", "snake", true, 4000000001u, 77u, 9u, 1, 2, 5, 6, true, 3, "s", "k", "m", "b", "u", 10, 11 },
			new object[] { got.version, got.gameAuthKey, got.name, got.reconnect, got.roleID, got.time, got.followID, got.join, got.room, got.playMode,
				got.roomGradeId, got.useVoiceChat, got.teamOrderID, got.sugarInfoList, got.skillList, got.messSkillInfo, got.buffs, got.unionName,
				got.arenaWinCount, got.arenaLostCount });
		Assert.Equal(new[] { 1, 2, 3 }, got.arenaTargetCups);
		Assert.Equal(10103, got.inGameSkinInfo.skinID);
		Assert.Equal(4, got.inGameSkinInfo.wingsID);
		Assert.Equal("pub", got.publicInfo.name);
		Assert.Equal(12, got.publicInfo.grade);
		Assert.Equal(2, got.jackpotInfo.jackpotLevel);
		Assert.Equal(1.5, got.jackpotInfo.jackpotSugarBean);
		Assert.Equal(8, got.customRoomInfo.id);
		Assert.Equal(20, got.customRoomInfo.maxNum);
	}

	[Fact]
	public void HttpRequestFormCarriesCommonFields()
	{
		LocalPlayerDatabase.LoginInfo = new HttpResponseLogin { authKey = "auth-1", accountName = "acc", roleID = 123456u };
		LocalPlayerDatabase.LoginPlatformID = GameMessages.PlatformID.Tourist;

		// as GameHttpManager.SendRequest builds its POST
		ushort msgID;
		WWWForm form = LightMessageEncoder.PackMessageWWWForm(new HttpRequestSettings(), out msgID);

		var fields = new Dictionary<string, string>();
		// form.data is UTF-8 key=value pairs joined by '&' and URL-escaped, so splitting and
		// unescaping recovers each field.
		foreach (string pair in Encoding.UTF8.GetString(form.data).Split('&'))
		{
			string[] kv = pair.Split('=');
			fields[WWW.UnEscapeURL(kv[0])] = WWW.UnEscapeURL(kv[1]);
		}
		Assert.Equal(30044, msgID);
		Assert.Equal("30044", fields["msg_id"]);

		// The msg field is a JSON object holding the request plus fields the encoder adds.
		var msg = (IDictionary<string, object>)SimpleJson.SimpleJson.DeserializeObject(fields["msg"]);
		Assert.Equal("auth-1", msg["authKey"]);
		Assert.Equal("acc", msg["accountName"]);
		// Numbers are compared as text so the check does not depend on the numeric type the JSON
		// parser returns.
		Assert.Equal("123456", msg["roleID"].ToString());
		Assert.Equal(((int)GameMessages.PlatformID.Tourist).ToString(), msg["pfID"].ToString());
		Assert.Equal(VirtualUniqueDeviceID.ID, msg["deviceID"]);
		Assert.Equal(Application.identifier, msg["bundleIdentifier"]);
		Assert.Equal(Application.version, msg["version"]);
	}
}
