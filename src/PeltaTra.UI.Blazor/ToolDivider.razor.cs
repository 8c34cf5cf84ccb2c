/*
 * Renders one empty div with the ToolDivider class to separate toolbar items.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

public class ToolDivider : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
        => builder.AddMarkupContent(0, "<div class=\"ToolDivider\"></div>");
}
