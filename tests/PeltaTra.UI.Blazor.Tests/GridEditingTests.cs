/*
 * Drives in-place editing on the /NextGrid page through bUnit. A cell is pressed twice to start
 * editing, and the editor inside the cell marked IsEditing is then used. Each test checks both the
 * shared product list and the rendered cell text. Editing ends by blur, by Enter or by picking a
 * drop-down item, and each of these must write the value and remove the IsEditing class. A grid
 * built by hand shows that a column without CanEdit can be selected but never starts editing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using PeltaTra.UI.Blazor.Demo.Models;
using PeltaTra.UI.Blazor.Demo.Pages;

namespace PeltaTra.UI.Blazor.Tests;

/// <summary>
/// Inplace editing in the grid: which cells start editing and how each editor writes its value back.
/// </summary>
public class GridEditingTests : GridTestBase
{
    /// <summary>Selects the cell, then presses it again to edit it.</summary>
    private static void Edit(IRenderedComponent<NextGridPage> cut, int row, int col)
    {
        Press(cut, row, col);
        Press(cut, row, col);
        // The test fails here, not later, if the second press did not start editing, so every test
        // below starts from a cell in edit mode.
        Assert.Contains("IsEditing", Cell(cut, row, col).ClassName);
    }

    [Fact]
    public void Price_SpinButtonThenLeavingTheEditor_WritesTheValue()
    {
        var cut = Render<NextGridPage>();
        Edit(cut, 0, 2);

        // One spin-button click moves the office chair's price from 129 to 130. The blur that
        // follows ends editing, and then the product, the class and the cell text with its USD
        // suffix are checked.
        cut.Find("td.IsEditing .SpinButtons button").Click();
        cut.Find("td.IsEditing .InplaceInput").Blur();

        Assert.Equal(130, Products[0].Price);
        Assert.DoesNotContain("IsEditing", Cell(cut, 0, 2).ClassName);
        Assert.Equal("130 USD", Cell(cut, 0, 2).TextContent);
    }

    [Fact]
    public void LastRestock_TypedDateAndEnter_WritesTheDate()
    {
        var cut = Render<NextGridPage>();
        Edit(cut, 1, 5);
        Assert.NotNull(cut.Find("td.IsEditing .DatePicker"));

        // The typed text is year-month-day and Enter commits it. It must land as 15 January 2027
        // and leave no cell in the grid editing.
        cut.Find("td.IsEditing .InplaceInput").Input("2027-01-15");
        cut.Find("td.IsEditing .InplaceInput").KeyDown(new KeyboardEventArgs { Key = "Enter" });

        Assert.Equal(new DateOnly(2027, 1, 15), Products[1].LastRestock);
        Assert.Empty(cut.FindAll("td.IsEditing"));
    }

    [Fact]
    public void Category_DropDownChoice_IsWrittenBack()
    {
        var cut = Render<NextGridPage>();
        Edit(cut, 0, 1);

        cut.Find("td.IsEditing .DropDownButton").Click();
        // Single fails the test if the open list shows no Technology item or more than one.
        var technology = () => cut.FindAll("td.IsEditing .Item").Single(i => i.TextContent.Trim() == "Technology");
        // A mousedown alone picks the item, with no mouseup or click after it, and that pick must
        // also end editing.
        technology().MouseDown();

        Assert.Equal("Technology", Products[0].Category);
        Assert.Equal("Technology", Cell(cut, 0, 1).TextContent);
        Assert.DoesNotContain("IsEditing", Cell(cut, 0, 1).ClassName);
    }

    [Fact]
    public void ColumnWithoutCanEdit_NeverStartsEditing()
    {
        // Builds a bare grid with a details layout and one drop-down column that has ItemsSource
        // and DataField but no CanEdit.
        var cut = Render<NextGrid<Product>>(p => p
            .Add(g => g.ItemsSource, Products)
            .Add(g => g.ChildContent, (RenderFragment)(b =>
            {
                b.OpenComponent<DetailsGridLayout<Product>>(0);
                b.CloseComponent();
                // A drop-down column always has an editor; only CanEdit is missing.
                b.OpenComponent<DropDownListColumn<Product, string>>(1);
                b.AddAttribute(2, "ItemsSource", new[] { "Food" });
                b.AddAttribute(3, "DataField", "Category");
                b.CloseComponent();
            })));

        // The same two presses that start editing on the demo page are repeated, so what is tested
        // is the CanEdit gate and not the gesture.
        Press(cut, 0, 0);
        Press(cut, 0, 0);

        Assert.Contains("IsSelected", Cell(cut, 0, 0).ClassName);
        Assert.DoesNotContain("IsEditing", Cell(cut, 0, 0).ClassName);
        // With no drop-down button anywhere, the column's editor was never rendered.
        Assert.Empty(cut.FindAll(".DropDownButton"));
    }
}
