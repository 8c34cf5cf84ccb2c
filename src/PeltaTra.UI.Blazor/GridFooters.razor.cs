/*
 * Renders the grid's tfoot row. It asks the cascaded IGridCellsControl which columns are visible,
 * so the footer cells line up with the columns the grid shows.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Footer row with one cell per column the grid shows cells for, showing the column's FooterText.
/// </summary>
public class GridFooters<T> : ComponentBase
{
    [CascadingParameter]
    internal IGridCellsControl<T> GridControl { get; set; }

    [Parameter]
    public List<IGridColumn<T>> Columns { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tfoot");
        builder.OpenElement(1, "tr");
        builder.AddAttribute(2, "class", "GridFooters");
        // Columns and GridControl must both be set before rendering. The filter keeps the original
        // column order.
        foreach (var column in Columns.Where(GridControl.GetIsColVisible))
        {
            builder.OpenComponent<GridFooter>(3);
            // Each iteration's column is captured in its own fragment, so every footer cell shows
            // the text of its own column.
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(footer => footer.AddContent(5, column.FooterText)));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();
    }
}
