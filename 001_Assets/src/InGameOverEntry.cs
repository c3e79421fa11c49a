/*
 * On start, opens the lobby page of the first entry whose play mode matches the current one. If no
 * entry matches, nothing opens.
 */
using UnityEngine;

public class InGameOverEntry : MonoBehaviour
{
	public InGameOverEntryUI[] m_Entrys;

	private void Start()
	{
		for (int i = 0; i < this.m_Entrys.Length; i++)
		{
			if (this.m_Entrys[i] != null && this.m_Entrys[i].GamePlayMode == GameRuntimeMP.PlayMode)
			{
				UILobby.Current.GoToPage(this.m_Entrys[i].gameObject.GetComponent<UIPage>());
				break;
			}
		}
	}
}
