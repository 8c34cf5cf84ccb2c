/*
 * Wraps its child content in a div with the NavigationItem class. It keeps no state and adds
 * nothing else.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

public class NavigationItem : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "NavigationItem");
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}
