/*
 * Batches change notifications for bulk adds and removes. A private flag makes OnCollectionChanged
 * drop each per-item event, then one Reset event follows the loop, so a bound view rebuilds once
 * rather than once per item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Google.Play.Games.PcDeveloper.Tool.ViewModels
{
    public class BulkObservableCollection<T> : ObservableCollection<T>
    {
        private bool _suppressNotification;

        public BulkObservableCollection()
            : base()
        {
        }

        public BulkObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            // A null or empty sequence returns before the flag is set, so no Reset is raised for
            // it.
            if (items == null || !items.Any()) return;

            _suppressNotification = true;
            foreach (var item in items)
            {
                Add(item);
            }
            // The flag is cleared before the Reset is raised, or the override would swallow the
            // Reset too; adding three items gives listeners one Reset instead of three Add events.
            _suppressNotification = false;

            // Notify at once for better performance
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            if (items == null || !items.Any()) return;

            _suppressNotification = true;
            foreach (var item in items)
            {
                Remove(item);
            }
            _suppressNotification = false;

            // Notify at once for better performance
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
