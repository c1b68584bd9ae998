using GameFramework;
using GameFramework.Ads;
using GameFramework.Core;
using GameFramework.Sounds;

namespace TesingTemplate
{
	/// <summary>
	/// The game's core: adds the session and puts the real ads and sound modules in their slots.
	/// </summary>
	public class GameCoreCustom : GameCore
	{
		protected override void Setup()
		{
			Add<GameSession>();
			Game.Ads = Add<GameModuleAds>();
			Game.Sound = Add<GameModuleSound>();
		}
	}
}
