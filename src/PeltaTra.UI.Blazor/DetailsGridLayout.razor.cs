/*
 * Renders the table body of a grid in which one column can be shown as a separate details row
 * instead of an ordinary cell. ItemsSource is virtualized, so only items near the viewport produce
 * rows. Each item gets a main row with one GridCell per visible column other than DetailsCol. It
 * may then get a second row with a single cell spanning the table that holds the details column's
 * content. Selection and editing state come from SelectionControl and InplaceParent. A cell's
 * mouse-down goes to HandleCellClick and its click goes to InplaceParent.CellClick, for both kinds
 * of row.
 */
using System.Linq;
using PeltaTra.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;

namespace PeltaTra.UI.Blazor;

public class DetailsGridLayout<T> : BaseGridLayout<T>
{
    /// <summary>
    /// Position in Columns of the column shown in the details row. When null, no details row is
    /// ever rendered and every visible column gets a normal cell.
    /// </summary>
    [Parameter]
    public int? DetailsCol { get; set; }

    /// <summary>
    /// Decides which items get a details row; it defaults to Hidden, so setting DetailsCol alone
    /// shows nothing.
    /// </summary>
    [Parameter]
    public DetailsVisibility DetailsVisibility { get; set; } = DetailsVisibility.Hidden;

    /// <summary>
    /// Hides the details column from the main row even when its Visible flag is set. For example,
    /// with DetailsCol = 2, column 2 returns false while the other visible columns return true.
    /// </summary>
    public override bool GetIsColVisible(int colIndex) =>
        Columns[colIndex].Visible && colIndex != DetailsCol;

    /// <summary>
    /// Counts every column whose Visible flag is set. The count does not look at DetailsCol and is
    /// used only as the details cell's column span.
    /// </summary>
    protected int VisibleColCount =>
        Columns.Count(col => col.Visible);

    protected string GetRowCssClass() =>
        "GridRow " + GridLines.ToCssClass();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ItemsSource == null)
        {
            return;
        }

        // Numbered sequence positions let Blazor's diffing match these frames across renders, so
        // each distinct position marks a distinct frame.
        builder.OpenElement(0, "tbody");
        builder.OpenComponent<Virtualize<T>>(2);
        builder.AddAttribute(3, "Items", ItemsSource);
        // Makes Virtualize draw its spacer placeholders as tr elements, which keeps them valid
        // children of tbody.
        builder.AddAttribute(4, "SpacerElement", "tr");
        builder.AddAttribute(5, "ChildContent", (RenderFragment<T>)(item => rowBuilder =>
        {
            rowBuilder.OpenElement(6, "tr");
            rowBuilder.AddAttribute(7, "class", GetRowCssClass());
            // Keys the row by the item itself, so when items shift position Blazor reuses the
            // matching row element instead of rebuilding it by position.
            rowBuilder.SetKey(item);

            foreach (var column in Columns)
            {
                if (!GetIsColVisible(Columns.IndexOf(column)))
                {
                    continue;
                }

                // IndexOf returns the first match, so if the same column object sits in Columns
                // twice, both copies resolve to the first position.
                int index = Columns.IndexOf(column);
                // The editing state is read once per render and captured; the ChildContent below
                // uses this value to choose the editing template.
                bool cellEditing = InplaceParent.IsEditingCell(index, item);

                rowBuilder.OpenComponent<GridCell>(9);
                rowBuilder.AddAttribute(10, "IsFocused", SelectionControl.IsFocused);
                rowBuilder.AddAttribute(11, "IsSelected", GetIsSelected(index, item));
                rowBuilder.AddAttribute(12, "IsEditing", cellEditing);
                rowBuilder.AddAttribute(13, "GridLines", GridLines);
                rowBuilder.AddAttribute(14, "HorizontalAlignment", column.HorizontalAlignment);
                rowBuilder.AddAttribute(15, "OnMouseDown", EventCallback.Factory.Create<MouseEventArgs>(this, e => HandleCellClick(index, item, e)));
                rowBuilder.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, e =>
                {
                    InplaceParent.CellClick(index, item);
                }));
                rowBuilder.AddAttribute(17, "ChildContent", (RenderFragment)(cellBuilder =>
                {
                    // An editing cell with no EditingTemplate renders empty; it does not fall back
                    // to the cell template or text.
                    if (cellEditing)
                    {
                        if (column.EditingTemplate != null)
                        {
                            cellBuilder.AddContent(18, column.EditingTemplate(item));
                        }
                    }
                    else if (column.CellTemplate != null)
                    {
                        cellBuilder.AddContent(19, column.CellTemplate(item));
                    }
                    else
                    {
                        cellBuilder.AddContent(20, GetCellText(column, item));
                    }
                }));
                rowBuilder.CloseComponent();
            }

            rowBuilder.CloseElement();

            // The details row needs DetailsCol set and either Visible, or SelectedOnly with the
            // item selected. With Hidden, no item gets a details row.
            if (DetailsCol.HasValue &&
                (DetailsVisibility == DetailsVisibility.Visible ||
                 (DetailsVisibility == DetailsVisibility.SelectedOnly && SelectionControl.IsSelected(item))))
            {
                rowBuilder.OpenElement(21, "tr");
                rowBuilder.AddAttribute(22, "class", "GridRow " + GetRowCssClass());

                // DetailsCol must be a valid index into Columns; a value out of range throws here
                // while the row is built.
                var detailsColumn = Columns[DetailsCol.Value];
                bool detailsEditing = InplaceParent.IsEditingCell(DetailsCol.Value, item);

                rowBuilder.OpenComponent<GridCell>(24);
                rowBuilder.AddAttribute(25, "IsFocused", SelectionControl.IsFocused);
                rowBuilder.AddAttribute(26, "IsSelected", GetIsSelected(DetailsCol.Value, item));
                rowBuilder.AddAttribute(27, "IsEditing", detailsEditing);
                rowBuilder.AddAttribute(28, "GridLines", GridLines);
                rowBuilder.AddAttribute(29, "HorizontalAlignment", detailsColumn.HorizontalAlignment);
                // DetailsCol.Value is read when the event fires, not when the row was rendered.
                rowBuilder.AddAttribute(30, "OnMouseDown", EventCallback.Factory.Create<MouseEventArgs>(this, e => HandleCellClick(DetailsCol.Value, item, e)));
                rowBuilder.AddAttribute(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, e =>
                {
                    InplaceParent.CellClick(DetailsCol.Value, item);
                }));
                rowBuilder.AddAttribute(32, "Size", "100%");
                // Spans the count of visible columns; for example, four visible columns give
                // colspan 4.
                rowBuilder.AddAttribute(33, "colspan", VisibleColCount);
                rowBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(cellBuilder =>
                {
                    // The details cell has no editing branch: it shows CellTemplate or text even
                    // when detailsEditing is true.
                    if (detailsColumn.CellTemplate != null)
                    {
                        cellBuilder.AddContent(35, detailsColumn.CellTemplate(item));
                    }
                    else
                    {
                        cellBuilder.AddContent(36, GetCellText(detailsColumn, item));
                    }
                }));
                rowBuilder.CloseComponent();
                rowBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
