using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Declares one column of the grid it is placed in; it renders nothing itself and registers with the
/// grid when it starts.
/// </summary>
public class GridColumn<TItem, TValue> : ComponentBase, IGridColumn<TItem>
{
    [CascadingParameter]
    internal GridControl<TItem> Grid { get; set; }

    [Parameter]
    public bool AutoSize { get; set; }
    [Parameter]
    public bool CanEdit { get; set; }
    [Parameter]
    public bool CanGroupBy { get; set; }
    [Parameter]
    public string CellCssClass { get; set; }
    [Parameter]
    public RenderFragment<TItem> CellTemplate { get; set; }
    /// <summary>
    /// Name of the item property shown in the cell when there is no CellTemplate.
    /// </summary>
    [Parameter]
    public string DataField { get; set; }
    [Parameter]
    public RenderFragment<TItem> EditingTemplate { get; set; }
    [Parameter]
    public string FooterText { get; set; }
    [Parameter]
    public Func<TItem, TValue> GetEditValue { get; set; }
    [Parameter]
    public string HeaderCssClass { get; set; }
    [Parameter]
    public string HeaderText { get; set; }
    [Parameter]
    public RenderFragment<string> HeaderTemplate { get; set; }
    [Parameter]
    public HorizontalAlignment HorizontalAlignment { get; set; }
    [Parameter]
    public Action<TItem, TValue> SetEditValue { get; set; }
    [Parameter]
    public bool ShowHeader { get; set; } = true;
    [Parameter]
    public string Size { get; set; }
    [Parameter]
    public bool Visible { get; set; } = true;

    public bool IsSorted { get; private set; }

    public SortDirection SortDirection { get; set; }

    public void SetSorted(bool isSorted) => IsSorted = isSorted;

    public void SetValue(TItem item, object value) => SetEditValue?.Invoke(item, (TValue)value);

    protected override void OnInitialized() => Grid?.AddColumn(this);
}
