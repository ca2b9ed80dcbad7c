/*
 * Random-selection helpers as extensions on lists and arrays: sampling several distinct items,
 * picking one item, shuffling in place (optionally only the items that report IsShufflable), and
 * sorting to find or group equal items. All randomness comes from UnityEngine.Random.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// 几率筛选功能
/// </summary>
public static class SelectExtension
{
    #region 不可重复的随机列表

    /// <summary>
    /// This is selection sampling. Walking from the last item down, each item is taken with
    /// probability still-needed ÷ still-left, so exactly num distinct items return when num ≤
    /// Count, in reverse index order. For example, with 4 items and num 2 the last item has a 2/4
    /// chance, and once only as many items remain as are needed the rate reaches 1. If num exceeds
    /// Count, every item is returned.
    /// </summary>
    public static List<T> GetRandomList<T>(this List<T> source, int num)
    {
        List<T> listresult = new List<T>();
        for (int i = source.Count; i > 0; i--)
        {
            if (num > 0)
            {
                float rate = (float)num / i;
                // Random.value can return 1, so the <= makes a rate of exactly 1 certain.
                if (UnityEngine.Random.value <= rate)
                {
                    listresult.Add(source[i - 1]);
                    num--;
                }
            }
        }
        return listresult;
    }

    public static List<T> GetRandomList<T>(this List<T> source, int num, int range)
    {
        // Only the first range items are candidates; range is clamped to Count, and a range of
        // zero or less returns an empty list.
        range = range > source.Count ? source.Count : range;
        List<T> listresult = new List<T>();
        for (int i = range; i > 0; i--)
        {
            if (num > 0)
            {
                float rate = (float)num / i;
                if (UnityEngine.Random.value <= rate)
                {
                    listresult.Add(source[i - 1]);
                    num--;
                }
            }
        }
        return listresult;
    }

    public static List<T> GetRandomList<T>(this T[] source, int num)
    {
        List<T> listresult = new List<T>();
        for (int i = source.Length; i > 0; i--)
        {
            if (num > 0)
            {
                float rate = (float)num / i;
                if (UnityEngine.Random.value <= rate)
                {
                    listresult.Add(source[i - 1]);
                    num--;
                }
            }
        }
        return listresult;
    }

    /// <summary>
    /// Items not taken, including all those after num reaches zero, go to remain in reverse index
    /// order, so the result and remain together hold each item once.
    /// </summary>
    public static List<T> GetRandomList<T>(this List<T> source, int num, out List<T> remain)
    {
        List<T> listresult = new List<T>();
        remain = new List<T>();
        for (int i = source.Count; i > 0; i--)
        {
            if (num > 0)
            {
                float rate = (float)num / i;
                if (UnityEngine.Random.value <= rate)
                {
                    listresult.Add(source[i - 1]);
                    num--;
                }
                else remain.Add(source[i - 1]);
            }
            else remain.Add(source[i - 1]);
        }
        return listresult;
    }


    #endregion
    #region 完全随机选取

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so index falls in 0..Count-1.
    /// </summary>
    public static T GetRandomItem<T>(this List<T> source)
    {
        int index = UnityEngine.Random.Range(0, source.Count);
        return source[index];
    }

    public static T GetRandomItem<T>(this List<T> source, int range)
    {
        range = range > source.Count ? source.Count : range;
        int index = UnityEngine.Random.Range(0, range);
        return source[index];
    }

    public static T GetRandomItem<T>(this T[] source)
    {
        int index = UnityEngine.Random.Range(0, source.Length);
        return source[index];
    }

    public static T GetRandomItem<T>(this T[] source, int range)
    {
        range = range > source.Length ? source.Length : range;
        int index = UnityEngine.Random.Range(0, range);
        return source[index];
    }

    #endregion
    #region 随机重排

    /// <summary>
    /// Fisher–Yates: from the end, each slot swaps with a random slot at or below it, and the i + 1
    /// bound lets an item stay put, so every order is equally likely.
    /// </summary>
    public static void Shuffle<T>(this List<T> source)
    {
        T temp;
        int ri = 0;
        for (int i = source.Count - 1; i > 0; i--)
        {
            temp = source[i];
            ri = UnityEngine.Random.Range(0, i + 1);
            source[i] = source[ri];
            source[ri] = temp;
        }
    }

    public static void Shuffle<T>(this T[] source)
    {
        T temp;
        int ri = 0;
        for (int i = source.Length - 1; i > 0; i--)
        {
            temp = source[i];
            ri = UnityEngine.Random.Range(0, i + 1);
            source[i] = source[ri];
            source[ri] = temp;
        }
    }

    /// <summary>
    /// Non-shufflable items keep their positions, while shufflable ones are permuted among their
    /// own slots. The second pass checks source[i] before overwriting it, so it sees the original
    /// item and refills each slot in order from the list of its own kind; [A, x, B, C] with x fixed
    /// can become [C, x, A, B].
    /// </summary>
    public static void Shuffle_Shufflable<T>(this List<T> source) where T : IShufflable
    {
        List<T> shufflableItems = new List<T>();
        List<T> unshufflableItems = new List<T>();
        for (int i = 0; i < source.Count; i++)
        {
            if (source[i].IsShufflable())
                shufflableItems.Add(source[i]);
            else unshufflableItems.Add(source[i]);
        }
        Shuffle(shufflableItems);
        int shufflableindex = 0, unshufflableindex = 0;
        for (int i = 0; i < source.Count; i++)
        {
            if (source[i].IsShufflable())
            {
                source[i] = shufflableItems[shufflableindex];
                shufflableindex++;
            }
            else
            {
                source[i] = unshufflableItems[unshufflableindex];
                unshufflableindex++;
            }
        }
    }
    public static void Shuffle_Shufflable<T>(this T[] source) where T : IShufflable
    {
        List<T> shufflableItems = new List<T>();
        List<T> unshufflableItems = new List<T>();
        for (int i = 0; i < source.Length; i++)
        {
            if (source[i].IsShufflable())
                shufflableItems.Add(source[i]);
            else unshufflableItems.Add(source[i]);
        }
        Shuffle(shufflableItems);
        int shufflableindex = 0, unshufflableindex = 0;
        for (int i = 0; i < source.Length; i++)
        {
            if (source[i].IsShufflable())
            {
                source[i] = shufflableItems[shufflableindex];
                shufflableindex++;
            }
            else
            {
                source[i] = unshufflableItems[unshufflableindex];
                unshufflableindex++;
            }
        }
    }

    #endregion
    #region 排序并找出重复项

    /// <summary>
    /// Returns one entry per extra copy. After sorting, the backward walk removes each item not
    /// Equal to its predecessor, and then the first item is dropped. For example, [3, 1, 3, 2, 1,
    /// 3] sorts to [1, 1, 2, 3, 3, 3] and yields [1, 3, 3]. Walking backward leaves index i - 1
    /// untouched by the removals.
    /// </summary>
    public static List<T> FindRepeatItems<T>(this List<T> source) where T : IComparable<T>
    {
        List<T> tempsource = new List<T>();
        for (int i = 0; i < source.Count; i++)
        {
            tempsource.Add(source[i]);
        }
        tempsource.Sort();
        for (int i = tempsource.Count - 1; i > 0; i--)
        {
            if (!tempsource[i].Equals(tempsource[i - 1]))
                tempsource.RemoveAt(i);
        }
        tempsource.RemoveAt(0);
        return tempsource;
    }

    /// <summary>
    /// Groups equal items into runs of the sorted copy, starting a new group whenever CompareTo
    /// differs from the previous item, so [3, 1, 3, 2] gives [[1], [2], [3, 3]]. The first sorted
    /// item seeds the first group, so the list must hold at least one item.
    /// </summary>
    public static List<List<T>> CombineRepeatItems<T>(this List<T> source) where T : IComparable<T>
    {
        List<List<T>> resultlist = new List<List<T>>();
        List<T> tempsource = new List<T>();
        for (int i = 0; i < source.Count; i++)
        {
            tempsource.Add(source[i]);
        }
        tempsource.Sort();
        List<T> subresult = new List<T>();
        resultlist.Add(subresult);
        subresult.Add(tempsource[0]);
        for (int i = 1; i < tempsource.Count; i++)
        {
            if (tempsource[i].CompareTo(tempsource[i - 1]) != 0)
            {
                subresult = new List<T>();
                resultlist.Add(subresult);
            }
            subresult.Add(tempsource[i]);
        }
        return resultlist;
    }
    #endregion
}
