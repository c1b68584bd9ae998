/*
 * State contract receiving start, update and end calls for a DraggedObject.
 */
namespace GameFramework.DragDrop
{
    public interface IDraggedObjectState
    {
        void Start(DraggedObject obj);
        void Update(DraggedObject obj);
        void End(DraggedObject obj);
    }
}
