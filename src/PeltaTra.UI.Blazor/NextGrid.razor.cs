/*
 * Renders a keyboard-navigable data grid as a table, with headers, a body drawn by the active
 * layout, and footers. The grid cascades itself to its child content, where layouts register
 * through AddLayout. The body comes from ManagedList: GroupBy replaces it with groupings of
 * ItemsSource, SortColumn with sorted lists, and UngroupBy with ItemsSource itself. Rendering
 * walks ManagedList either flat or group by group, each time through a fresh copy of the active
 * layout's component type that BuildLayout makes with AutoAdd off. Key presses move SelectedItem
 * over the shown rows and report changes, and a JavaScript module is imported on first render and
 * released on disposal.
 */
using PeltaTra.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System;

namespace PeltaTra.UI.Blazor
{
    #region NextGrid
    /// <summary>
    /// Lets components nested in the grid's child content take their T from this grid, so columns
    /// and layouts need not repeat the item type.
    /// </summary>
    [CascadingTypeParameter("T")]
    public class NextGrid<T> : GridControl<T>, IGridCellsControl<T>, IAsyncDisposable
    {
        #region Private Fields
        /// <summary>
        /// Module imported from the grid's script file after the first render, and released in
        /// DisposeAsync.
        /// </summary>
        private IJSObjectReference _objectReference;
        /// <summary>
        /// Layouts registered through AddLayout, in registration order; ActiveGridLayoutIndex
        /// indexes into this list.
        /// </summary>
        List<BaseGridLayout<T>> _layouts = new();
        /// <summary>
        /// Columns the items are grouped by, in the order they were grouped; the last entry is the
        /// newest, which UngroupBy regroups by.
        /// </summary>
        List<IGridColumn<T>> _groups = new();
        #endregion

        #region Parameters
        /// <summary>
        /// Unmatched attributes are spread onto the table after class, tabindex and the event
        /// handlers, so a same-named entry here, such as class, replaces the grid's own value.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; }
        [Parameter]
        public bool CheckBoxes { get; set; }
        [Parameter]
        public int? ActiveGridLayoutIndex { get; set; } = 0;
        [Parameter]
        public string EmptyText { get; set; } = "(Empty)";
        [Parameter]
        public List<int> GroupedColumns { get; set; } = new();
        /// <summary>
        /// The default header shows the key's text in a span, or an empty span when the key is
        /// null, as when the grouped property is null for those items.
        /// </summary>
        [Parameter]
        public RenderFragment<IGrouping<object,T>> GroupHeaderTemplate { get; set; } = context => builder =>
        {
            builder.OpenElement(36, "span");
            builder.AddAttribute(37, "b-qhew7i48fs");
            builder.AddContent(38, context.Key?.ToString());
            builder.CloseElement();
        };
        [Parameter]
        public bool ShowIndicators { get; set; }
        /// <summary>
        /// The items must then convert to IGrouping&lt;object, T&gt;, which only keys of a
        /// reference type allow, because the body loop casts each one.
        /// </summary>
        [Parameter]
        public bool IsGrouped { get; set; }
        #endregion

        #region Injections
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        #endregion

        #region Markup
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // ChildContent sits inside the cascading value so nested columns and layouts receive
            // this grid; a layout registering there causes another render through AddLayout.
            __builder.OpenComponent<CascadingValue<NextGrid<T>>>(0);
            __builder.AddAttribute(1, "Value", this);
            __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(3, ChildContent);
                __builder2.AddMarkupContent(4, "\r\n    ");
                __builder2.OpenElement(5, "table");
                __builder2.AddAttribute(6, "class", GetTableCssClass());
                // tabindex 0 makes the table focusable, which it needs in order to receive the
                // keydown, focus and blur events.
                __builder2.AddAttribute(7, "tabindex", "0");
                __builder2.AddAttribute(8, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
                // The flag is read when the table renders, so a value set in HandleKeyDown applies
                // to key presses after the next render, not to the press that set it.
                __builder2.AddEventPreventDefaultAttribute(9, "onkeydown", IsPreventKey);
                __builder2.AddAttribute(10, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, HandleBlur));
                __builder2.AddAttribute(11, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFocus));
                __builder2.AddMultipleAttributes(12, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<KeyValuePair<string, object>>>(Attributes));
                __builder2.AddAttribute(13, "b-qhew7i48fs");
                __builder2.AddElementReferenceCapture(14, (__value) => { ElementReference = __value; });
                if (ShowHeaders)
                {
                    // Headers receive the grouping columns as well as all columns, and a click on
                    // one sorts by that column through HandleHeaderClick.
                    __builder2.OpenComponent<PeltaTra.UI.Blazor.GridHeaders<T>>(15);
                    __builder2.AddAttribute(16, "Columns", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<IGridColumn<T>>>(Columns));
                    __builder2.AddAttribute(17, "Groups", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<IGridColumn<T>>>(_groups));
                    __builder2.AddAttribute(18, "HeaderTemplate", HeaderTemplate);
                    __builder2.AddAttribute(19, "OnHeaderClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<IGridColumn<T>>>(EventCallback.Factory.Create<IGridColumn<T>>(this, HandleHeaderClick)));
                    __builder2.CloseComponent();
                }
                if (ManagedList != null)
                {
                    // With any grouping column present, or a grouped ItemsSource, ManagedList is
                    // walked as groupings; each group gets its own header row spanning all columns
                    // and its own layout instance.
                    if (_groups.Count > 0 || IsGrouped)
                    {
                        // The cast here assumes ManagedList holds IGrouping<object, T> values
                        // whenever _groups is non-empty, as GroupBy sets it, or IsGrouped is set.
                        foreach (IGrouping<object, T> group in ManagedList)
                        {
                            // Each group is materialized so the layout receives a List<T>; after
                            // SortColumn this is already the group's sorted order.
                            List<T> sortedGroup = group.ToList();
                            __builder2.OpenElement(20, "thead");
                            __builder2.AddAttribute(21, "b-qhew7i48fs");
                            __builder2.OpenElement(22, "tr");
                            __builder2.AddAttribute(23, "b-qhew7i48fs");
                            __builder2.OpenElement(24, "th");
                            __builder2.AddAttribute(25, "class", "GroupHeader");
                            __builder2.AddAttribute(26, "colspan", Columns.Count);
                            __builder2.AddAttribute(27, "b-qhew7i48fs");
                            // The template receives the whole grouping, so a custom header can
                            // show the key or count the items.
                            __builder2.AddContent(28, GroupHeaderTemplate(group));
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            // Without an active layout only the group header rows are drawn.
                            if (ActiveGridLayout != null)
                            {
                                __builder2.AddContent(29, BuildLayout(ActiveGridLayout, sortedGroup));
                            }
                        }
                    }
                    else
                    {
                        if (ActiveGridLayout != null)
                        {
                            __builder2.AddContent(30, BuildLayout(ActiveGridLayout, ManagedList));
                        }
                    }
                }
                else
                {
                    __builder2.OpenElement(31, "span");
                    __builder2.AddAttribute(32, "b-qhew7i48fs");
                    __builder2.AddContent(33, EmptyText);
                    __builder2.CloseElement();
                }

                // Footers receive only the columns, not the items.
                if (ShowFooters)
                {
                    __builder2.OpenComponent<PeltaTra.UI.Blazor.GridFooters<T>>(34);
                    __builder2.AddAttribute(35, "Columns", Columns);
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Renders a new component of the layout's runtime type rather than the registered
        /// instance, passing the shared columns, grid lines and this body's items. AutoAdd false
        /// keeps the copy from registering itself through AddLayout. Details and stacks layouts
        /// also pass their own settings.
        /// </summary>
        private RenderFragment BuildLayout(BaseGridLayout<T> gridLayout, System.Collections.IEnumerable itemsSource)
        {
            // The type is read now, while gridLayout and itemsSource are captured and read only
            // when the fragment runs.
            var layoutType = gridLayout.GetType();
            return builder =>
            {
                builder.OpenComponent(1, layoutType);
                builder.AddAttribute(2, "AutoAdd", false);
                builder.AddAttribute(3, "Columns", Columns);
                builder.AddAttribute(4, "ItemsSource", itemsSource);
                builder.AddAttribute(5, "GridLines", GridLines);
                if (gridLayout is DetailsGridLayout<T> detailsGridLayout)
                {
                    builder.AddAttribute(6, "DetailsCol", detailsGridLayout.DetailsCol);
                    builder.AddAttribute(7, "DetailsVisibility", detailsGridLayout.DetailsVisibility);
                }
                if (gridLayout is StacksGridLayout<T> stacksGridLayout)
                {
                    builder.AddAttribute(6, "StackSize", stacksGridLayout.StackSize);
                }

                builder.CloseComponent();
            };


        }

        private bool IsPreventKey { get; set; }


        /// <summary>
        /// Returns the sort direction's class for the sorted column and an empty string for all
        /// others.
        /// </summary>
        protected string GetGridHeaderCssClass(IGridColumn<T> column)
        {
            if (column.IsSorted)
            {
                return column.SortDirection.ToCssClass();
            }
            else return "";
        }

        /// <summary>
        /// Returns the registered layout at index, or null when the index is out of range.
        /// </summary>
        protected BaseGridLayout<T> Locate(int index)
        {
            if (index < 0 || index >= _layouts.Count) return null;
            return _layouts[index];
        }

        protected string GetTableCssClass()
        {
            return "NextGrid";
        }

        /// <summary>
        /// Whether the column has a header, a cell in each row and a footer: it is visible and is not
        /// the active layout's details column, which shows in a row of its own.
        /// </summary>
        public bool GetIsColVisible(IGridColumn<T> column)
            => column.Visible && !(ActiveGridLayout is DetailsGridLayout<T> layout && layout.DetailsCol == Columns.IndexOf(column));
        #endregion

        #region Public Methods
        public void GroupBy(IGridColumn<T> column)
        {
            // A column that is already grouped is ignored, and the grid is not re-rendered.
            if (!_groups.Contains(column))
            {
                string propertyName = column.DataField;

                // Grouping reads the DataField property by reflection on T; with an empty field
                // name or a property not found on T the column is not grouped and ManagedList stays
                // as it is.
                if (ItemsSource != null && !string.IsNullOrEmpty(propertyName))
                {
                    PropertyInfo? propertyInfo = typeof(T).GetProperty(propertyName);
                    if (propertyInfo != null)
                    {
                        _groups.Add(column);
                        // ManagedList is rebuilt from ItemsSource by this one column, so an
                        // earlier grouping or sort is replaced rather than nested, while earlier
                        // grouping columns stay listed. Groups follow the order in which their
                        // keys first appear, and items with a null value form a group with a null
                        // key. For example, values A, B, A give group A with 2 items, then group B
                        // with 1.
                        ManagedList = ItemsSource.Cast<T>().GroupBy(x => propertyInfo.GetValue(x));
                    }
                }
                // Re-renders even when nothing was grouped, such as with a null ItemsSource.
                StateHasChanged();
            }
        }
        #endregion

        #region Protected Methods
        protected void HandleBlur(FocusEventArgs eventArgs)
        {
            // IsFocused follows the table's focus and blur events.
            IsFocused = false;
        }

        protected void HandleFocus(FocusEventArgs eventArgs)
        {
            IsFocused = true;
        }

        /// <summary>
        /// Keys are the property values read by reflection and compared as objects with the default
        /// comparer. The property type must therefore implement IComparable, and null values come
        /// first in ascending order. The sort is stable, so items with equal keys keep their input
        /// order, and the result is a new list.
        /// </summary>
        protected List<T> SortList(System.Collections.IEnumerable list, PropertyInfo propertyInfo, SortDirection sortDirection)
        {
            var items = list.Cast<T>();

            if (sortDirection == SortDirection.Ascending)
            {
                return items.OrderBy(x => propertyInfo.GetValue(x)).ToList();
            }
            else
            {
                return items.OrderByDescending(x => propertyInfo.GetValue(x)).ToList();
            }
        }

        protected void SortColumn(IGridColumn<T> column, SortDirection? sortDirection = null)
        {
            string propertyName = column.DataField;

            // Sorts what is currently shown, not ItemsSource. This happens only when ManagedList
            // is set and DataField names a property of T; otherwise nothing changes and no
            // re-render happens.
            if (ManagedList != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyInfo? propertyInfo = typeof(T).GetProperty(propertyName);
                if (propertyInfo != null)
                {
                    // Switching to another column unmarks the previous one and marks the new one.
                    if (SortedColumn != null && SortedColumn != column)
                        SortedColumn.SetSorted(false);
                    column.SetSorted(true);
                    SortedColumn = column;

                    // Without a given direction the column's stored SortDirection is used, as for
                    // a header click; a given direction is stored on the column first, so the
                    // header reflects it.
                    if (!sortDirection.HasValue)
                    {
                        sortDirection = SortedColumn.SortDirection;
                    }
                    else
                    {
                        SortedColumn.SortDirection = sortDirection.Value;
                    }
                    if (_groups.Count > 0 || IsGrouped)
                    {
                        // Each group is sorted on its own and keeps its key; groups with string
                        // keys, as a grouped ItemsSource may have, pass as object keys too.
                        if (ManagedList is IEnumerable<IGrouping<object, T>> groupings)
                        {
                            // ToList sorts each group once here, rather than again on every
                            // enumeration during rendering.
                            ManagedList = groupings
                                .Select(group => new SortedGrouping<object, T>(group.Key, SortList(group, propertyInfo, sortDirection.Value)))
                                .ToList();
                        }
                    }
                    else
                    {
                        // A later GroupBy or UngroupBy rebuilds ManagedList from ItemsSource and
                        // drops this order.
                        ManagedList = SortList(ManagedList, propertyInfo, sortDirection.Value);
                    }
                    StateHasChanged();
                }
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Header clicks use the column's stored direction; HandleSort below takes an explicit one.
        /// </summary>
        protected void HandleHeaderClick(IGridColumn<T> column)
        {
            this.SortColumn(column);
        }

        public void HandleSort(IGridColumn<T> column, SortDirection sortDirection)
        {
            this.SortColumn(column, sortDirection);
        }

        /// <summary>
        /// Home, End, ArrowUp and ArrowDown follow the rows as shown, sorted or grouped. A new
        /// selection is reported through SelectedItemChanged, as a click reports it.
        /// </summary>
        private async Task HandleKeyDown(KeyboardEventArgs e)
        {
            // Reset on each press; only the keys handled below set it again.
            IsPreventKey = false;
            // The selection before the key press is kept so a change can be detected at the end.
            T selectedItem = SelectedItem;

            // With no ItemsSource, no key is handled and the selection stays unchanged.
            if (this.ItemsSource != null)
            {
                if (e.Key == "Home")
                {
                    IsPreventKey = true;
                    var list = ShownItems();
                    // On an empty list FirstOrDefault gives default(T), which clears the selection
                    // when T is a reference type.
                    SelectedItem = list.FirstOrDefault();
                }
                if (e.Key == "End")
                {
                    IsPreventKey = true;
                    var list = ShownItems();
                    SelectedItem = list.LastOrDefault();
                }

                if (e.Key == "ArrowLeft")
                {
                    IsPreventKey = true;
                    await MoveSelectionAsync(-1, 0);
                    
                }
                if (e.Key == "ArrowRight")
                {
                    IsPreventKey = true;
                    await MoveSelectionAsync(+1, 0);
                }
                if (e.Key == "ArrowUp")
                {
                    // ArrowUp claims the key only when something is selected; at the first row,
                    // index 0, the selection stays.
                    if (SelectedItem != null)
                    {
                        IsPreventKey = true;
                        var list = ShownItems();
                        // IndexOf returns -1 when the selected item is not shown;
                        // ArrowDown then selects the first item, while ArrowUp does nothing.
                        var index = list.IndexOf(SelectedItem);
                        if (index > 0)
                        {
                            SelectedItem = list[index - 1];
                        }
                    }
                }
                if (e.Key == "ArrowDown")
                {
                    // ArrowDown claims the key even with no selection, though it then selects
                    // nothing.
                    IsPreventKey = true;
                    if (SelectedItem != null)
                    {
                        var list = ShownItems();
                        var index = list.IndexOf(SelectedItem);
                        // At the last row, index equals Count - 1 and the selection stays. For
                        // example, with 3 rows, index 2 keeps the selection, while index 1 moves
                        // it to the row at index 2.
                        if (index < list.Count - 1)
                        {
                            SelectedItem = list[index + 1];
                        }
                    }
                }
                
            }
            // Fires once, and only when the default equality of T finds the new selection
            // different from the one held before the key press.
            if (!EqualityComparer<T>.Default.Equals(selectedItem, SelectedItem))
                await SelectedItemChanged.InvokeAsync(SelectedItem);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The import waits until after the first render, when JavaScript interop is
                // available, and the reference is kept until disposal.
                _objectReference = await JSRuntime.InvokeAsync<IJSObjectReference>("import",
                            "./_content/PeltaTra.UI.Blazor/Components/NextGrid/NextGrid.razor.js");
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        public async ValueTask DisposeAsync()
        {
            // The field stays null until the import completes, and then there is nothing to
            // release.
            if (_objectReference != null)
                await _objectReference.DisposeAsync();
        }

        /// <summary>
        /// Ungrouping restores the unsorted ItemsSource; when other grouping columns remain, the
        /// newest of them groups it again.
        /// </summary>
        public void UngroupBy(IGridColumn<T> gridColumn)
        {
            // Removing a column that is not grouped does nothing, but ManagedList is still reset
            // to ItemsSource, which drops any sort.
            _groups.Remove(gridColumn);
            ManagedList = ItemsSource;
            if (_groups.Count > 0)
            {
                var newest = _groups[^1];
                // The newest column must come off the list first, because GroupBy ignores columns
                // already listed. For example, after grouping by A then B, ungrouping B resets to
                // ItemsSource and regroups by A.
                _groups.Remove(newest);
                GroupBy(newest);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Only layouts with AutoAdd set are registered, which keeps the copies rendered by
        /// BuildLayout out of the list. The grid renders again to show the new layout.
        /// </summary>
        public void AddLayout(BaseGridLayout<T> gridLayout)
        {
            if (gridLayout.AutoAdd) 
            { 
                _layouts.Add(gridLayout);
                StateHasChanged();
            }

        }
        #endregion

        #region Properties
        public BaseGridLayout<T>? ActiveGridLayout
        {
            get
            {
                // Evaluated on every read, so the result follows newly registered layouts and
                // changes to the index parameter.
                return ActiveGridLayoutIndex != null && ActiveGridLayoutIndex >= 0 && ActiveGridLayoutIndex < _layouts.Count
                    ? _layouts[(int)ActiveGridLayoutIndex] : null;
            }
        }
        #endregion

    }
    #endregion
}
