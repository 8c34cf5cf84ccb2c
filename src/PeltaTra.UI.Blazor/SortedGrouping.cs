using System.Collections;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// A group of items under one key, kept in the order it was given.
/// </summary>
public class SortedGrouping<TKey, T> : IGrouping<TKey, T>
{
    private readonly List<T> _items;

    public SortedGrouping(TKey key, List<T> items)
    {
        Key = key;
        _items = items;
    }

    public TKey Key { get; }

    public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
