/*
 * Renders the Items collection as a stack of toasts. A close click removes that item in place from
 * the same collection and then hands the collection back through ItemsChanged.
 */
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// One toast per item, each with a close button that removes its item.
/// </summary>
public class Toast<TItem> : ComponentBase
{
    [Parameter]
    public ObservableCollection<TItem> Items { get; set; }
    [Parameter]
    public EventCallback<ObservableCollection<TItem>> ItemsChanged { get; set; }
    [Parameter]
    public RenderFragment<TItem> ToastTemplate { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "Toasts");
        // A null Items renders an empty container.
        foreach (var item in Items ?? new())
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "Toast");
            // Keying by the item keeps each toast's elements tied to its item when another toast
            // is removed. Items must be distinct, because Blazor rejects duplicate keys among
            // siblings.
            builder.SetKey(item);
            builder.AddContent(4, ToastTemplate?.Invoke(item));
            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "type", "button");
            builder.AddAttribute(7, "class", "CloseToast");
            builder.AddAttribute(8, "title", "Close");
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CloseAsync(item)));
            builder.AddContent(10, "×");
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task CloseAsync(TItem item)
    {
        // Remove changes the caller's own collection and drops only the first equal item.
        Items.Remove(item);
        await ItemsChanged.InvokeAsync(Items);
    }
}
