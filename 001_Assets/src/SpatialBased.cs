/*
 * Base for items stored by ID and 2D position in SpatialItemContainer.
 */
using UnityEngine;

public abstract class SpatialBased
{
    public abstract uint ID { get; }

    public abstract Vector2 Position { get; }

}
