/*
 * On every show, all pooled buttons are returned and then one is taken per configured app and
 * filled from that entry.
 */
using GameFramework;
using GameFramework.Attributes;
using GameFramework.UI;
using UnityEngine;

namespace TesingTemplate
{
	public class ScreenMoreGames : ScreenCustomBase
	{
		[SerializeField]
		private GameObjectPool pool;

		protected override void OnShow()
		{
			base.OnShow();

			pool.ReleaseAll();
			var config = Game.Get<GameConfig>();
			foreach (var item in config.MoreApps)
			{
				var button = pool.Get<MoreGamesButton>();
				button.Set(item);
			}
		}
	}
}
