namespace GameFramework
{
    /// <summary>
    /// Objects of the core that are kept when the scene changes.
    /// </summary>
    public interface IGlobal
    {
    }
}
