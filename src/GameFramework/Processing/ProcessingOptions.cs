using GameFramework.Sounds;

namespace GameFramework.Processing
{
    /// <summary>
    /// Keeps the sound module muted in line with the player options.
    /// </summary>
    public class ProcessingOptions : ITick, IGlobal
    {
        public void OnTick()
        {
            Game.Get<GameModuleSound>()?.SetMute(Game.Options.SoundMute, Game.Options.MusicMute);
        }
    }
}
