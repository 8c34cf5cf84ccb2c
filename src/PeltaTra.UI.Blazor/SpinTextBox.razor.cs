/*
 * Builds the spin box from an InplaceInput, an optional suffix and InputButton spin buttons. Typed
 * values and button steps both go through SetValueAsync, which stores the value and then reports
 * it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Number box with buttons that raise and lower the value by 1. The buttons follow the input, stacked
/// when Vertical, or take both sides of it when Start.
/// </summary>
public class SpinTextBox : ComponentBase
{
    [Parameter]
    public BorderStyle BorderStyle { get; set; }
    [Parameter]
    public SpinButtonsOrientation ButtonsOrientation { get; set; }
    [Parameter]
    public bool CondensedButtons { get; set; }
    [Parameter]
    public RenderFragment DecreaseTemplate { get; set; } = builder => builder.AddContent(0, "-");
    [Parameter]
    public RenderFragment IncreaseTemplate { get; set; } = builder => builder.AddContent(0, "+");
    [Parameter]
    public string Placeholder { get; set; }
    [Parameter]
    public string Suffix { get; set; }
    [Parameter]
    public double? Value { get; set; }
    [Parameter]
    public EventCallback<double?> ValueChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", GetCssClass());
        // For Start, the decrease button becomes the first child, before the input, while the
        // increase button stays in the SpinButtons div.
        if (ButtonsOrientation == SpinButtonsOrientation.Start)
            builder.AddContent(2, SpinButton(-1, DecreaseTemplate));
        builder.OpenComponent<InplaceInput<double?>>(3);
        builder.AddAttribute(4, "Placeholder", Placeholder);
        builder.AddAttribute(5, "Value", Value);
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<double?>(this, SetValueAsync));
        builder.CloseComponent();
        // The suffix span exists only when Suffix is non-null. An empty string still renders an
        // empty span.
        if (Suffix is not null)
        {
            builder.OpenElement(7, "span");
            builder.AddAttribute(8, "class", "Suffix");
            builder.AddContent(9, Suffix);
            builder.CloseElement();
        }
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "SpinButtons");
        builder.AddContent(12, SpinButton(1, IncreaseTemplate));
        // In the other layouts, the decrease button follows the increase button inside the same
        // div.
        if (ButtonsOrientation != SpinButtonsOrientation.Start)
            builder.AddContent(13, SpinButton(-1, DecreaseTemplate));
        builder.CloseElement();
        builder.CloseElement();
    }

    protected string GetCssClass()
        => new CssBuilder("SpinTextBox")
            .Add(ButtonsOrientation.ToCssClass())
            .Append("NoBorder", BorderStyle == BorderStyle.None)
            .Append("CondensedButtons", CondensedButtons)
            .ToString();

    /// <summary>
    /// An empty value counts as 0.
    /// </summary>
    private RenderFragment SpinButton(int step, RenderFragment content) => builder =>
    {
        builder.OpenComponent<InputButton>(0);
        // The step is added to the value current at click time. For example, Value 10 with step 1
        // gives 11, and a null Value with step -1 gives -1.
        builder.AddAttribute(1, "OnClick", EventCallback.Factory.Create(this, () => SetValueAsync((Value ?? 0) + step)));
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
    };

    private async Task SetValueAsync(double? value)
    {
        // Value is set locally before reporting, so the box shows the new number even when the
        // parent doesn't bind Value back.
        Value = value;
        await ValueChanged.InvokeAsync(value);
    }
}
