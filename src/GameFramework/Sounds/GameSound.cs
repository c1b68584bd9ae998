using UnityEngine;

namespace GameFramework.Sounds
{
    /// <summary>
    /// Marks a string field as the name of a sound clip of Resources/Sounds.
    /// </summary>
    public class GameSound : PropertyAttribute
    {
    }
}
