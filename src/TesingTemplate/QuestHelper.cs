/*
 * Finds a component of type T on an object or its children, including inactive ones, and pairs it
 * with the object's own CanvasGroup.
 */
using UnityEngine;

namespace TesingTemplate
{
    public class QuestHelper<T>
    {
        public T control;
        public CanvasGroup canvas;

        public QuestHelper(GameObject obj)
        {
            control = obj.GetComponentInChildren<T>(true);
            canvas = obj.GetComponent<CanvasGroup>();
        }
    }
}
