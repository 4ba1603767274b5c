// Stand-in for the host's collection types (VL.Lib.Collections): the immutable Spread and its builder.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VL.Lib.Collections
{
    /// <summary>An immutable list.</summary>
    public sealed class Spread<T> : IReadOnlyList<T>
    {
        public static readonly Spread<T> Empty = new Spread<T>(Array.Empty<T>());

        readonly T[] items;

        internal Spread(T[] items) => this.items = items;

        internal ReadOnlySpan<T> Items => items;

        public T this[int index] => items[index];

        public int Count => items.Length;

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Collects items into a Spread; it keeps them until cleared.</summary>
    public sealed class SpreadBuilder<T>
    {
        readonly List<T> items;

        public SpreadBuilder() => items = new List<T>();

        public SpreadBuilder(int capacity) => items = new List<T>(capacity);

        public void Add(T item) => items.Add(item);

        public void Clear() => items.Clear();

        public Spread<T> ToSpread() => items.Count == 0 ? Spread<T>.Empty : new Spread<T>(items.ToArray());
    }
}
