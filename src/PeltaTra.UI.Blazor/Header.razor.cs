/*
 * Renders a div with class Header that holds the caller's child content in an inner div, followed
 * by a CollapseButton given no parameters. It keeps no state of its own and re-renders from
 * ChildContent alone.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.RenderTree;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

public class Header : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // <div class="Header">
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "Header");
        __builder.AddAttribute(2, "b-4ef7vknsr0");
        {
            // <div>
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "b-4ef7vknsr0");
            {
                // @ChildContent
                __builder.AddContent(5, ChildContent);
            }
            // </div>
            __builder.CloseElement();
            __builder.AddMarkupContent(6, "\r\n    ");

            // <CollapseButton />
            __builder.OpenComponent<CollapseButton>(7);
            __builder.CloseComponent();
        }
        // </div>
        __builder.CloseElement();
    }

    /// <summary>
    /// When ChildContent is null the inner div is still rendered but left empty, and the
    /// CollapseButton appears either way.
    /// </summary>
    [Parameter]
    public RenderFragment ChildContent { get; set; }
}
