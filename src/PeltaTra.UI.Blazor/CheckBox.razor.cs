using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Check box that reports its new state through OnChecked. Presses stay inside it, so a check box in
/// a list item does not also choose the item.
/// </summary>
public class CheckBox : ComponentBase
{
    [Parameter]
    public bool IsChecked { get; set; }
    [Parameter]
    public EventCallback<bool> OnChecked { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "checkbox");
        builder.AddAttribute(2, "class", "CheckBox");
        builder.AddAttribute(3, "checked", IsChecked);
        builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleChangeAsync));
        builder.AddEventStopPropagationAttribute(5, "onmousedown", true);
        builder.AddEventStopPropagationAttribute(6, "onmouseup", true);
        builder.CloseElement();
    }

    private async Task HandleChangeAsync(ChangeEventArgs eventArgs)
    {
        IsChecked = eventArgs.Value is true;
        await OnChecked.InvokeAsync(IsChecked);
    }
}
