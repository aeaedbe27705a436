using System;
using System.Collections;
using System.Collections.Generic;

namespace VALRORIO.Utils
{
    /// <summary>
    /// Array-backed list used by the battle loops. A slot can be nulled with SetNull while the
    /// array is walked by Foreach; Compact closes the holes afterwards, so indices stay valid
    /// during the walk. Foreach, ForeachBreak and the enumerator skip null slots.
    /// </summary>
    public class CompactArray<T> : IEnumerable<T> where T : class
    {
        private T[] items;
        private int count;
        private readonly int capacity;

        public CompactArray()
            : this(-1)
        {
        }

        /// <summary>
        /// A positive capacity is a hard limit that IsFull reports; a negative one means no limit.
        /// </summary>
        public CompactArray(int capacity)
        {
            this.capacity = capacity;
            this.items = new T[capacity > 0 ? capacity : 4];
        }

        public int Count
        {
            get { return this.count; }
        }

        /// <summary>
        /// True when no slot holds a value; nulled slots that are not compacted yet do not count.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                for (int i = 0; i < this.count; i++)
                {
                    if (this.items[i] != null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool IsFull
        {
            get { return this.capacity > 0 && this.count >= this.capacity; }
        }

        /// <summary>
        /// The first value that is not null, or null.
        /// </summary>
        public T First
        {
            get
            {
                for (int i = 0; i < this.count; i++)
                {
                    if (this.items[i] != null)
                    {
                        return this.items[i];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Null for an index past the end, so Get(0) of an empty array is null.
        /// </summary>
        public T Get(int index)
        {
            if (index < 0 || index >= this.count)
            {
                return null;
            }
            return this.items[index];
        }

        public void Set(int index, T item)
        {
            if (index < 0 || index >= this.count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            this.items[index] = item;
        }

        public void Add(T item)
        {
            if (this.count == this.items.Length)
            {
                Array.Resize(ref this.items, this.items.Length * 2);
            }
            this.items[this.count++] = item;
        }

        public void AddRange(IEnumerable<T> range)
        {
            if (range != null)
            {
                foreach (T item in range)
                {
                    this.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes the first value equal to item and shifts the rest down, keeping their order.
        /// </summary>
        public bool Remove(T item)
        {
            int index = this.IndexOf(item);
            if (index >= 0)
            {
                this.RemoveAt(index);
                return true;
            }
            return false;
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= this.count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            this.count--;
            if (index < this.count)
            {
                Array.Copy(this.items, index + 1, this.items, index, this.count - index);
            }
            this.items[this.count] = null;
        }

        public void SetNull(int index)
        {
            this.Set(index, null);
        }

        /// <summary>
        /// Drops the nulled slots, keeping the order of the remaining values.
        /// </summary>
        public void Compact()
        {
            int j = 0;
            for (int i = 0; i < this.count; i++)
            {
                if (this.items[i] != null)
                {
                    this.items[j++] = this.items[i];
                }
            }
            for (int i = j; i < this.count; i++)
            {
                this.items[i] = null;
            }
            this.count = j;
        }

        public void Clear()
        {
            Array.Clear(this.items, 0, this.count);
            this.count = 0;
        }

        /// <summary>
        /// Compares with Equals, so a type that overrides it (Halo) is matched by value.
        /// </summary>
        public bool Contains(T item)
        {
            return this.IndexOf(item) >= 0;
        }

        /// <summary>
        /// Compares by reference only.
        /// </summary>
        public bool ContainsStrict(T item)
        {
            return this.IndexOfStrict(item) >= 0;
        }

        public int IndexOfStrict(T item)
        {
            for (int i = 0; i < this.count; i++)
            {
                if (ReferenceEquals(this.items[i], item))
                {
                    return i;
                }
            }
            return -1;
        }

        private int IndexOf(T item)
        {
            for (int i = 0; i < this.count; i++)
            {
                if (this.items[i] != null && this.items[i].Equals(item))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The first value of type U, or null.
        /// </summary>
        public U TryGet<U>() where U : class, T
        {
            for (int i = 0; i < this.count; i++)
            {
                U found = this.items[i] as U;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts in place; the array must hold no nulled slots.
        /// </summary>
        public void Sort(IComparer<T> comparer)
        {
            Array.Sort(this.items, 0, this.count, comparer);
        }

        /// <summary>
        /// Calls action for each value. The count is read on every step, so values added during
        /// the walk are visited too.
        /// </summary>
        public void Foreach(Action<T> action)
        {
            for (int i = 0; i < this.count; i++)
            {
                T item = this.items[i];
                if (item != null)
                {
                    action(item);
                }
            }
        }

        /// <summary>
        /// Like Foreach, also passing the slot index, which SetNull takes.
        /// </summary>
        public void Foreach(Action<T, int> action)
        {
            for (int i = 0; i < this.count; i++)
            {
                T item = this.items[i];
                if (item != null)
                {
                    action(item, i);
                }
            }
        }

        /// <summary>
        /// Stops at the first value for which func returns true.
        /// </summary>
        public void ForeachBreak(Func<T, bool> func)
        {
            for (int i = 0; i < this.count; i++)
            {
                T item = this.items[i];
                if (item != null && func(item))
                {
                    return;
                }
            }
        }

        public void ForeachBreak(Func<T, int, bool> func)
        {
            for (int i = 0; i < this.count; i++)
            {
                T item = this.items[i];
                if (item != null && func(item, i))
                {
                    return;
                }
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < this.count; i++)
            {
                if (this.items[i] != null)
                {
                    yield return this.items[i];
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
