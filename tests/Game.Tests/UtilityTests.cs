/*
 * Checks three utilities against shipped data: table loading through GameSettings, XML lookup in
 * the SDK configs resource, and a QuickLZ compress and decompress round trip.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class UtilityTests
{
	// The game settings as the lobby scene sets them: each table field names the file under
	// Resources/Tables that shares its name (m_GoodsTable: Tables/GoodsTable).
	[Fact]
	public void ReLoadLocalResourcesLoadsTheShippedTables()
	{
		var go = new GameObject("GameSettings");
		go.SetActive(false);
		var settings = go.AddComponent<GameSettings>();
		// Every public DynamicTextAsset field gets the path Tables/ plus its name without the
		// first two characters, so m_GoodsTable reads Tables/GoodsTable.
		foreach (FieldInfo field in typeof(GameSettings).GetFields())
		{
			if (field.FieldType == typeof(DynamicTextAsset))
				field.SetValue(settings, new DynamicTextAsset { m_Path = "Tables/" + field.Name.Substring(2) });
		}

		settings.ReLoadLocalResources();

		Assert.Equal("Tips invalid name", Localization.TipsInvalidName);
		GoodsInfo monthCard = LocalResources.GoodsTable.Get(200001);
		Assert.NotNull(monthCard);
		Assert.Equal(GameMessages.ModuleType.WEEKMONTH_CARD, monthCard.ModuleType);
		Assert.Equal(4.99f, monthCard.Price);
	}

	[Fact]
	public void XmlItemFindsTheMiAppIdInSDKConfigs()
	{
		TextAsset xmlText = Resources.Load<TextAsset>("SDKConfigs");
		XmlItem rootItem = new XmlItem(xmlText.text);
		XmlItem mi = rootItem.FindWithNameAttribute(MiAdapter.Name);

		Assert.Equal("2882303761500000001", mi.FindTextWithTag("appId"));
	}

	[Fact]
	public void QuickLZOutputDecompressesToItsInput()
	{
		var random = new System.Random(7);
		var voice = new byte[50000];
		for (int i = 0; i < voice.Length; i++)
			voice[i] = random.Next(4) == 0 ? (byte)random.Next(256) : (byte)(i / 16 % 9);

		byte[] compressed = QuickLZ.compress(voice, 3);

		Assert.True(compressed.Length < voice.Length);
		Assert.Equal(voice, QuickLZ.decompress(compressed));
	}
}
