namespace GameFramework
{
    /// <summary>
    /// Modules implement this to receive their initial setup call.
    /// </summary>
    public interface IInit
    {
        /// <summary>
        /// Начальная инициализация модуля.
        /// </summary>
        void OnInit();
    }
}
