/*
 * Renders one HTML button whose type, CSS classes and disabled state come from its parameters, and
 * sends clicks to HandleClickAsync, which can flip IsChecked before it invokes OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

public class Button : ComponentBase
{
    [Parameter]
    public bool AutoCheck { get; set; }
    [Parameter]
    public ButtonType ButtonType { get; set; }
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public bool Disabled { get; set; }
    [Parameter]
    public bool IsChecked { get; set; }
    [Parameter]
    public EventCallback OnClick { get; set; }
    [Parameter]
    public bool Primary { get; set; }
    [Parameter]
    public bool Rounded { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        // Any ButtonType other than Submit renders as type "button", so by default the button does
        // not submit an enclosing form.
        builder.AddAttribute(1, "type", ButtonType == ButtonType.Submit ? "submit" : "button");
        builder.AddAttribute(2, "class", GetCssClass());
        // Blazor leaves out a boolean attribute whose value is false, so disabled appears in the
        // markup only when Disabled is true.
        builder.AddAttribute(3, "disabled", Disabled);
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }

    /// <summary>
    /// The class list always starts with "ButtonBase Button"; Primary, IsChecked and Rounded decide
    /// the extra names passed to CssBuilder.
    /// </summary>
    protected string GetCssClass()
        => new CssBuilder("ButtonBase Button")
            .Append("Primary", Primary)
            .Append("IsChecked", IsChecked)
            .Append("Rounded", Rounded)
            .ToString();

    /// <summary>
    /// A disabled button does nothing; with AutoCheck the checked state flips before OnClick runs.
    /// </summary>
    private async Task HandleClickAsync()
    {
        if (Disabled)
            return;
        if (AutoCheck)
            IsChecked = !IsChecked;
        await OnClick.InvokeAsync();
    }
}
