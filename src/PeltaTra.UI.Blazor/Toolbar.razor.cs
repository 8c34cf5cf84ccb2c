/*
 * Toolbar container: a div with the Toolbar class, the caller's inline Style and the child
 * content. The tests find tool buttons as its direct children.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

public class Toolbar : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public string Style { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "Toolbar");
        builder.AddAttribute(2, "style", Style);
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}
