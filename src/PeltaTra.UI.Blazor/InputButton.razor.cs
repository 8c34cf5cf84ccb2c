/*
 * Renders a plain button that raises OnClick and keeps its mouse and keyboard events to itself, so
 * surrounding handlers and the browser's default actions are not triggered.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor
{
    public class InputButton : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public EventCallback OnClick { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "button");
            __builder.AddAttribute(1, "class", "InputButtonBase InputButton");
            // OnClick is raised without the mouse event arguments.
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
            // Click, mousedown and mouseup stop at the button, so parent handlers, such as a panel
            // that closes on outside clicks, never receive them.
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 3, "onclick", true);
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 4, "onmousedown", true);
            // Preventing the default mousedown action keeps the browser from moving focus to the
            // button, so focus can stay where it was.
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder, 5, "onmousedown", true);
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 6, "onmouseup", true);
            // Key presses on the button have their browser default action suppressed.
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder, 7, "onkeydown", true);
            // A plain button, so inside a form it submits nothing.
            __builder.AddAttribute(8, "type", "button");
            __builder.AddAttribute(9, "b-hgysxgcnb4");
            __builder.AddContent(10, ChildContent);
            __builder.CloseElement();
        }
    }
}
