/*
 * Renders grid items as a virtualized series of article elements, one stack per item, each holding
 * a GridCell for every column whose Visible flag is set. Pressing the mouse on a stack selects its
 * item through SelectionControl. Pressing on a cell also goes to HandleCellClick, and a click goes
 * to InplaceParent.CellClick. Each stack's CSS class reflects the item's selection and focus, and
 * StackSize sets the width of every stack.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;

namespace PeltaTra.UI.Blazor;

public class StacksGridLayout<T> : BaseGridLayout<T>
{
    /// <summary>
    /// CSS width applied to every stack, for example "200px". Null or whitespace leaves the width
    /// to the stylesheet.
    /// </summary>
    [Parameter]
    public string? StackSize { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ItemsSource == null)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "StacksGridLayout");
        builder.OpenComponent<Virtualize<T>>(3);
        builder.AddAttribute(4, "Items", ItemsSource);
        builder.AddAttribute(5, "ChildContent", (RenderFragment<T>)(item => stackBuilder =>
        {
            string stackCssClass = GetStackCssClass(item);

            stackBuilder.OpenElement(6, "article");
            stackBuilder.AddAttribute(7, "class", "CellsStack " + stackCssClass);
            stackBuilder.AddAttribute(8, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, e =>
            {
                HandleStackDown(item, e);
            }));
            stackBuilder.AddAttribute(9, "style", GetStackStyle());

            // Unlike the details layout, no column is singled out here; only the Visible flag
            // decides whether a cell is emitted.
            foreach (var column in Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }

                // IndexOf returns the first match, so a column object listed twice resolves to its
                // first position for both selection and editing.
                int index = Columns.IndexOf(column);
                bool cellEditing = InplaceParent.IsEditingCell(index, item);

                stackBuilder.OpenComponent<GridCell>(11);
                stackBuilder.AddAttribute(12, "IsFocused", SelectionControl.IsFocused);
                stackBuilder.AddAttribute(13, "IsSelected", GetIsSelected(index, item));
                stackBuilder.AddAttribute(14, "IsEditing", cellEditing);
                stackBuilder.AddAttribute(15, "GridLines", GridLines);
                stackBuilder.AddAttribute(16, "HorizontalAlignment", column.HorizontalAlignment);
                stackBuilder.AddAttribute(17, "OnMouseDown", EventCallback.Factory.Create<MouseEventArgs>(this, e => HandleCellClick(index, item, e)));
                stackBuilder.AddAttribute(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, e =>
                {
                    InplaceParent.CellClick(index, item);
                }));
                // Every cell in a stack gets the same fixed 28px size, whatever the column's own
                // size is.
                stackBuilder.AddAttribute(19, "Size", "28px");
                stackBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(cellBuilder =>
                {
                    // An editing cell without an EditingTemplate renders empty rather than falling
                    // back to the display content.
                    if (cellEditing)
                    {
                        if (column.EditingTemplate != null)
                        {
                            cellBuilder.AddContent(21, column.EditingTemplate(item));
                        }
                    }
                    else if (column.CellTemplate != null)
                    {
                        cellBuilder.AddContent(22, column.CellTemplate(item));
                    }
                    else
                    {
                        cellBuilder.AddContent(23, GetCellText(column, item));
                    }
                }));
                stackBuilder.CloseComponent();
            }

            stackBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the class from selection state. For example, a selected item with focus gives
    /// "Selected Focused", a selected item without focus gives "Selected", and an unselected item
    /// gives an empty string.
    /// </summary>
    private string GetStackCssClass(T item)
    {
        string cssClass = "";

        if (SelectionControl.IsSelected(item))
        {
            cssClass += "Selected";

            if (SelectionControl.IsFocused)
            {
                cssClass += " Focused";
            }
        }

        return cssClass;
    }

    /// <summary>
    /// For example, StackSize "200px" gives "width: 200px". An empty result leaves the style
    /// attribute with no declarations.
    /// </summary>
    private string GetStackStyle()
    {
        if (string.IsNullOrWhiteSpace(StackSize))
        {
            return "";
        }

        return "width: " + StackSize;
    }

    /// <summary>
    /// Hands the item and the mouse arguments to SelectionControl.SelectAsync. The call's result is
    /// not awaited here.
    /// </summary>
    private void HandleStackDown(T item, MouseEventArgs args) =>
        SelectionControl.SelectAsync(-1, item, args);
}
