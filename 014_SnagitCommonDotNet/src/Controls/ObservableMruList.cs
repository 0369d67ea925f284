using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SnagitCommonDotNet.Controls
{
    public class ObservableMruList<T> : ObservableCollection<T>
    {
        private readonly IEqualityComparer<T> _itemComparer;
        private readonly int _maxSize = -1;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ObservableMruList()
        {
        }

        /// <summary>
        /// Constructor that copies an existing collection
        /// </summary>
        public ObservableMruList(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Constructor that copies an existing list
        /// </summary>
        public ObservableMruList(List<T> list)
            : base(list)
        { }

        /// <summary>
        /// Constructor to specify maximum number of items in the list
        /// </summary>
        public ObservableMruList(int maxSize, IEqualityComparer<T> itemComparer = null)
        {
            _maxSize = maxSize;
            _itemComparer = itemComparer;
        }

        public ObservableMruList(IEnumerable<T> collection, int maxSize, IEqualityComparer<T> itemComparer = null)
            : base(collection)
        {
            _maxSize = maxSize;
            _itemComparer = itemComparer;
            RemoveOverflow();
        }

        public ObservableMruList(List<T> list, int maxSize, IEqualityComparer<T> itemComparer = null)
            : base(list)
        {
            _maxSize = maxSize;
            _itemComparer = itemComparer;
            RemoveOverflow();
        }

        /// <summary>
        /// Max number of items in the list
        /// </summary>
        public int MaxSize => _maxSize;

        /// <summary>
        /// Adds an item to the list.
        /// If the item exists in the list, the item is moved to the top of the list.
        /// If the item does not exist in the list, the item is added to the top of the list.
        /// If there are more items in the list than the specified max, the list will be popped first.
        /// </summary>
        public void Add(T item)
        {
            int itemIndex = IndexOf(item);

            if (itemIndex < 0)
            {
                Insert(0, item);
            }
            else if (itemIndex > 0)
            {
                Move(itemIndex, 0);
            }

            RemoveOverflow();
        }

        public new bool Contains(T item)
        {
            return this.Contains(item, _itemComparer);
        }

        public new int IndexOf(T item)
        {
            int index = -1;
            if (_itemComparer != null)
            {
                for (int i = 0; i < Count; i++)
                {
                    if (_itemComparer.Equals(item, this[i]))
                    {
                        index = i;
                        break;
                    }
                }
            }
            else
            {
                index = base.IndexOf(item);
            }

            return index;
        }

        public new bool Remove(T item)
        {
            bool removed = false;

            int loc = IndexOf(item);
            if (loc > -1)
            {
                RemoveAt(loc);
                removed = true;
            }

            return removed;
        }

        private void RemoveOverflow()
        {
            if (MaxSize > 0)
            {
                while (Count > MaxSize)
                {
                    RemoveAt(Count - 1);
                }
            }
        }
    }
}
