namespace PeltaTra.UI;

/// <summary>
/// A node of the path shown by PathControl.
/// </summary>
public interface IPathTreeNode<T>
{
    string Text { get; }

    int ChildCount { get; }

    IEnumerable<T> Children { get; }
}
