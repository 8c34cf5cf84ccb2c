/*
 * Renders a small div holding an hr that serves as a header divider, and hands that element to a
 * JavaScript module after the first render. The module is imported once, given the captured
 * element through setupHeaderDivider, and disposed with the component.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace PeltaTra.UI.Blazor;

public class HeaderDivider : ComponentBase, IAsyncDisposable
{
    private ElementReference _reference;
    private IJSObjectReference JsModule = default!;

    [Parameter]
    public EventCallback<int> OnResize { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "HeaderDivider");
        // Stops clicks on the divider from bubbling to handlers on enclosing elements.
        builder.AddEventStopPropagationAttribute(2, "onclick", true);
        builder.AddElementReferenceCapture(4, value =>
        {
            _reference = value;
        });
        builder.AddMarkupContent(5, "<hr>");
        builder.CloseElement();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The element reference becomes valid only after rendering, so the module is loaded and
        // set up once, on the first render.
        if (firstRender)
        {
            JsModule = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/PeltaTra.UI.Blazor/Components/NextGrid/HeaderDivider.razor.js");
            await JsModule.InvokeAsync<object>("setupHeaderDivider", _reference);
        }
        base.OnAfterRender(firstRender);
    }

    public async ValueTask DisposeAsync()
    {
        // The module is null if the component is disposed before the first render's import has
        // finished.
        if (JsModule != null)
            await JsModule.DisposeAsync();
    }
}
