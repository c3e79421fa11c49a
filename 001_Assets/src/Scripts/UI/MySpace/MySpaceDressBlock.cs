/*
 * Fills one named group of dress items. It sets the title and object name, clones the hidden item
 * template once per skin id through the batching helper, and gives each clone its skin id and the
 * player info. An empty id list hides the block.
 */
using UnityEngine;
using GameMessages;
using UnityEngine.UI;

public class MySpaceDressBlock : UIMaskItem {
	#region member
	public Text m_NameText;
	public UIBlockBatching m_BlockBatching;
	public MySpaceDressItem m_ItemPrefab;
	#endregion

	#region unity callback
	void Awake()
	{
		if (m_ItemPrefab != null)
			m_ItemPrefab.gameObject.SetActive (false);
	}
	#endregion

	public void SetInfos(int[] skinIds, HttpResponsePlayerInfo playerInfo, string blockName = "")
	{
		if (m_NameText != null)
		{
			m_NameText.text = blockName;
		}
		gameObject.name = blockName;
		if (skinIds.Length > 0)
		{
			m_BlockBatching.Arrange (skinIds.Length, m_ItemPrefab.gameObject);

			for (int i = 0; i < skinIds.Length; ++i) {
					// The active objects are read at the same index as skinIds, so Arrange must
					// have produced at least skinIds.Length of them.
					m_BlockBatching.m_ActiveObjects [i].GetComponent<MySpaceDressItem> ().SetInfo (skinIds [i], playerInfo);
			}
		} else {
			this.gameObject.SetActive(false);
		}
	}
}
