/*
 * Shows a reward's name in m_Amount only when the amount is exactly 1 and the drop table has the
 * item; in every other case the label is left as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class GradeRewardSpecial : MonoBehaviour
{
	public Text m_Amount;

	public void SetInfo(int id, int num)
	{
		if (num == 1)
		{
			DropItem item = LocalResources.DropItemTable.Get(id);
			if (item != null)
			{
				m_Amount.gameObject.SetActive(true);
				m_Amount.text = item.Name;
			}
		}
	}
}
