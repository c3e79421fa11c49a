using UnityEngine.UI;

namespace LightUI
{
    public partial class UIDataScrollView
    {
        // The gap between two items along the scroll direction (a grid's spacing; none otherwise).
        private float GetLayoutSpacing()
        {
            GridLayoutGroup grid = m_LayoutGroup as GridLayoutGroup;
            if (grid == null)
                return 0f;
            return m_ScrollRect.vertical ? grid.spacing.y : grid.spacing.x;
        }
    }
}
