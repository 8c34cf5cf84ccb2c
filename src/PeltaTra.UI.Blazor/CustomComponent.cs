using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Base of the components that take an inline style and a tab index from their owner.
/// </summary>
public abstract class CustomComponent : ComponentBase
{
    [Parameter]
    public string Style { get; set; }

    [Parameter]
    public int TabIndex { get; set; }

    protected virtual string GetStyle() => Style ?? "";
}
