/*
 * Puts the child content and the input inside a TextBoxPanel that receives Style. The input writes
 * each keystroke back into Value and raises ValueChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Text input, or a text area of LinesCount lines when Multiline, reporting each change as it is
/// typed. ChildContent is shown inside the frame before the input.
/// </summary>
public class TextBox : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public int LinesCount { get; set; } = 3;
    [Parameter]
    public bool Multiline { get; set; }
    [Parameter]
    public string Style { get; set; }
    [Parameter]
    public string Value { get; set; }
    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TextBoxPanel>(0);
        builder.AddAttribute(1, "Style", Style);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(panel =>
        {
            panel.AddContent(3, ChildContent);
            panel.OpenElement(4, Multiline ? "textarea" : "input");
            panel.AddAttribute(5, "class", "TextBox");
            // The rows attribute applies only to the text area, and type applies only to the
            // single-line input.
            if (Multiline)
                panel.AddAttribute(6, "rows", LinesCount);
            else
                panel.AddAttribute(7, "type", "text");
            panel.AddAttribute(8, "value", Value);
            // oninput fires on every keystroke rather than when focus leaves, so ValueChanged
            // fires for each change.
            panel.AddAttribute(9, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInputAsync));
            panel.CloseElement();
        }));
        builder.CloseComponent();
    }

    private async Task HandleInputAsync(ChangeEventArgs eventArgs)
    {
        // A missing event value becomes null. Value is updated before the callback, so the typed
        // text stays even when the parent doesn't bind it.
        Value = eventArgs.Value?.ToString();
        await ValueChanged.InvokeAsync(Value);
    }
}
