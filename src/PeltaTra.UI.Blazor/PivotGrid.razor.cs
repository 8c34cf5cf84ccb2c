/*
 * Grid that renders items through a Template and supplies CSS class names for cells, headers and
 * rows from column settings and the selected row index.
 */
using PeltaTra.UI;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace PeltaTra.UI.Blazor;

[CascadingTypeParameter(nameof(T))]
public partial class PivotGrid<T> : GridControl<T>
{
    [Parameter]
    public RenderFragment<T>? Template { get; set; }

    [Parameter]
    public int? SelectedRow { get; set; }

    public int RowCount { get; set; } = 3;

    public PivotGrid() : base() {
        Columns = new List<IGridColumn<T>>();
    }

    public string GetCellCssClass(int index) {
        // A column with no CellCssClass falls back to "Cell"; a set value replaces it rather than
        // being added to it.
        if (Columns[index].CellCssClass == null)
            return "Cell";
        else
            return Columns[index].CellCssClass ?? "";
    }

    public string GetHeaderCssClass(int index) {
        var result = "HeaderCell ";
        if (Columns[index].HeaderCssClass != null)
            result += Columns[index].HeaderCssClass;
        return result;
    }

    /// <summary>
    /// With SelectedRow 2, row 2 gets "Row Selected"; a null SelectedRow matches no row.
    /// </summary>
    public string GetRowCssClass(int index) {
        var result = "Row";
        if (index == SelectedRow)
            result += " Selected";
        return result;
    }


}
