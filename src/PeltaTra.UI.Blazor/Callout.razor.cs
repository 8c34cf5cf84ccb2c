using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Floating panel whose arrow points at its owner, shown while IsOpen. AnchorLocation Bottom places
/// it below the owner, Left to the owner's right with the arrow on its left side.
/// </summary>
public class Callout : ComponentBase
{
    [Parameter]
    public AnchorLocation AnchorLocation { get; set; }
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public bool IsOpen { get; set; }
    [Parameter]
    public string Style { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!IsOpen)
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "Callout " + AnchorLocation.ToCssClass());
        builder.AddAttribute(2, "style", Style);
        builder.AddMarkupContent(3, "<div class=\"CalloutArrow\"></div>");
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}
