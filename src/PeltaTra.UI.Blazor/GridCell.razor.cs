/*
 * Renders one table cell as a td. Its class string is built from the selection, focus and edit
 * flags plus alignment and grid-line classes, and an optional min-height comes from Size. Mouse
 * down and click on the cell are passed on unchanged to the parent's OnMouseDown and OnClick
 * callbacks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace PeltaTra.UI.Blazor
{
    public class GridCell : ComponentBase
    {
        /// <summary>
        /// Collects any attributes the parent sets that match no parameter; they are spread onto
        /// the td.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> AdditionalAttributes { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public GridLines GridLines { get; set; }

        [Parameter]
        public HorizontalAlignment HorizontalAlignment { get; set; }

        [Parameter]
        public bool IsEditing { get; set; }

        [Parameter]
        public bool IsFocused { get; set; }

        [Parameter]
        public bool IsSelected { get; set; }

        [Parameter]
        public EventCallback<MouseEventArgs> OnMouseDown { get; set; }

        [Parameter]
        public EventCallback<MouseEventArgs> OnClick { get; set; }

        [Parameter]
        public string Size { get; set; }


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "class", "GridCell " + GetCssClass());
            builder.AddAttribute(2, "style", GetStyle());
            // Blazor keeps the last value for a repeated attribute name. A captured class or style
            // therefore replaces the computed one, while a captured onmousedown or onclick is
            // replaced by the handlers added after it.
            builder.AddMultipleAttributes(3, AdditionalAttributes);
            builder.AddAttribute(4, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, HandleMouseDown));
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
            builder.AddContent(6, ChildContent);
            builder.CloseElement();
        }

        /// <summary>
        /// Focus only shows on a selected cell. IsSelected with IsFocused gives "IsSelected
        /// IsFocused" ahead of the alignment and grid-line classes, while IsFocused alone adds
        /// nothing.
        /// </summary>
        protected string GetCssClass()
        {
            var cssClass = "";
            if (IsSelected)
            {
                cssClass += "IsSelected";
                if (IsFocused)
                {
                    cssClass += " IsFocused";
                }
            }
            if (IsEditing)
            {
                cssClass += " IsEditing";
            }
            cssClass += " " + HorizontalAlignment.ToCssClass();
            cssClass += " " + GridLines.ToCssClass();

            return cssClass;
        }

        /// <summary>
        /// A null Size gives no style; Size "40px" gives "min-height: 40px".
        /// </summary>
        private string GetStyle() => Size switch
        {
            null => "",
            _ => "min-height: " + Size
        };

        protected async Task HandleMouseDown(MouseEventArgs eventArgs) => await OnMouseDown.InvokeAsync(eventArgs);

        protected async Task HandleClick(MouseEventArgs eventArgs) => await OnClick.InvokeAsync(eventArgs);
    }
}
