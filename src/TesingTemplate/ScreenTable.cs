/*
 * On every show, pooled rows are released and one row is added per configured word matching the
 * session complexity. Complexity 0 lists every word.
 */
using GameFramework.Attributes;
using GameFramework;
using GameFramework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace TesingTemplate
{
    public class ScreenTable : ScreenCustomBase
    {
        [SerializeField]
        private GameObjectPool pool;

        protected override void OnShow()
        {
            pool.ReleaseAll();
            var config = Game.Get<GameConfig>();
            int c = Game.Get<GameSession>().Complexity;
            foreach (var w in config.Words)
            {
                if (w.Complexity == c || c==0)
                {
                    var item = pool.Get<TableItem>();
                    item.word = w;
                }
            }
        }
    }
}
