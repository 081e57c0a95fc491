/*
 * Adds an AddRange extension that appends items to an ObservableCollection one at a time, so each
 * Add raises its own change notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Collections.ObjectModel
{
    public static class ObservableCollectionPlus
    {
        public static void AddRange<T>(this ObservableCollection<T> source, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                source.Add(item);
            }
        }
    }
}
