using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace TesingTemplate
{
	/// <summary>
	/// Random picks over lists and arrays.
	/// </summary>
	public static class ListExtensions
	{
		public static T GetRandom<T>(this IList<T> list)
		{
			return list[Random.Range(0, list.Count)];
		}

		/// <summary>
		/// Fisher–Yates, in place.
		/// </summary>
		public static void Shuffle<T>(this IList<T> list)
		{
			for (var i = list.Count - 1; i > 0; i--)
			{
				var j = Random.Range(0, i + 1);
				var tmp = list[i];
				list[i] = list[j];
				list[j] = tmp;
			}
		}

		/// <summary>
		/// Removes a random element and returns it.
		/// </summary>
		public static T PickRandom<T>(this List<T> list)
		{
			var i = Random.Range(0, list.Count);
			var item = list[i];
			list.RemoveAt(i);
			return item;
		}
	}
}
