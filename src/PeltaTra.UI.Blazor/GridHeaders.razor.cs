/*
 * Renders a header row with one GridHeader per visible column, together with a single context menu
 * shared by all headers. A right-click on a header records that column and the pointer position,
 * then opens the menu. Choosing a menu option sorts the recorded column through
 * GridControl.HandleSort. Group and ungroup actions also go to GridControl, while a plain header
 * click is raised through OnHeaderClick. The popup fields are written by the header callbacks and
 * read when the menu renders and when an option is chosen.
 */
using PeltaTra.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

public class GridHeaders<T> : ComponentBase
{
    /// <summary>
    /// These popup fields hold menu state across renders, so the menu stays at its last position
    /// until the next right-click.
    /// </summary>
    private bool _popupVisible;
    private string? _popupLeft;
    private string? _popupTop;
    /// <summary>
    /// The column whose header was right-clicked last; the menu's options sort it.
    /// </summary>
    private IGridColumn<T>? _popupColumn;

    [CascadingParameter]
    internal IGridCellsControl<T> GridControl { get; set; } = null!;

    [Parameter]
    public List<IGridColumn<T>>? Groups { get; set; }

    [Parameter, EditorRequired]
    public List<IGridColumn<T>> Columns { get; set; } = null!;

    [Parameter, EditorRequired]
    public RenderFragment<IGridColumn<T>>? HeaderTemplate { get; set; }

    [Parameter]
    public EventCallback<IGridColumn<T>> OnGroupBy { get; set; }

    [Parameter]
    public EventCallback<IGridColumn<T>> OnHeaderClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A single menu instance sits outside thead and serves every header, instead of each
        // header having its own menu.
        builder.OpenComponent<PopupMenu>(0);
        builder.AddAttribute(1, "Left", _popupLeft);
        builder.AddAttribute(2, "Top", _popupTop);
        builder.AddAttribute(3, "IsOpen", _popupVisible);
        // Lets the menu close itself by reporting false; storing that value keeps the next render
        // from reopening it.
        builder.AddAttribute(4, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, value =>
        {
            _popupVisible = value;
        }));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(menuBuilder =>
        {
            menuBuilder.OpenComponent<PopupMenuOption>(6);
            menuBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                optionBuilder.AddContent(8, "Sort ascending");
            }));
            menuBuilder.AddAttribute(9, "OnClick", EventCallback.Factory.Create(this, () => Sort(SortDirection.Ascending)));
            menuBuilder.CloseComponent();
            menuBuilder.OpenComponent<PopupMenuOption>(10);
            menuBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(optionBuilder =>
            {
                optionBuilder.AddContent(12, "Sort descending");
            }));
            menuBuilder.AddAttribute(13, "OnClick", EventCallback.Factory.Create(this, () => Sort(SortDirection.Descending)));
            menuBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(14, "thead");
        builder.OpenElement(16, "tr");
        builder.AddAttribute(17, "class", "GridHeaders");

        // Hidden columns, and the details column, produce no header cell, so header positions match
        // only the cells the layouts emit in the same column order.
        foreach (var column in Columns)
        {
            if (!GridControl.GetIsColVisible(column))
            {
                continue;
            }

            builder.OpenComponent<GridHeader>(19);
            builder.AddAttribute(20, "Text", column.HeaderText);
            builder.AddAttribute(21, "AutoSize", column.AutoSize);
            builder.AddAttribute(22, "Size", column.Size);
            // A column counts as grouped when the same object appears in Groups; when Groups is
            // null, no header is marked as grouped.
            builder.AddAttribute(23, "IsGrouped", Groups != null && Groups.IndexOf(column) != -1);
            builder.AddAttribute(24, "IsSorted", column.IsSorted);
            builder.AddAttribute(25, "SortDirection", column.SortDirection);
            builder.AddAttribute(26, "CanGroupBy", column.CanGroupBy);
            builder.AddAttribute(27, "OnPopup", EventCallback.Factory.Create<MouseEventArgs>(this, eventArgs => HandlePopup(column, eventArgs)));
            // Header clicks are only forwarded to the owner; sorting on click, if any, is left to
            // OnHeaderClick's handler.
            builder.AddAttribute(28, "OnClick", EventCallback.Factory.Create(this, () => OnHeaderClick.InvokeAsync(column)));
            builder.AddAttribute(29, "OnGroupBy", EventCallback.Factory.Create(this, () =>
            {
                GridControl.GroupBy(column);
            }));
            builder.AddAttribute(30, "OnUngroupBy", EventCallback.Factory.Create(this, () =>
            {
                GridControl.UngroupBy(column);
            }));
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(headerBuilder =>
            {
                // When HeaderTemplate is null the header gets empty child content.
                if (HeaderTemplate != null)
                {
                    headerBuilder.AddContent(32, HeaderTemplate(column));
                }
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Opens the shared popup at the pointer for the column. ClientX/ClientY are the pointer's
    /// position in the viewport, so a click at 300,200 places the menu at left 300px, top 200px.
    /// </summary>
    private void HandlePopup(IGridColumn<T> column, MouseEventArgs eventArgs)
    {
        _popupColumn = column;
        _popupVisible = true;
        _popupLeft = $"{eventArgs.ClientX}px";
        _popupTop = $"{eventArgs.ClientY}px";
        // Called from an event callback, so StateHasChanged queues a re-render that shows the menu
        // at the new position.
        StateHasChanged();
    }

    private void Sort(SortDirection sortDirection)
    {
        // Does nothing when no header has been right-clicked yet, because no column has been
        // recorded.
        if (_popupColumn is not null)
            GridControl.HandleSort(_popupColumn, sortDirection);
    }
}
