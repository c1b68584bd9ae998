/*
 * Exposes press and release events, each passing the Transform that was hit.
 */
using UnityEngine;

namespace GameFramework.DragDrop
{
    public interface IDraggedEvents
    {
        event OnDraggedHit OnHitDown;
        event OnDraggedHit OnHitUp;
    }

    public delegate void OnDraggedHit(Transform hit);
}
