namespace GameFramework.Processing
{
    /// <summary>
    /// A global object the core creates at start and keeps across scene changes.
    /// </summary>
    public class ProcessingLaunches : IGlobal
    {
    }
}
