/*
 * Renders a button with role switch and an aria-checked state, so assistive tools read it as a
 * switch. The IsChecked class drives its look, and IsChecked is its only state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// On/off switch; each click flips IsChecked and reports it through IsCheckedChanged.
/// </summary>
public class Toggle : ComponentBase
{
    [Parameter]
    public bool IsChecked { get; set; }
    [Parameter]
    public EventCallback<bool> IsCheckedChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "role", "switch");
        builder.AddAttribute(3, "class", new CssBuilder("ToggleSwitch").Append("IsChecked", IsChecked).ToString());
        // aria-checked takes the strings true or false, not a bare attribute.
        builder.AddAttribute(4, "aria-checked", IsChecked ? "true" : "false");
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
        builder.AddMarkupContent(6, "<span class=\"Knob\"></span>");
        builder.CloseElement();
    }

    private async Task HandleClickAsync()
    {
        // IsChecked is flipped locally first, so the switch changes even if the parent ignores the
        // callback.
        IsChecked = !IsChecked;
        await IsCheckedChanged.InvokeAsync(IsChecked);
    }
}
