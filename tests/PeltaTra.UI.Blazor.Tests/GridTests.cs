/*
 * Holds shared helpers and user-level tests for the grid pages. GridTestBase resolves the demo's
 * ProductsService from the test container, so a test reads the same list object that the page
 * edits. Every helper looks its elements up again in the current markup instead of keeping them
 * across renders. GridTests drives each demo page from end to end, and NextGridRulesTests pins the
 * /NextGrid rules for sorting, grouping, selection, keys, footer and lines. ProductGrid builds a
 * bare NextGrid so that the details and grouping rules can be tested on their own. Many asserts
 * rely on the twelve seeded products in their seeded order.
 */
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using PeltaTra.UI.Blazor.Demo.Models;
using PeltaTra.UI.Blazor.Demo.Pages;
using PeltaTra.UI.Blazor.Demo.Services;

namespace PeltaTra.UI.Blazor.Tests;

/// <summary>
/// Finds the parts of a grid page a user acts on; the products are the demo's singleton list.
/// </summary>
public abstract class GridTestBase : DemoTestContext
{
    /// <summary>
    /// Read again on every access, so asserts see the adds and deletes the page has made since the
    /// test began.
    /// </summary>
    protected List<Product> Products => Services.GetRequiredService<ProductsService>().Products;

    /// <summary>
    /// Counts only data rows and data cells, so group headers, details lines and footers do not
    /// shift the numbers. Row and col count from zero in the order shown, and an index past the end
    /// throws.
    /// </summary>
    protected static IElement Cell<T>(IRenderedComponent<T> cut, int row, int col) where T : IComponent
        => cut.FindAll("tbody tr.GridRow")[row].QuerySelectorAll("td.GridCell")[col];

    /// <summary>A press on a cell: mousedown, then click, each on the freshly rendered cell.</summary>
    protected static void Press<T>(IRenderedComponent<T> cut, int row, int col) where T : IComponent
    {
        // The cell is found again before the click because the mousedown may re-render the row and
        // leave the first element stale.
        Cell(cut, row, col).MouseDown();
        Cell(cut, row, col).Click();
    }

    /// <summary>
    /// A dialog is picked by its header title. Single throws if no dialog or more than one has that
    /// title, and callers read open or closed from its class.
    /// </summary>
    protected static IElement Dialog<T>(IRenderedComponent<T> cut, string title) where T : IComponent
        => cut.FindAll(".DialogBehind").Single(d => d.QuerySelector("header span")?.TextContent == title);

    /// <summary>
    /// Matches the whole .Content text of the header exactly. Single throws when no header has it
    /// or several do.
    /// </summary>
    protected static IElement Header<T>(IRenderedComponent<T> cut, string caption) where T : IComponent
        => cut.FindAll("th.GridHeader").Single(h => h.QuerySelector(".Content").TextContent == caption);

    /// <summary>
    /// Trims each text so that whitespace around the markup does not break comparisons with plain
    /// strings.
    /// </summary>
    protected static string[] Texts(IEnumerable<IElement> elements) => elements.Select(e => e.TextContent.Trim()).ToArray();

    /// <summary>One group header per category, each over the four rows of its category.</summary>
    protected static void AssertGroupedByCategory<T>(IRenderedComponent<T> cut) where T : IComponent
    {
        // The groups must come in exactly this order, which is not alphabetical.
        var groups = Texts(cut.FindAll("th.GroupHeader"));
        Assert.Equal(new[] { "Furniture", "Food", "Technology" }, groups);
        // Each group renders in its own tbody, so the i-th tbody is matched with the i-th group
        // header. With 12 products that gives 3 bodies of 4 rows.
        var bodies = cut.FindAll("tbody");
        Assert.Equal(new[] { 4, 4, 4 }, bodies.Select(b => b.QuerySelectorAll("tr.GridRow").Length));
        // The second cell of each row is the Category column, and it must equal the header of the
        // body that holds the row.
        for (int i = 0; i < groups.Length; i++)
            Assert.All(bodies[i].QuerySelectorAll("tr.GridRow"), r => Assert.Equal(groups[i], r.QuerySelectorAll("td")[1].TextContent));
    }

    /// <summary>The first cell of every row, in the order shown.</summary>
    protected static string[] Names<T>(IRenderedComponent<T> cut) where T : IComponent
        => Texts(cut.FindAll("tbody tr.GridRow").Select(r => r.QuerySelector("td")));
}

/// <summary>
/// The demo's grid pages (/NextGrid, /NextGridSpeed, /NextGridLayout, /NextGridDetails,
/// /DataGridGrouping) and the PivotGrid, used as a user would.
/// </summary>
public class GridTests : GridTestBase
{
    [Fact]
    public void NextGrid_ShowsProducts_EditsTheName_AddsAndDeletesAProduct()
    {
        // The page starts unsorted, so the row order equals the product list order.
        var cut = Render<NextGridPage>();

        Assert.Equal(new[] { "Product", "Category", "Price", "Stock", "Quantity", "Last Restock", "Rating", "Actions" },
            Texts(cut.FindAll("th.GridHeader .Content")));
        // At the start, every product has a rendered row.
        Assert.Equal(Products.Count, cut.FindAll("tbody tr.GridRow").Count);
        Assert.Equal("Office chair", Cell(cut, 0, 0).TextContent);

        // Press twice: the first selects the cell, the second edits it.
        Press(cut, 0, 0);
        Press(cut, 0, 0);
        Assert.Contains("IsEditing", Cell(cut, 0, 0).ClassName);
        // The name editor's input button opens the Search dialog while the cell stays in edit
        // mode, so both the typed text and the dialog pick below go to row 0.
        cut.Find("td.IsEditing .InputButton").Click();
        Assert.Contains("open", Dialog(cut, "Search").ClassName);
        // Typing and then Enter commits the text as the name, both in the product and in the cell.
        cut.Find("td.IsEditing .InplaceInput").Input("Chair");
        cut.Find("td.IsEditing .InplaceInput").KeyDown(new KeyboardEventArgs { Key = "Enter" });
        Assert.Equal("Chair", Products[0].Name);
        Assert.Equal("Chair", Cell(cut, 0, 0).TextContent);

        // A product picked in the Search dialog names the selected row on Ok.
        Dialog(cut, "Search").QuerySelector(".SearchBoxBase input").Input("Mon");
        cut.Find(".SearchResult").Click();
        Dialog(cut, "Search").QuerySelectorAll("footer button").Single(b => b.TextContent == "Ok").Click();
        Assert.Equal("Monitor", Products[0].Name);
        Assert.Equal("Monitor", Cell(cut, 0, 0).TextContent);

        // Runs the whole Add flow each time: the toolbar button, the open dialog, the name, Ok,
        // and the closed dialog.
        void add(string name)
        {
            cut.FindAll(".ToolButton").First(b => b.TextContent.Contains("Add")).Click();
            Assert.Contains("open", Dialog(cut, "Add product").ClassName);
            cut.Find("form input.TextBox").Input(name);
            // Ok is the form's submit button: its click closes the dialog and submits the form.
            Dialog(cut, "Add product").QuerySelectorAll("footer button").Single(b => b.TextContent == "Ok").Click();
            Assert.DoesNotContain("open", Dialog(cut, "Add product").ClassName);
        }
        add("Lamp");
        // Twelve seeded products plus Lamp make 13. The new row is appended, so it shows last, at
        // index 12.
        Assert.Equal(13, Products.Count);
        Assert.Equal("Lamp", Products[^1].Name);
        Assert.Equal("Lamp", Cell(cut, 12, 0).TextContent);
        // A second Add starts from a new product and leaves the first one as it was.
        add("Stool");
        Assert.Equal(new[] { "Lamp", "Stool" }, Products.Skip(12).Select(p => p.Name));

        // Kept by reference so that the delete is checked against that object and not only against
        // the count.
        var first = Products[0];
        cut.FindAll("tbody tr.GridRow")[0].QuerySelector("button[title=Delete]").Click();
        Assert.Contains("open", Dialog(cut, "Confirmation").ClassName);
        Dialog(cut, "Confirmation").QuerySelectorAll("footer button").Single(b => b.TextContent == "Yes").Click();
        // Two adds make 14 products, and the delete leaves 13.
        Assert.Equal(13, Products.Count);
        Assert.DoesNotContain(first, Products);
        // The rows left on screen follow the list order exactly, with no gap where the deleted row
        // was.
        Assert.Equal(Products.Select(p => p.Name), Names(cut));
    }

    [Fact]
    public void NextGridSpeed_EachAdd1000_AddsAThousandRows()
    {
        var cut = Render<NextGridSpeedPage>();
        IElement addButton() => cut.FindAll("button").Single(b => b.TextContent == "Add 1000");

        // Virtualize renders only the rows in view, so the rows are counted in the grid's list.
        var grid = cut.FindComponents<IComponent>().Select(c => c.Instance).Single(c => c.GetType().Name == "NextGrid`1");
        // GetProperty with no binding flags finds only public properties. A missing ManagedList
        // gives null, and the call then throws.
        int rows() => ((System.Collections.IEnumerable)grid.GetType().GetProperty("ManagedList").GetValue(grid)).Cast<object>().Count();

        addButton().Click();
        Assert.Equal(1000, rows());
        // The fifth cell of the first rendered row holds text built from its position, which shows
        // that the generated data renders.
        Assert.Equal("Cell 4, 0", cut.Find("tbody tr.GridRow").QuerySelectorAll("td")[4].TextContent);
        addButton().Click();
        // A second click appends another thousand rows instead of replacing the first batch.
        Assert.Equal(2000, rows());
    }

    [Fact]
    public void NextGridLayout_RadioButtons_SwitchBetweenTableAndCards()
    {
        var cut = Render<NextGridLayoutPage>();
        // The hidden Avatar column has no header in the table.
        Assert.Equal(new[] { "First Name", "Last Name", "Salary" }, Texts(cut.FindAll("th.GridHeader .Content")));
        Assert.Equal(7, cut.FindAll("tbody tr.GridRow").Count);
        Assert.Empty(cut.FindAll("article.CellsStack"));
        Assert.Empty(cut.FindAll(".stack-avatar"));

        // The second radio switches to the card layout. Every row becomes an article.CellsStack,
        // and the Avatar column, hidden in the table, now renders.
        cut.FindAll("input[type=radio]")[1].Change("1");
        Assert.Empty(cut.FindAll("tbody tr.GridRow"));
        Assert.Equal(7, cut.FindAll("article.CellsStack").Count);
        Assert.Equal(7, cut.FindAll(".stack-avatar").Count);

        // Switching back must remove the cards and avatars again, not just add the table rows.
        cut.FindAll("input[type=radio]")[0].Change("0");
        Assert.Equal(7, cut.FindAll("tbody tr.GridRow").Count);
        Assert.Empty(cut.FindAll("article.CellsStack"));
        Assert.Empty(cut.FindAll(".stack-avatar"));
    }

    [Fact]
    public void NextGridDetails_DetailsLineFollowsTheDropDown_AndAddSavesTheDescription()
    {
        var cut = Render<NextGridDetailsPage>();
        // Picks a details-visibility option. item() is called again for the mouseup so that the
        // event reaches the element rendered after the mousedown.
        void choose(string option)
        {
            cut.Find(".DropDownButton").Click();
            IElement item() => cut.FindAll(".DropPanel .Item").Single(i => i.TextContent.Trim() == option);
            item().MouseDown();
            item().MouseUp();
        }
        // Counts the details lines that hold a real description, because products without one show
        // placeholder text.
        int described() => cut.FindAll("td[colspan]").Count(td => !td.TextContent.Contains("(Description is not set)"));

        // SelectedOnly: only the selected row shows its details line.
        Assert.Empty(cut.FindAll("td[colspan]"));
        // A mousedown alone selects the row and makes its details line appear.
        cut.FindAll("tbody tr.GridRow")[0].QuerySelector("td").MouseDown();
        Assert.Equal("Adjustable chair with armrests.", cut.Find("td[colspan]").TextContent.Trim());

        choose("Visible");
        // Visible gives one details line per product, 12 in all, and 3 of those products have a
        // description.
        Assert.Equal(12, cut.FindAll("td[colspan]").Count);
        Assert.Equal(3, described());

        choose("Hidden");
        Assert.Empty(cut.FindAll("td[colspan]"));

        choose("Visible");
        // The second details line belongs to Products[1], and its tool button opens the
        // Description dialog for that product.
        cut.FindAll("td[colspan]")[1].QuerySelector(".ToolButton").Click();
        Assert.Contains("open", Dialog(cut, "Description").ClassName);
        cut.Find(".DialogBehind.open textarea").Input("A sturdy desk.");
        // Limited to the open dialog so that an Ok button in a closed dialog cannot match.
        cut.FindAll(".DialogBehind.open footer button").Single(b => b.TextContent == "Ok").Click();
        Assert.Equal("A sturdy desk.", Products[1].Description);
        Assert.Equal("A sturdy desk.", cut.FindAll("td[colspan]")[1].TextContent.Trim());
    }

    [Fact]
    public void DataGridGrouping_GroupByCategory_ShowsRowsUnderOneHeaderPerCategory()
    {
        var cut = Render<DataGridGroupingPage>();
        Assert.Empty(cut.FindAll("th.GroupHeader"));
        // Before grouping, all 12 products render as plain rows.
        Assert.Equal(12, cut.FindAll("tbody tr.GridRow").Count);

        cut.FindAll("button").Single(b => b.TextContent == "Group by Category").Click();

        AssertGroupedByCategory(cut);
    }

    [Fact]
    public void PivotGrid_ShowsOneRowPerColumn_OneCellPerItem_AndClickSelectsARow()
    {
        // Takes the first three products so the cell values are known: Office chair at 129, Desk
        // at 249 and Bookshelf at 89.
        var items = Products.Take(3).ToList();
        var cut = Render<PivotGrid<Product>>(p => p
            .Add(g => g.ItemsSource, items)
            .Add(g => g.ChildContent, (RenderFragment)(b =>
            {
                b.OpenComponent<TextColumn<Product>>(0);
                b.AddAttribute(1, "HeaderText", "Name");
                b.AddAttribute(2, "DataField", "Name");
                b.CloseComponent();
                b.OpenComponent<TextColumn<Product>>(3);
                b.AddAttribute(4, "HeaderText", "Price");
                // The Price column has no DataField and renders through its CellTemplate, which
                // adds USD after the price.
                b.AddAttribute(5, "CellTemplate", (RenderFragment<Product>)(item => c => c.AddContent(6, $"{item.Price} USD")));
                b.CloseComponent();
            })));

        // A pivot grid turns each column into a row, so two columns give two rows, each with one
        // cell per item.
        var rows = cut.FindAll(".Row");
        Assert.Equal(2, rows.Count);
        Assert.Equal("Name", rows[0].QuerySelector(".HeaderCell").TextContent.Trim());
        Assert.Equal(new[] { "Office chair", "Desk", "Bookshelf" }, Texts(rows[0].QuerySelectorAll(".Cell")));
        Assert.Equal(new[] { "129 USD", "249 USD", "89 USD" }, Texts(rows[1].QuerySelectorAll(".Cell")));

        cut.FindAll(".Row")[1].Click();
        // The click adds Selected to the clicked row, and the first row keeps the plain Row class.
        Assert.Equal(new[] { "Row", "Row Selected" }, cut.FindAll(".Row").Select(r => r.ClassName).ToArray());
    }
}

/// <summary>
/// The rules the /NextGrid page rests on: sorting, grouping, selection, keys, footer and lines.
/// </summary>
public class NextGridRulesTests : GridTestBase
{
    [Fact]
    public async Task HeaderClick_SortsAscending_AndTheHeaderMenu_SortsDescending()
    {
        var cut = Render<NextGridPage>();
        // Names in list order, used to build the expected ascending and descending orders.
        var names = Products.Select(p => p.Name).ToList();

        Header(cut, "Product").Click();
        // A plain header click sorts ascending and must match the default string order that LINQ
        // uses.
        Assert.Equal(names.Order(), Names(cut));

        // The header menu is opened by calling OnRightClick with a pointer position. The call goes
        // through InvokeAsync so it runs on the renderer's dispatcher.
        var header = cut.FindComponents<GridHeader>().Single(h => h.Instance.Text == "Product");
        await cut.InvokeAsync(() => header.Instance.OnRightClick(120, 40));
        Assert.Equal(new[] { "Sort ascending", "Sort descending" }, Texts(cut.FindAll(".PopupMenu .PopupMenuOption")));
        cut.FindAll(".PopupMenuOption").Single(o => o.TextContent.Trim() == "Sort descending").Click();

        Assert.Equal(names.OrderDescending(), Names(cut));
        // Choosing an option also closes the menu.
        Assert.Empty(cut.FindAll(".PopupMenu"));

        // Sorting another column moves the sort arrow to its header.
        Header(cut, "Category").Click();
        // The sort arrow is an svg inside the header, and it moves to the newly sorted column.
        Assert.NotNull(Header(cut, "Category").QuerySelector("svg"));
        Assert.Null(Header(cut, "Product").QuerySelector("svg"));
    }

    [Fact]
    public void AddDialog_SpinButton_StepsThePrice_AndKeepsTheDialogOpen()
    {
        var cut = Render<NextGridPage>();
        cut.FindAll(".ToolButton").First(b => b.TextContent.Contains("Add")).Click();
        cut.Find("form input.TextBox").Input("Lamp");

        // One spin-button click inside the dialog must leave the price input at 1 and must not
        // submit the form.
        Dialog(cut, "Add product").QuerySelector(".SpinButtons button").Click();

        Assert.Contains("open", Dialog(cut, "Add product").ClassName);
        Assert.Equal("1", Dialog(cut, "Add product").QuerySelector(".SpinTextBox input").GetAttribute("value"));
        // The count stays at 12 because the spin click neither closes the dialog nor adds the
        // product.
        Assert.Equal(12, Products.Count);
    }

    [Fact]
    public void CategoryGroupButton_GroupsTheRows_AndUngroupRestoresThem()
    {
        var cut = Render<NextGridPage>();

        // The group button sits in the Category header, and its caption switches between Group and
        // Ungroup.
        Header(cut, "Category").QuerySelector("button.GroupButton").Click();
        AssertGroupedByCategory(cut);
        Assert.Equal("Ungroup", Header(cut, "Category").QuerySelector("button.GroupButton").TextContent);

        Header(cut, "Category").QuerySelector("button.GroupButton").Click();
        Assert.Empty(cut.FindAll("th.GroupHeader"));
        // Ungrouping brings back the original list order, not the grouped order.
        Assert.Equal(Products.Select(p => p.Name), Names(cut));
    }

    [Fact]
    public void SortingWhileGrouped_SortsInsideEachGroup()
    {
        var cut = Render<NextGridPage>();
        Header(cut, "Category").QuerySelector("button.GroupButton").Click();

        // A header click while grouped keeps the three groups and sorts the rows inside each one.
        Header(cut, "Product").Click();

        Assert.Equal(3, cut.FindAll("th.GroupHeader").Count);
        // The first group, Furniture, must hold these four products in ascending name order.
        Assert.Equal(new[] { "Bookshelf", "Desk", "Office chair", "Sofa" },
            Texts(cut.FindAll("tbody")[0].QuerySelectorAll("tr.GridRow").Select(r => r.QuerySelector("td"))));
    }

    [Fact]
    public void SingleCellSelection_SelectsTheCell_AndOffSelectsTheWholeRow()
    {
        var cut = Render<NextGridPage>();
        // Gives the indexes of the selected cells counted across the whole table, row by row. With
        // 8 columns, row r and column c have index r * 8 + c.
        int[] selected() => cut.FindAll("td.GridCell")
            .Select((td, i) => (td, i)).Where(c => c.td.ClassList.Contains("IsSelected")).Select(c => c.i).ToArray();

        Cell(cut, 1, 2).MouseDown();
        // Row 1, column 2 gives 1 * 8 + 2 = 10, so exactly one cell is selected.
        Assert.Equal(new[] { 8 + 2 }, selected());
        Assert.Same(Products[1], cut.Instance.SelectedProduct);

        // The second toggle turns single-cell selection off, and after that a mousedown selects
        // every cell of the row.
        cut.FindAll(".ToggleSwitch")[1].Click();
        Cell(cut, 3, 0).MouseDown();
        // Row 3 covers the indexes 24 through 31.
        Assert.Equal(Enumerable.Range(3 * 8, 8), selected());
        Assert.Same(Products[3], cut.Instance.SelectedProduct);
    }

    [Fact]
    public void HomeEndAndArrows_MoveTheSelection_AndStopAtTheEnds()
    {
        var cut = Render<NextGridPage>();
        // Keys are sent to the table element itself, not to a cell.
        void key(string key) => cut.Find("table.NextGrid").KeyDown(new KeyboardEventArgs { Key = key });
        void selects(int index)
        {
            Assert.Same(Products[index], cut.Instance.SelectedProduct);
            Assert.Contains("IsSelected", Cell(cut, index, 0).ClassName);
        }
        Cell(cut, 0, 0).MouseDown();

        // ArrowUp on the first row stays there instead of wrapping around.
        key("ArrowUp");
        selects(0);
        key("ArrowDown");
        selects(1);
        key("End");
        // End goes to the last of the 12 rows, index 11, and ArrowDown there stays put.
        selects(11);
        key("ArrowDown");
        selects(11);
        key("ArrowUp");
        selects(10);
        key("Home");
        selects(0);
        // ArrowRight moves the selected cell along the row, and the first cell loses IsSelected.
        key("ArrowRight");
        Assert.Contains("IsSelected", Cell(cut, 0, 1).ClassName);
        Assert.DoesNotContain("IsSelected", Cell(cut, 0, 0).ClassName);
    }

    [Fact]
    public void ArrowDown_AfterAHeaderSort_SelectsTheNextRowShown()
    {
        var cut = Render<NextGridPage>();
        // After a sort, ArrowDown must follow the displayed order rather than the list order, so
        // the expected name is read from the screen.
        Header(cut, "Product").Click();
        var names = Names(cut);
        Cell(cut, 0, 0).MouseDown();

        cut.Find("table.NextGrid").KeyDown(new KeyboardEventArgs { Key = "ArrowDown" });

        Assert.Equal(names[1], cut.Instance.SelectedProduct.Name);
        Assert.Contains("IsSelected", Cell(cut, 1, 0).ClassName);
    }

    [Fact]
    public void Toggles_ShowTheFooterRow_AndSwitchTheGridLines()
    {
        var cut = Render<NextGridPage>();
        var toggles = () => cut.FindAll(".ToggleSwitch");
        // There is no footer at first, and every cell starts with both grid lines.
        Assert.Empty(cut.FindAll("tfoot"));
        Assert.All(cut.FindAll("td.GridCell"), td => Assert.Contains("GridLinesBoth", td.ClassName));

        // The third toggle adds the footer row: a Total: label in the first column and empty cells
        // for the other seven.
        toggles()[2].Click();
        Assert.Equal(new[] { "Total:", "", "", "", "", "", "", "" }, Texts(cut.FindAll("tfoot tr.GridFooters td")));

        // The first toggle changes the line class on every cell from both to none.
        toggles()[0].Click();
        Assert.All(cut.FindAll("td.GridCell"), td => Assert.Contains("GridLinesNone", td.ClassName));
    }

    /// <summary>
    /// A grid of the products in a table layout whose details line shows the column at detailsCol,
    /// with one groupable text column per header and data field.
    /// </summary>
    private IRenderedComponent<NextGrid<Product>> ProductGrid(int? detailsCol, params (string Header, string Field)[] columns)
        => Render<NextGrid<Product>>(p => p
            .Add(g => g.ItemsSource, Products)
            .Add(g => g.ChildContent, (RenderFragment)(b =>
            {
                b.OpenComponent<DetailsGridLayout<Product>>(0);
                // With null, every column stays in the table. With an index, that column moves
                // into the details line.
                b.AddAttribute(1, "DetailsCol", detailsCol);
                b.AddAttribute(2, "DetailsVisibility", DetailsVisibility.Visible);
                b.CloseComponent();
                foreach (var (header, field) in columns)
                {
                    b.OpenComponent<TextColumn<Product>>(3);
                    b.AddAttribute(4, "HeaderText", header);
                    b.AddAttribute(5, "DataField", field);
                    // Every column can group, so every header gets a group button.
                    b.AddAttribute(6, "CanGroupBy", true);
                    b.CloseComponent();
                }
            })));

    [Fact]
    public void DetailsColumn_ShowsOnlyInTheDetailsLine()
    {
        // Column 0, Product, moves into the details line, so only Category keeps a header.
        var cut = ProductGrid(0, ("Product", "Name"), ("Category", "Category"));

        Assert.Equal(new[] { "Category" }, Texts(cut.FindAll("th.GridHeader .Content")));
        var rows = cut.FindAll("tbody tr.GridRow");
        // Each product takes two GridRow rows: first its data row, then a details row holding the
        // name.
        Assert.Equal(new[] { "Furniture" }, Texts(rows[0].QuerySelectorAll("td")));
        Assert.Equal(new[] { "Office chair" }, Texts(rows[1].QuerySelectorAll("td")));
    }

    [Fact]
    public void Grouping_NeedsAField_ShowsNoValueAsAnEmptyHeader_AndUngroupingKeepsTheOtherGroups()
    {
        // The Note column has no DataField.
        var cut = ProductGrid(null, ("Product", "Name"), ("Category", "Category"), ("Unit", "Unit"),
            ("Description", "Description"), ("Note", null));
        void group(string header) => Header(cut, header).QuerySelector("button.GroupButton").Click();

        // Grouping a column that has no field does nothing, and its button keeps the Group
        // caption.
        group("Note");
        Assert.Empty(cut.FindAll("th.GroupHeader"));
        Assert.Equal("Group", Header(cut, "Note").QuerySelector("button.GroupButton").TextContent);

        group("Description");
        // Products without a description form a group whose header is empty, so four groups show.
        Assert.Equal(new[] { "Adjustable chair with armrests.", "", "Crisp red apples.", "14-inch laptop with 16 GB of memory." },
            Texts(cut.FindAll("th.GroupHeader")));
        // Clears the description grouping before the next one.
        group("Description");

        group("Category");
        // With Category and then Unit grouped, the headers shown are the units. Ungrouping Unit
        // must bring back the Category grouping instead of clearing both.
        group("Unit");
        Assert.Equal(new[] { "pcs", "kg", "l" }, Texts(cut.FindAll("th.GroupHeader")));
        group("Unit");
        AssertGroupedByCategory(cut);
    }
}
