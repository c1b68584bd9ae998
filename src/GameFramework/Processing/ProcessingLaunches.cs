namespace GameFramework.Processing
{
    /// <summary>
    /// Kept by the core for the launches; nothing reads a launch count.
    /// </summary>
    public class ProcessingLaunches : IGlobal
    {
    }
}
