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
    /// One open flag for the whole control, so toggling one drop-down opens every node's child
    /// list.
    /// </summary>
    private bool _open;
    private T? _selected;

    private void HandleOpenClick() {
        _open = !_open;
    }

    private async Task HandleNodeClickAsync(T node) {
        _selected = node;
        _open = false;

        await SelectedChanged.InvokeAsync(_selected);
    }


    protected override void OnInitialized() {
        _selected = Selected;
        base.OnInitialized();
    }
}
