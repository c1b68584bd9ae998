using UnityEngine;

namespace GameFramework.Attributes
{
    /// <summary>
    /// Shows the members of a nested class or object field under the foldout of the given group.
    /// </summary>
    public class FoldoutGroupClass : PropertyAttribute
    {
        public readonly string Group;

        public FoldoutGroupClass(string group)
        {
            Group = group;
        }
    }
}
