/*
 * Base component for one wheel entry: UIRoll sets its alpha through the required CanvasGroup and
 * its scale through its RectTransform, and subclasses override SetDataInfo and Selectd to show the
 * data and selection state.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UIRollItem : MonoBehaviour
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public virtual void SetDataInfo(object info)
	{
	
	}

	public void SetOpacity(float opacity)
	{
		var canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.alpha = opacity;
	}

	public void SetScale(float scaleValue)
	{
		GetComponent<RectTransform>().localScale = new Vector3(scaleValue, scaleValue, 1.0f);
	}

	public void SetRotation(Quaternion value)
	{
		GetComponent<RectTransform>().localRotation = value;
	}

	public virtual void Selectd(bool isSelectd)
	{
	}
}
