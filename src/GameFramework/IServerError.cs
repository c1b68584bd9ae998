/*
 * Contract for an object that reports an error message as a string.
 */
namespace GameFramework
{
    public interface IServerError
    {
        string GetError();
    }
}
