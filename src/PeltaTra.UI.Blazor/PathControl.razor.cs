using PeltaTra.UI;
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

public partial class PathControl<T> : ComponentBase where T : IPathTreeNode<T>
{
    /// <summary>
    /// Nodes in order; each renders a button, plus a drop-down toggle when it has children.
    /// </summary>
    [Parameter]
    public IEnumerable<T>? Path { get; set; }

    [Parameter]
    public T? Selected { get; set; }

    [Parameter]
    public EventCallback<T> SelectedChanged { get; set; }

    /// <summary>
    /// The node whose child list is open, or default when none is; only one list is open at a
    /// time.
    /// </summary>
    private T? _openNode;
    private T? _selected;

    private bool IsOpen(T node) => EqualityComparer<T>.Default.Equals(_openNode, node);

    private void HandleOpenClick(T node) {
        _openNode = IsOpen(node) ? default : node;
    }

    private async Task HandleNodeClickAsync(T node) {
        _selected = node;
        _openNode = default;

        await SelectedChanged.InvokeAsync(_selected);
    }


    protected override void OnInitialized() {
        _selected = Selected;
        base.OnInitialized();
    }
}
