/*
 * Wraps child content in a div that keeps its own clicks from bubbling up, and after the first
 * render links that div to a JavaScript module. The module gets a .NET reference to this component
 * and the element reference, and calls back through HandleClickOutside, which raises
 * OnClickOutside. The IsOpen class only appears after that link is made, through a second render
 * requested once "connect" has returned. DisposeAsync releases the .NET reference and the module
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace PeltaTra.UI.Blazor
{
    public class DropPanel : ComponentBase, IAsyncDisposable
    {
        private IJSObjectReference _javaScript;
        private DotNetObjectReference<DropPanel> _thisAsRef;

        private ElementReference _reference;

        private bool _isOpen;

        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> AdditionalAttributes { get; set; }

        [Parameter]
        public bool AddPadding { get; set; } = true;

        [Parameter]
        public EventCallback OnClickOutside { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddMultipleAttributes(1, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(AdditionalAttributes));
            // Clicks inside the panel stop here, so handlers on enclosing elements do not see them
            // as clicks elsewhere.
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder, 2, "onclick", true);
            __builder.AddAttribute(3, "class", GetCssClass());
            __builder.AddAttribute(4, "b-4ia522vjn1");
            // The captured reference only points at a real element after rendering, which is why
            // the script is connected in OnAfterRenderAsync and not earlier.
            __builder.AddElementReferenceCapture(5, delegate(global::Microsoft.AspNetCore.Components.ElementReference __value)
            {
                _reference = __value;
            }
            );
            __builder.AddContent(6, ChildContent);
            __builder.CloseElement();
        }

        private string GetCssClass()
        {
            // The padding class follows the AddPadding parameter, and the open class follows
            // _isOpen, which is set only after the script is connected.
            CssBuilder cssBuilder = new CssBuilder("DropPanel");
            cssBuilder.Add("AddPadding", () => AddPadding);
            cssBuilder.Add("IsOpen", () => _isOpen);
            return cssBuilder.ToString();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Importing the module and connecting happen once, because firstRender is true
                // only for the first render.
                _javaScript = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/PeltaTra.UI.Blazor/Components/TextBox/DropPanel.razor.js");
                _thisAsRef = DotNetObjectReference.Create(this);
                await _javaScript.InvokeAsync<object>("connect", _thisAsRef, _reference);
                // Setting the flag and calling StateHasChanged causes a second render that adds
                // the open class; on that render firstRender is false, so nothing is imported
                // again.
                _isOpen = true;
                StateHasChanged();
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// The script stops listening once the panel has left the page; the references are released
        /// here.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _thisAsRef?.Dispose();
            if (_javaScript != null)
                await _javaScript.DisposeAsync();
        }

        /// <summary>
        /// Invoked from the script through _thisAsRef; the event arguments are not read.
        /// </summary>
        [JSInvokable]
        public void HandleClickOutside(EventArgs e)
        {
            OnClickOutside.InvokeAsync();
        }
    }
}
