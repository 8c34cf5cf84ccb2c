using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// Shared base of the data grids: the columns, the source and working lists, the selection, focus and
/// sort state, and the inplace editing of one cell at a time.
/// </summary>
public abstract class GridControl<T> : ComponentBase, IInplaceParent
{
    private IEnumerable _itemsSource;
    private int _selectedColumn = -1;
    /// <summary>
    /// Whether the cell pressed last was selected before the press; a click on such a cell starts
    /// editing it.
    /// </summary>
    private bool _pressedSelectedCell;
    private int? _editingColumn;
    private T _editingItem;

    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public GridLines GridLines { get; set; }
    [Parameter]
    public RenderFragment<IGridColumn<T>> HeaderTemplate { get; set; } = column => builder => builder.AddContent(0, column.HeaderText);
    [Parameter]
    public bool HideSelectedCell { get; set; }
    [Parameter]
    public IEnumerable ItemsSource { get; set; }
    [Parameter]
    public T SelectedItem { get; set; }
    [Parameter]
    public EventCallback<T> SelectedItemChanged { get; set; }
    [Parameter]
    public bool ShowFooters { get; set; }
    [Parameter]
    public bool ShowHeaders { get; set; } = true;
    /// <summary>
    /// A click selects one cell when set, and the whole item otherwise.
    /// </summary>
    [Parameter]
    public bool SingleCellSelection { get; set; }

    public List<IGridColumn<T>> Columns { get; set; } = new();
    public ElementReference ElementReference { get; set; }
    public IInplaceEdit InplaceEdit { get; set; }
    public bool IsFocused { get; set; }
    /// <summary>
    /// The list shown: ItemsSource, or a sorted or grouped copy of it.
    /// </summary>
    public IEnumerable ManagedList { get; set; }
    public IGridColumn<T> SortedColumn { get; set; }

    /// <summary>
    /// The working list starts again from ItemsSource only when the owner passes another source, so
    /// a sort or a grouping outlives the owner's other renders.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (!ReferenceEquals(ItemsSource, _itemsSource))
            ManagedList = _itemsSource = ItemsSource;
    }

    internal void Refresh() => StateHasChanged();

    public void AddColumn(IGridColumn<T> column)
    {
        Columns.Add(column);
        StateHasChanged();
    }

    public bool IsSelected(T item) => SelectedItem is not null && EqualityComparer<T>.Default.Equals(item, SelectedItem);

    public bool IsCellSelected(int colIndex, T item)
        => !HideSelectedCell && IsSelected(item) && (!SingleCellSelection || colIndex == _selectedColumn);

    /// <summary>
    /// Selects a cell of the item, or the whole item when colIndex is -1. Pressing another cell ends
    /// the editing of the one being edited and keeps its value.
    /// </summary>
    public async Task SelectAsync(int colIndex, T item, MouseEventArgs e)
    {
        if (colIndex >= 0)
        {
            _pressedSelectedCell = IsSelected(item) && (!SingleCellSelection || colIndex == _selectedColumn);
            if (!IsEditingCell(colIndex, item))
                EndEditing(true);
        }
        _selectedColumn = colIndex;
        if (!IsSelected(item))
        {
            SelectedItem = item;
            await SelectedItemChanged.InvokeAsync(item);
        }
    }

    /// <summary>
    /// Moves the selected cell by colDelta visible columns and the selection by rowDelta items of the
    /// shown list, staying inside the grid.
    /// </summary>
    public async Task MoveSelectionAsync(int colDelta, int rowDelta)
    {
        int colIndex = _selectedColumn + colDelta;
        while (colDelta != 0 && colIndex >= 0 && colIndex < Columns.Count && !Columns[colIndex].Visible)
            colIndex += colDelta;
        if (colIndex >= 0 && colIndex < Columns.Count)
            _selectedColumn = colIndex;

        var items = ShownItems();
        int rowIndex = items.IndexOf(SelectedItem) + rowDelta;
        if (rowDelta != 0 && rowIndex >= 0 && rowIndex < items.Count)
        {
            SelectedItem = items[rowIndex];
            await SelectedItemChanged.InvokeAsync(SelectedItem);
        }
    }

    /// <summary>
    /// The items in the order shown: the working list, group after group when it is grouped.
    /// </summary>
    public List<T> ShownItems()
        => (ManagedList as IEnumerable<IGrouping<object, T>>)?.SelectMany(group => group).ToList()
            ?? ManagedList?.OfType<T>().ToList() ?? new();

    public bool IsEditingCell(int colIndex, T item)
        => _editingColumn == colIndex && EqualityComparer<T>.Default.Equals(item, _editingItem);

    /// <summary>
    /// A click on a cell that was already selected starts editing it, when its column can be edited
    /// and has an editor to show.
    /// </summary>
    public void CellClick(int colIndex, T item)
    {
        if (_pressedSelectedCell && Columns[colIndex].CanEdit && Columns[colIndex].EditingTemplate is not null)
        {
            _pressedSelectedCell = false;
            _editingColumn = colIndex;
            _editingItem = item;
        }
    }

    public void StartEditing<TValue>(IInplaceEdit<TValue> editor) => InplaceEdit = editor;

    /// <summary>
    /// With accept set, the editor's value is written through the edited column.
    /// </summary>
    public void EndEditing(bool accept)
    {
        if (_editingColumn is not int colIndex)
            return;

        _editingColumn = null;
        if (accept && InplaceEdit is not null)
            Columns[colIndex].SetValue(_editingItem, InplaceEdit.GetValue());
        InplaceEdit = null;
        StateHasChanged();
    }

    public Task EndEditingAsync(bool accept)
    {
        EndEditing(accept);
        return Task.CompletedTask;
    }

    public void SetEditorFocused(bool focused) => IsFocused = focused;
}
