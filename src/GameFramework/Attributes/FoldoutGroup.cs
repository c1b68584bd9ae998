using UnityEngine;

namespace GameFramework.Attributes
{
    /// <summary>
    /// Shows the field in the inspector under the foldout of the given group.
    /// </summary>
    public class FoldoutGroup : PropertyAttribute
    {
        public readonly string Group;

        public FoldoutGroup(string group)
        {
            Group = group;
        }
    }
}
