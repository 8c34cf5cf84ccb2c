/*
 * Operations that grid parts call on their grid: grouping, sorting and column visibility.
 */
namespace PeltaTra.UI.Blazor;

internal interface IGridCellsControl<T>
{
    void GroupBy(IGridColumn<T> column);

    void UngroupBy(IGridColumn<T> column);

    void HandleSort(IGridColumn<T> column, SortDirection sortDirection);

    bool GetIsColVisible(IGridColumn<T> column);
}
