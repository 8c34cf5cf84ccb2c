/*
 * Renders a footer cell: a td with the fixed class BaseGridFooter around ChildContent, with no
 * other attributes, parameters or events.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor
{
    public class GridFooter : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "class", "BaseGridFooter");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}
