/*
 * A UI Graphic with an empty mesh: it draws nothing but remains a Graphic for raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class SimpleGraphics : Graphic
{
	protected override void OnPopulateMesh(VertexHelper vh)
	{
	    vh.Clear();
	}
}
