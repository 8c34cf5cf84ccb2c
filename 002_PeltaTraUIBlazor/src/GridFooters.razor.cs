using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Footer row with one cell per visible column, showing the column's FooterText.
/// </summary>
public class GridFooters<T> : ComponentBase
{
    [Parameter]
    public List<IGridColumn<T>> Columns { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tfoot");
        builder.OpenElement(1, "tr");
        builder.AddAttribute(2, "class", "GridFooters");
        foreach (var column in Columns.Where(column => column.Visible))
        {
            builder.OpenComponent<GridFooter>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(footer => footer.AddContent(5, column.FooterText)));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();
    }
}
