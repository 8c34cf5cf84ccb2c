/*
 * Accepts a Group name and child content as parameters but renders no markup itself, so neither
 * appears.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

public class GridCellsLayout : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    }

    [Parameter]
    public string Group { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }
}
