using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// A grid column as the grids, their headers, footers and layouts see it.
/// </summary>
public interface IGridColumn<T>
{
    bool AutoSize { get; }
    bool CanEdit { get; }
    bool CanGroupBy { get; }
    string CellCssClass { get; }
    RenderFragment<T> CellTemplate { get; }
    string DataField { get; }
    RenderFragment<T> EditingTemplate { get; }
    string FooterText { get; }
    string HeaderCssClass { get; }
    string HeaderText { get; }
    RenderFragment<string> HeaderTemplate { get; }
    HorizontalAlignment HorizontalAlignment { get; }
    bool IsSorted { get; }
    bool ShowHeader { get; }
    string Size { get; }
    SortDirection SortDirection { get; set; }
    bool Visible { get; }

    void SetSorted(bool isSorted);

    /// <summary>
    /// Writes an edited value into the item, as the column's SetEditValue does.
    /// </summary>
    void SetValue(T item, object value);
}
