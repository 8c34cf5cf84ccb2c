/*
 * Wraps whatever child content it is given in a single pre element, so the caller's text keeps its
 * whitespace and line breaks when shown.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Components
{
    public class Code : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "pre");
            builder.AddContent(1, ChildContent);
            builder.CloseElement();
        }
    }
}
