/*
 * Renders a thin splitter bar, optionally with a thumb icon, and sizes it across its orientation.
 * After the first render it imports a JavaScript module and hands it the bar's element through
 * "connect". The module reference is kept and disposed with the component. IsDragging adds a
 * "dragging" class and re-renders when it changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace PeltaTra.UI.Blazor
{
    public class Splitter : ComponentBase, IAsyncDisposable
    {
        [Parameter]
        public string Size { get; set; } = "6px";
        [Parameter]
        public Orientation Orientation { get; set; }
        [Parameter]
        public bool ShowThumb { get; set; }

        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        private IJSObjectReference jsModule;
        /// <summary>
        /// Filled by the capture in BuildRenderTree, so it is only usable after a render. That is
        /// why "connect" runs in OnAfterRenderAsync.
        /// </summary>
        private ElementReference ElementReference;
        private bool _isDragging;

        public bool IsDragging
        {
            get { return _isDragging; }
            set 
            {
                // Re-renders only on a real change, so setting the same value repeatedly does not
                // trigger renders.
                if (value != _isDragging)
                {
                    _isDragging = value;
                    StateHasChanged();
                }
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "Splitter " + GetCssClass());
            builder.AddAttribute(2, "style", GetCssStyle());
            builder.AddAttribute(3, "b-k5gtfogyly");
            builder.AddElementReferenceCapture(4, value => ElementReference = value);

            if (ShowThumb)
            {
                builder.AddMarkupContent(5, "<svg viewBox=\"0 0 20 5\" b-k5gtfogyly><g b-k5gtfogyly><path d=\"M20,2.5c-0,-1.38 -1.12,-2.5 -2.5,-2.5l-15,-0c-1.38,-0 -2.5,1.12 -2.5,2.5c0,1.38 1.12,2.5 2.5,2.5l15,-0c1.38,-0 2.5,-1.12 2.5,-2.5Z\" b-k5gtfogyly></path></g></svg>");
            }

            builder.CloseElement();
        }

        private string GetCssClass()
        {
            string css = "Splitter";

            // Vertical adds the "vertical" class; GetCssStyle then sets the width instead of the
            // height.
            if (Orientation == Orientation.Vertical)
                css += " vertical";

            if (IsDragging)
                css += " dragging";

            return css;
        }

        private string GetCssStyle()
        {
            string style = "";

            // Size sets the thickness: a height for Horizontal, and a width for every other
            // orientation. For example, the default gives "height: 6px".
            if (Orientation == Orientation.Horizontal)
                style += "height: " + Size;
            else
                style += "width: " + Size;

            return style;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The import and the "connect" call happen once per component instance, on the first
            // render only.
            if (firstRender)
            {
                jsModule = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/PeltaTra.UI.Blazor/Components/Splitter/Splitter.razor.js");
                await jsModule.InvokeAsync<object>("connect", ElementReference);
            }
            base.OnAfterRender(firstRender);
        }

        public async ValueTask DisposeAsync()
        {
            // The reference is still null if the component is disposed before the import finished,
            // and then nothing is released.
            if (jsModule != null)
                await jsModule.DisposeAsync();
        }
    }
}
