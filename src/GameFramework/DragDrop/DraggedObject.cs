using UnityEngine;

namespace GameFramework.DragDrop
{
    /// <summary>
    /// An object that can be dragged.
    /// </summary>
    public class DraggedObject : MonoBehaviour
    {
    }
}
