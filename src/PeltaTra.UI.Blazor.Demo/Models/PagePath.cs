using PeltaTra.UI;

namespace PeltaTra.UI.Blazor.Demo.Models;

/// <summary>
/// One step of a path, with the pages that lie below it.
/// </summary>
public class PagePath : IPathTreeNode<PagePath>
{
    public string Text { get; set; } = "";
    public List<PagePath> Children { get; set; } = new();
    public int ChildCount => Children.Count;

    IEnumerable<PagePath> IPathTreeNode<PagePath>.Children => Children;
}
