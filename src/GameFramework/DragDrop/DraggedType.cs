/*
 * Two ways a dragged object can be driven: Transform or Rigidbody.
 */
namespace GameFramework.DragDrop
{
    public enum DraggedType
    {
        Transform,
        Rigidbody
    }
}
