using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Base of the grid layouts. A layout declared inside a NextGrid registers with it and renders
/// nothing; the grid renders a copy of the active one with the columns and items.
/// </summary>
public abstract class BaseGridLayout<T> : ComponentBase
{
    private IReadOnlyDictionary<string, object> _parameters;

    [CascadingParameter]
    internal NextGrid<T> Grid { get; set; }

    [Parameter]
    public bool AutoAdd { get; set; } = true;
    [Parameter]
    public List<IGridColumn<T>> Columns { get; set; }
    [Parameter]
    public GridLines GridLines { get; set; }
    [Parameter]
    public ICollection<T> ItemsSource { get; set; }

    protected GridControl<T> InplaceParent => Grid;

    protected GridControl<T> SelectionControl => Grid;

    public virtual bool GetIsColVisible(int colIndex) => Columns[colIndex].Visible;

    protected bool GetIsSelected(int colIndex, T item) => Grid.IsCellSelected(colIndex, item);

    protected Task HandleCellClick(int colIndex, T item, MouseEventArgs e) => Grid.SelectAsync(colIndex, item, e);

    protected object GetCellText(IGridColumn<T> column, T item)
        => column.DataField is null ? null : item.GetPropValue(column.DataField);

    protected override void OnInitialized() => Grid?.AddLayout(this);

    /// <summary>
    /// The grid renders its copy of a declared layout before the layout takes new values from its
    /// owner, so a declared layout given new values has the grid render the copy again.
    /// </summary>
    public override Task SetParametersAsync(ParameterView parameters)
    {
        var values = parameters.ToDictionary();
        if (AutoAdd && _parameters is not null && values.Any(value => !Equals(_parameters.GetValueOrDefault(value.Key), value.Value)))
            Grid?.Refresh();
        _parameters = values;
        return base.SetParametersAsync(parameters);
    }
}
