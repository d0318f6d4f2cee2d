using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random lists of distinct numbers, in random order, for the game flow and the mini-games.
/// </summary>
public class MathX
{
	/// <summary>
	/// required distinct numbers taken from start to start + count - 1; (1,5,5) shuffles 1 to 5.
	/// </summary>
	public static List<int> GenrateTheRandomList(int start, int count, int required)
	{
		List<int> pool = new List<int>();
		for(int i = start; i < start + count; i++)
		{
			pool.Add(i);
		}
		return TakeRandom(pool, required);
	}
	
	/// <summary>
	/// required distinct numbers taken from 0 to max that are not in exclude.
	/// </summary>
	public static List<int> GenrateTheRandomListWithoutTheRequiredNumbers(int max, int required, List<int> exclude)
	{
		List<int> pool = new List<int>();
		for(int i = 0; i <= max; i++)
		{
			if(!exclude.Contains(i))
			{
				pool.Add(i);
			}
		}
		return TakeRandom(pool, required);
	}
	
	static List<int> TakeRandom(List<int> pool, int required)
	{
		List<int> list = new List<int>();
		while(list.Count < required && pool.Count > 0)
		{
			int index = Random.Range(0, pool.Count);
			list.Add(pool[index]);
			pool.RemoveAt(index);
		}
		return list;
	}
}
