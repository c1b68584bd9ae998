namespace GameFramework
{
    /// <summary>
    /// Marks an object that takes one of the tick phases of ComponentTick.
    /// </summary>
    public interface ITickable
    {
    }
}
