/*
 * Tests the list and array extensions for random picking, shuffling, shuffling only items marked
 * shufflable, and finding or grouping repeated values. Each test checks counts, value ranges and
 * that no element is lost or duplicated, rather than exact random output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SelectExtensionTests
{
    /// <summary>
    /// Test element whose flag decides whether Shuffle_Shufflable may move it.
    /// </summary>
    class Item : IShufflable
    {
        public int id;
        public bool shufflable;
        public bool IsShufflable() => shufflable;
    }

    [Fact]
    public void RandomListsHoldExactlyTheAskedNumberWithoutRepeats()
    {
        var source = Enumerable.Range(0, 10).ToList();
        for (int n = 0; n <= 12; n++)
        {
            var picked = source.GetRandomList(n);
            // For n of 11 and 12 the result is capped at the source size of 10.
            Assert.Equal(Math.Min(n, 10), picked.Count);
            Assert.Equal(picked.Count, picked.Distinct().Count());
        }
        // Because source[i] equals i, values 0 to 3 show the picks come only from the first four
        // elements.
        Assert.All(source.GetRandomList(3, 4), x => Assert.InRange(x, 0, 3));
        Assert.Equal(10, source.ToArray().GetRandomList(50).Count);
        var chosen = source.GetRandomList(4, out var remain);
        // Chosen and remaining items together must give back every source element exactly once.
        Assert.Equal(source, chosen.Concat(remain).OrderBy(x => x));
    }

    [Fact]
    public void RandomItemsComeFromTheRange()
    {
        var source = Enumerable.Range(0, 10).ToList();
        for (int i = 0; i < 50; i++)
        {
            Assert.InRange(source.GetRandomItem(), 0, 9);
            Assert.InRange(source.GetRandomItem(3), 0, 2);
            // A limit of 20 is larger than the array, yet picks stay within its ten values.
            Assert.InRange(source.ToArray().GetRandomItem(20), 0, 9);
        }
        Assert.Throws<ArgumentOutOfRangeException>(() => new List<int>().GetRandomItem());
    }

    [Fact]
    public void ShufflesKeepEveryElement()
    {
        var list = Enumerable.Range(0, 20).ToList();
        var array = list.ToArray();
        list.Shuffle();
        array.Shuffle();
        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(x => x));
        Assert.Equal(Enumerable.Range(0, 20), array.OrderBy(x => x));
    }

    [Fact]
    public void ShuffleShufflableLeavesTheOthersInPlace()
    {
        // Ids 0, 3, …, 27 are not shufflable.
        var items = Enumerable.Range(0, 30).Select(i => new Item { id = i, shufflable = i % 3 != 0 }).ToList();
        var array = items.ToArray();
        items.Shuffle_Shufflable();
        array.Shuffle_Shufflable();
        foreach (var shuffled in new[] { items.ToArray(), array })
        {
            for (int i = 0; i < 30; i += 3)
                Assert.Equal(i, shuffled[i].id);
            Assert.Equal(Enumerable.Range(0, 30), shuffled.Select(x => x.id).OrderBy(x => x));
        }
    }

    [Fact]
    public void RepeatedItemsAreFoundAndGrouped()
    {
        var source = new List<int> { 3, 1, 3, 2, 3, 1 };
        // 3 occurs three times and 1 twice, so the extra copies give 1, 3, 3 in sorted order.
        Assert.Equal(new[] { 1, 3, 3 }, source.FindRepeatItems());
        var groups = source.CombineRepeatItems();
        // Groups come sorted by value: [1,1], [2], [3,3,3].
        Assert.Equal(new[] { 2, 1, 3 }, groups.Select(g => g.Count));
        Assert.Equal(new[] { 1, 2, 3 }, groups.Select(g => g[0]));
        // Grouping leaves the source order untouched.
        Assert.Equal(new[] { 3, 1, 3, 2, 3, 1 }, source);
        Assert.Throws<ArgumentOutOfRangeException>(() => new List<int>().FindRepeatItems());
        Assert.Throws<ArgumentOutOfRangeException>(() => new List<int>().CombineRepeatItems());
    }
}
