/*
 * Draws integers from the half-open range min to max in random order, with no repeats until the
 * whole range is used. The constructor fills a list; Get removes a random entry; an empty list is
 * either refilled or reported as null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Common
{
	public class RandomIntNoOverlapContainer
	{
		int minNum;
		int maxNum;

		List<int> container = new List<int> ();

		public RandomIntNoOverlapContainer (int min, int max)
		{
			minNum = min;
			maxNum = max;
			// Only the constructor rejects min >= max; Reset(int, int) does not check its
			// arguments.
			if (min >= max)
			{
				throw new UnityException ("constracter parameter is not valid.");
			}
			container.Clear ();
			ContainerAddRange (minNum, maxNum);
		}

		public void Reset ()
		{
			container.Clear ();
			ContainerAddRange (minNum, maxNum);
		}

		public void Reset (int min, int max)
		{
			minNum = min;
			maxNum = max;
			Reset ();
		}

		public int? Get (bool isEmptyReload = true)
		{
			if (container.Count == 0)
			{
				if (isEmptyReload)
				{
					Reset ();
				}
				else
				{
					return null;
				}
			}

			// The int overload of Random.Range excludes its upper bound, so index is always valid.
			// For example, min 3 and max 6 yield 3, 4 and 5, each exactly once.
			var index = Random.Range (0, container.Count);
			var number = container[index];
			container.RemoveAt (index);
			return number;
		}

		void ContainerAddRange (int min, int max)
		{
			for (var i = min; i < max; i++)
			{
				container.Add (i);
			}
		}
	}
}
