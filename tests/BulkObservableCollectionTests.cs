/*
 * Checks that a range add or remove raises a single Reset and that empty ranges raise nothing.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Google.Play.Games.PcDeveloper.Tool.ViewModels;
using Xunit;

namespace Google.Play.Games.PcDeveloper.Tool.Tests
{
    public class BulkObservableCollectionTests
    {
        [Fact]
        public void RangesRaiseOneResetAndEmptyRangesNone()
        {
            var collection = new BulkObservableCollection<int>();
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (_, e) => actions.Add(e.Action);

            collection.AddRange(new[] { 1, 2, 3 });
            // Removes 1 and 3 from 1, 2, 3, which leaves only 2.
            collection.RemoveRange(new[] { 1, 3 });
            collection.AddRange(new int[0]);
            collection.RemoveRange(new int[0]);

            // Two Resets, one for each non-empty call; the empty calls add none.
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset }, actions);
            Assert.Equal(new[] { 2 }, collection);
        }
    }
}
