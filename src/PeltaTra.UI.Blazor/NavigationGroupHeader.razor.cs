/*
 * Renders a navigation group's header as a clickable div around ChildContent, passing clicks
 * straight to OnClick and marking the expanded state in its class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;


namespace PeltaTra.UI.Blazor
{
    public class NavigationGroupHeader : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public bool IsExpanded { get; set; }

        [Parameter]
        public EventCallback OnClick { get; set; }


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", GetCssClass());
            // OnClick is wrapped as a mouse handler; the mouse event data is not passed on.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
            builder.AddContent(3, ChildContent);
            builder.CloseElement();
        }

        /// <summary>
        /// IsExpanded true gives "NavigationGroupHeader expanded", otherwise just
        /// "NavigationGroupHeader".
        /// </summary>
        private string GetCssClass()
        {
            var cssClass = "NavigationGroupHeader";
            if (IsExpanded)
            {
                cssClass += " expanded";
            }
            return cssClass;
        }
    }
}
