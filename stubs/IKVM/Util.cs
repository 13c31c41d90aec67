// Stand-in for the Java class library's java.util (with concurrent, locks and logging) as IKVM
// presents it: only what the payment-terminal driver calls, done on the .NET base library.
using System;
using System.Collections.Generic;
using System.Linq;

namespace java.util
{
    public interface Iterator
    {
        bool hasNext();

        object next();

        void remove();
    }

    /// <summary>
    /// Only forward iteration and remove are offered here, while Java's ListIterator can also walk
    /// backwards, give indexes, and add and set elements.
    /// </summary>
    public interface ListIterator : Iterator
    {
    }

    public interface Collection
    {
        int size();

        bool isEmpty();

        bool add(object element);

        bool contains(object element);

        bool remove(object element);

        void clear();

        Iterator iterator();

        object[] toArray();
    }

    public interface List : Collection
    {
        object get(int index);

        object set(int index, object element);

        object remove(int index);

        int indexOf(object element);

        ListIterator listIterator();

        ListIterator listIterator(int index);

        List subList(int fromIndex, int toIndex);
    }

    public interface Map
    {
        int size();

        bool isEmpty();

        bool containsKey(object key);

        object get(object key);

        object put(object key, object value);

        object remove(object key);
    }

    /// <summary>A list on a .NET list, with Java's equality of elements.</summary>
    [Serializable]
    public abstract class AbstractList : java.lang.Object, List
    {
        protected readonly List<object> Items = new List<object>();

        public int size()
        {
            return Items.Count;
        }

        public bool isEmpty()
        {
            return Items.Count == 0;
        }

        public bool add(object element)
        {
            Items.Add(element);
            return true;
        }

        public void add(int index, object element)
        {
            CheckPosition(index);
            Items.Insert(index, element);
        }

        public bool contains(object element)
        {
            return indexOf(element) >= 0;
        }

        public int indexOf(object element)
        {
            return Items.FindIndex(item => Equals(item, element));
        }

        public bool remove(object element)
        {
            var index = indexOf(element);
            if (index < 0)
                return false;
            Items.RemoveAt(index);
            return true;
        }

        public object remove(int index)
        {
            CheckIndex(index);
            var element = Items[index];
            Items.RemoveAt(index);
            return element;
        }

        public void clear()
        {
            Items.Clear();
        }

        public object get(int index)
        {
            CheckIndex(index);
            return Items[index];
        }

        public object set(int index, object element)
        {
            CheckIndex(index);
            var old = Items[index];
            Items[index] = element;
            return old;
        }

        public object[] toArray()
        {
            return Items.ToArray();
        }

        public Iterator iterator()
        {
            return new ItemIterator(this, 0);
        }

        public ListIterator listIterator()
        {
            return new ItemIterator(this, 0);
        }

        public ListIterator listIterator(int index)
        {
            CheckPosition(index);
            return new ItemIterator(this, index);
        }

        /// <summary>A view of the range: clearing it removes the range from this list.</summary>
        public List subList(int fromIndex, int toIndex)
        {
            if (fromIndex < 0 || toIndex > Items.Count || fromIndex > toIndex)
                throw new IndexOutOfBoundsException("fromIndex: " + fromIndex + ", toIndex: " + toIndex);
            return new SubList(this, fromIndex, toIndex);
        }

        public override string toString()
        {
            return "[" + string.Join(", ", Items.Select(java.lang.String.valueOf)) + "]";
        }

        protected void CheckIndex(int index)
        {
            if (index < 0 || index >= Items.Count)
                throw new IndexOutOfBoundsException("Index: " + index + ", Size: " + Items.Count);
        }

        private void CheckPosition(int index)
        {
            if (index < 0 || index > Items.Count)
                throw new IndexOutOfBoundsException("Index: " + index + ", Size: " + Items.Count);
        }

        protected object Take(int index)
        {
            if (Items.Count == 0)
                throw new NoSuchElementException();
            var element = Items[index];
            Items.RemoveAt(index);
            return element;
        }

        /// <summary>
        /// The iterator does not check for changes made outside its own remove(). It simply reads
        /// by index over the shifted items, unlike Java's list iterators, which throw
        /// ConcurrentModificationException.
        /// </summary>
        private sealed class ItemIterator : ListIterator
        {
            private readonly AbstractList _list;
            private int _cursor;
            private int _last = -1;

            public ItemIterator(AbstractList list, int cursor)
            {
                _list = list;
                _cursor = cursor;
            }

            public bool hasNext()
            {
                return _cursor < _list.Items.Count;
            }

            public object next()
            {
                if (!hasNext())
                    throw new NoSuchElementException();
                _last = _cursor;
                return _list.Items[_cursor++];
            }

            public void remove()
            {
                if (_last < 0)
                    throw new java.lang.IllegalStateException();
                _list.Items.RemoveAt(_last);
                if (_last < _cursor)
                    _cursor--;
                _last = -1;
            }
        }
    }

    /// <summary>A range of an AbstractList, read and cleared through the list itself.</summary>
    internal sealed class SubList : AbstractList, List
    {
        private readonly AbstractList _parent;
        private readonly int _from;

        public SubList(AbstractList parent, int from, int to)
        {
            _parent = parent;
            _from = from;
            // The range is copied when the view is made, so later changes to either list are not
            // seen by the other. Of the writes, only clear() reaches the parent, unlike Java's
            // subList, which reads and writes through and fails once the parent changes size.
            Items.AddRange(parent.toArray().Skip(from).Take(to - from));
        }

        /// <summary>
        /// SubList lists List again so that calls through List reach this clear() rather than the
        /// inherited one; a call through an AbstractList reference clears only the copy. Each
        /// removal at _from shifts the next item down to _from, so range 2..5 removes index 2 three
        /// times.
        /// </summary>
        public new void clear()
        {
            for (var i = 0; i < Items.Count; i++)
                _parent.remove(_from);
            Items.Clear();
        }
    }

    [Serializable]
    public class ArrayList : AbstractList
    {
        public ArrayList()
        {
        }

        /// <summary>
        /// The capacity is ignored and a negative one is accepted, unlike Java's ArrayList, which
        /// throws IllegalArgumentException.
        /// </summary>
        public ArrayList(int capacity)
        {
        }
    }

    [Serializable]
    public class LinkedList : AbstractList
    {
        public void addFirst(object element)
        {
            Items.Insert(0, element);
        }

        public void addLast(object element)
        {
            Items.Add(element);
        }

        public object removeFirst()
        {
            return Take(0);
        }
    }

    /// <summary>Java's ArrayDeque; like Java's, it refuses null elements.</summary>
    [Serializable]
    public class ArrayDeque : LinkedList
    {
        public ArrayDeque()
        {
        }

        public ArrayDeque(int capacity)
        {
        }

        /// <summary>
        /// The null check only applies through an ArrayDeque reference. add through List,
        /// Collection or LinkedList, and addFirst and addLast, still take null, unlike Java's
        /// ArrayDeque, which refuses null on every insert and is not a List at all.
        /// </summary>
        public new bool add(object element)
        {
            if (element == null)
                throw new java.lang.NullPointerException();
            return base.add(element);
        }
    }

    [Serializable]
    public class HashMap : java.lang.Object, Map
    {
        private readonly Dictionary<object, object> _entries = new Dictionary<object, object>();
        private bool _hasNullKey;
        private object _nullValue;

        public int size()
        {
            return _entries.Count + (_hasNullKey ? 1 : 0);
        }

        public bool isEmpty()
        {
            return size() == 0;
        }

        public bool containsKey(object key)
        {
            return key == null ? _hasNullKey : _entries.ContainsKey(key);
        }

        public object get(object key)
        {
            if (key == null)
                return _nullValue;
            return _entries.TryGetValue(key, out var value) ? value : null;
        }

        public object put(object key, object value)
        {
            var old = get(key);
            if (key == null)
            {
                _hasNullKey = true;
                _nullValue = value;
            }
            else
            {
                _entries[key] = value;
            }
            return old;
        }

        public object remove(object key)
        {
            var old = get(key);
            if (key == null)
            {
                _hasNullKey = false;
                _nullValue = null;
            }
            else
            {
                _entries.Remove(key);
            }
            return old;
        }
    }

    public static class Arrays
    {
        public static bool equals(byte[] a, byte[] b)
        {
            if (ReferenceEquals(a, b))
                return true;
            return a != null && b != null && a.SequenceEqual(b);
        }

        /// <summary>Java's hash of a byte array: 31 * h + each signed byte.</summary>
        public static int hashCode(byte[] a)
        {
            if (a == null)
                return 0;
            var hash = 1;
            foreach (var b in a)
                hash = unchecked(31 * hash + (sbyte)b);
            return hash;
        }

        public static byte[] copyOfRange(byte[] original, int from, int to)
        {
            if (from < 0 || from > original.Length)
                throw new java.lang.ArrayIndexOutOfBoundsException();
            if (from > to)
                throw new java.lang.IllegalArgumentException(from + " > " + to);
            var copy = new byte[to - from];
            Array.Copy(original, from, copy, 0, Math.Min(original.Length - from, copy.Length));
            return copy;
        }
    }

    [Serializable]
    public class Date : java.lang.Object
    {
        private long _millis;

        public Date()
            : this(java.lang.System.currentTimeMillis())
        {
        }

        public Date(long millis)
        {
            _millis = millis;
        }

        public virtual long getTime()
        {
            return _millis;
        }

        protected DateTime ToLocal()
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(_millis).LocalDateTime;
        }

        public override string toString()
        {
            // Java's Date prints the time-zone abbreviation between the time and the year, and
            // this stub leaves it out.
            return ToLocal().ToString("ddd MMM dd HH:mm:ss yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        public override bool equals(object obj)
        {
            return obj is Date other && other.getTime() == getTime();
        }

        public override int hashCode()
        {
            return (int)_millis ^ (int)(_millis >> 32);
        }
    }

    [Serializable]
    public class IndexOutOfBoundsException : java.lang.RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
        protected IndexOutOfBoundsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        protected NoSuchElementException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}

namespace java.util.concurrent
{
    public sealed class TimeUnit : java.lang.Enum
    {
        private readonly long _nanos;

        private TimeUnit(string name, int ordinal, long nanos)
            : base(name, ordinal)
        {
            _nanos = nanos;
        }

        public static TimeUnit SECONDS { get; } = new TimeUnit("SECONDS", 3, 1000000000L);

        public long toNanos(long duration)
        {
            return Scale(duration, _nanos);
        }

        /// <summary>Saturates at the long range, as Java's TimeUnit does.</summary>
        private static long Scale(long duration, long factor)
        {
            if (duration > long.MaxValue / factor)
                return long.MaxValue;
            if (duration < long.MinValue / factor)
                return long.MinValue;
            return duration * factor;
        }
    }
}

namespace java.util.concurrent.locks
{
    public interface Lock
    {
        void @lock();

        void unlock();
    }

    public class ReentrantLock : java.lang.Object, Lock
    {
        private readonly object _monitor = new object();

        public void @lock()
        {
            System.Threading.Monitor.Enter(_monitor);
        }

        public void unlock()
        {
            if (!System.Threading.Monitor.IsEntered(_monitor))
                throw new IllegalMonitorStateException();
            System.Threading.Monitor.Exit(_monitor);
        }
    }

    /// <summary>
    /// This class sits in java.util.concurrent.locks here, whereas Java's
    /// IllegalMonitorStateException is java.lang's, so a handler for the java.lang type would not
    /// catch it.
    /// </summary>
    [Serializable]
    public class IllegalMonitorStateException : java.lang.RuntimeException
    {
        public IllegalMonitorStateException() { }
        protected IllegalMonitorStateException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}

namespace java.util.logging
{
    public sealed class Level : java.lang.Object
    {
        private readonly string _name;

        private Level(string name, int value)
        {
            _name = name;
            Value = value;
        }

        internal int Value { get; }

        public static readonly Level SEVERE = new Level("SEVERE", 1000);
        public static readonly Level WARNING = new Level("WARNING", 900);
        public static readonly Level INFO = new Level("INFO", 800);

        public string getName()
        {
            return _name;
        }

        public override string toString()
        {
            return _name;
        }
    }

    /// <summary>
    /// A named logger; as Java's default console handler does, records from INFO up go to the
    /// error output.
    /// </summary>
    public sealed class Logger : java.lang.Object
    {
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Logger> Loggers = new System.Collections.Concurrent.ConcurrentDictionary<string, Logger>();

        private readonly string _name;
        private Level _level = Level.INFO;

        private Logger(string name)
        {
            _name = name;
        }

        public static Logger getLogger(string name)
        {
            return Loggers.GetOrAdd(name, n => new Logger(n));
        }

        public static Logger getLogger(string name, ikvm.@internal.CallerID callerId)
        {
            return getLogger(name);
        }

        public string getName()
        {
            return _name;
        }

        public bool isLoggable(Level level)
        {
            return level.Value >= _level.Value;
        }

        public void log(Level level, string message)
        {
            if (isLoggable(level))
                Console.Error.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {_name}{Environment.NewLine}{level}: {message}");
        }

        public void log(Level level, string message, Exception thrown)
        {
            log(level, message + Environment.NewLine + thrown);
        }
    }
}
