/*
 * Base component for in-place controls that renders its child content in a focusable div. Class,
 * style and tab index come from GetCssClass, the inherited GetStyle and TabIndex.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor
{
    public class InplaceControl<T> : CustomComponent
    {
        [Parameter]
        public RenderFragment ChildContent { set; get; }

        /// <summary>
        /// Subclasses override this to supply their own class name in place of the base one.
        /// </summary>
        protected virtual string GetCssClass()
        {
            return "InplaceControlBase";
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", GetCssClass());
            __builder.AddAttribute(2, "style", GetStyle());
            __builder.AddAttribute(3, "tabindex", TabIndex);
            __builder.AddAttribute(4, "b-1bdkgwdq4u");
            __builder.AddContent(5, ChildContent);
            __builder.CloseElement();
        }
    }
}
