// Stand-in for UnityEngine.UI.BaseMeshEffect: the base of the effects that change a Graphic's mesh (nothing is drawn here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
	}
}
