using AngleSharp.Dom;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using PeltaTra.UI.Blazor.Demo.Pages;

namespace PeltaTra.UI.Blazor.Tests;

public class InputPagesTests : DemoTestContext
{
    private static IElement Item(IRenderedComponent<DropDownListPage> cut, string text)
        => cut.FindAll(".DropPanel .Item").Single(i => i.TextContent == text);

    // The button opens the list; a press on an item chooses it and the release closes the list.
    [Fact]
    public void DropDownList_choosing_an_item_closes_the_list_and_shows_it()
    {
        var cut = Render<DropDownListPage>();

        cut.FindAll("button.DropDownButton")[0].Click();
        Assert.Contains("isOpen", cut.FindAll("button.DropDownButton")[0].ClassName);
        Item(cut, "Banana").MouseDown();
        Item(cut, "Banana").MouseUp();

        Assert.Empty(cut.FindAll(".DropPanel"));
        Assert.Contains("Selected is: Banana", cut.Markup);
        Assert.Equal("Banana", cut.FindAll("button.DropDownButton")[0].QuerySelector("span")!.TextContent);
    }

    // Check boxes add and remove items; the checks are still there when the list opens again.
    [Fact]
    public void DropDownList_check_boxes_keep_the_checked_items()
    {
        var cut = Render<DropDownListPage>();

        cut.FindAll("button.DropDownButton")[1].Click();
        Item(cut, "Apple").QuerySelector("input")!.Change(true);
        Item(cut, "Pear").QuerySelector("input")!.Change(true);
        Item(cut, "Cherry").QuerySelector("input")!.Change(true);
        Item(cut, "Apple").QuerySelector("input")!.Change(false);
        Assert.Contains("Checked are: Pear, Cherry", cut.Markup);

        cut.FindAll("button.DropDownButton")[1].Click();
        cut.FindAll("button.DropDownButton")[1].Click();

        Assert.Equal(new[] { "Cherry", "Pear" },
            cut.FindAll(".DropPanel .Item").Where(i => i.QuerySelector("input")!.HasAttribute("checked")).Select(i => i.TextContent));
    }

    // The panel's reference that its script was handed is released when the list closes.
    [Fact]
    public void DropDownList_closing_releases_the_panel_reference()
    {
        var cut = Render<DropDownListPage>();
        cut.FindAll("button.DropDownButton")[0].Click();
        var panel = (DotNetObjectReference<DropPanel>)JSInterop.Invocations["connect"].Single().Arguments[0]!;

        Item(cut, "Banana").MouseDown();
        Item(cut, "Banana").MouseUp();

        Assert.Throws<ObjectDisposedException>(() => panel.Value);
    }

    // A check-box list whose owner passes no list again on a later render still opens.
    [Fact]
    public void DropDownList_check_boxes_open_after_the_owner_passes_no_list_again()
    {
        var cut = Render<DropDownList<string>>(p => p
            .Add(d => d.ItemsSource, new[] { "Apple", "Pear" })
            .Add(d => d.CheckBoxes, true)
            .Add(d => d.CheckedItems, null));
        cut.Render(p => p.Add(d => d.CheckedItems, null));

        cut.Find("button.DropDownButton").Click();
        cut.FindAll(".DropPanel .Item input")[1].Change(true);
        Assert.Equal(new[] { "Pear" }, cut.Instance.CheckedItems);
    }

    // A press on an item selects it.
    [Fact]
    public void ListBox_press_on_item_selects_it()
    {
        var cut = Render<ListBoxPage>();

        cut.FindAll(".ListBox .Item").Single(i => i.TextContent == "Cherry").MouseDown();

        Assert.Contains("Selected is: Cherry", cut.Markup);
        Assert.Equal("Cherry", cut.Find(".ListBox .Item.Selected").TextContent);
    }

    // The selected item is marked by equality, so a list of numbers marks it too.
    [Fact]
    public void ListBox_marks_an_equal_selected_value()
    {
        var cut = Render<ListBox<int>>(p => p
            .Add(l => l.ItemsSource, new List<int> { 1, 2, 3 })
            .Add(l => l.SelectedItem, 2));

        Assert.Equal("2", cut.Find(".ListBox .Item.Selected").TextContent);
    }

    // Home/End jump to the ends, arrows move one step and stop at both ends.
    [Fact]
    public void ListBox_keys_move_the_selection_and_stop_at_both_ends()
    {
        var cut = Render<ListBoxPage>();
        string Press(string key)
        {
            cut.Find(".ListBox").KeyDown(new KeyboardEventArgs { Key = key });
            return cut.Find(".ListBox .Item.Selected").TextContent;
        }

        Assert.Equal("Plum", Press("End"));
        Assert.Equal("Plum", Press("ArrowDown"));
        Assert.Equal("Pear", Press("ArrowUp"));
        Assert.Equal("Apple", Press("Home"));
        Assert.Equal("Apple", Press("ArrowUp"));
        Assert.Equal("Banana", Press("ArrowDown"));
        Assert.Contains("Selected is: Banana", cut.Markup);
    }

    // Typing shows the matches, a click on one puts it into the box.
    [Fact]
    public void SearchBox_typing_shows_matches_and_click_picks_one()
    {
        var cut = Render<SearchBoxPage>();
        var box = cut.FindAll(".SearchBoxBase")[0];

        box.QuerySelector("input")!.Input("lis");
        Assert.Equal(new[] { "Lisa Bernard" }, cut.FindAll(".SearchResult").Select(r => r.TextContent));
        cut.Find(".SearchResult").Click();

        Assert.Empty(cut.FindAll(".SearchResult"));
        Assert.Equal("Lisa Bernard", cut.FindAll(".SearchBoxBase input")[0].GetAttribute("value"));
    }

    // End and a first ArrowUp highlight the last result, the arrows stop at both ends,
    // Enter picks the highlighted result.
    [Fact]
    public void SearchBox_keys_move_the_highlight_within_the_results_and_Enter_picks()
    {
        var cut = Render<SearchBoxPage>();
        string Press(string key)
        {
            cut.FindAll(".SearchBoxBase input")[0].KeyDown(new KeyboardEventArgs { Key = key });
            return cut.Find(".SearchResult.Selected").TextContent;
        }

        cut.FindAll(".SearchBoxBase input")[0].Input("son");
        Assert.Equal(5, cut.FindAll(".SearchResult").Count);

        Assert.Equal("Susan Johnson", Press("ArrowUp"));
        Assert.Equal("Susan Johnson", Press("ArrowDown"));
        Assert.Equal("George Anderson", Press("Home"));
        Assert.Equal("George Anderson", Press("ArrowUp"));
        Assert.Equal("Susan Johnson", Press("End"));
        Assert.Equal("Jill Peterson", Press("ArrowUp"));
        cut.FindAll(".SearchBoxBase input")[0].KeyDown(new KeyboardEventArgs { Key = "Enter" });

        Assert.Empty(cut.FindAll(".SearchResult"));
        Assert.Equal("Jill Peterson", cut.FindAll(".SearchBoxBase input")[0].GetAttribute("value"));
    }

    // The separator and a pick add tags; Backspace in the empty box first selects the
    // last tag, then deletes it.
    [Fact]
    public void SearchBox_tags_are_added_by_separator_and_pick_and_removed_by_Backspace()
    {
        var cut = Render<SearchBoxPage>();
        IElement Input() => cut.FindAll(".SearchBoxBase input")[1];
        string[] Tags() => cut.FindAll(".SearchBoxBase")[1].QuerySelectorAll(".Tag").Select(t => t.TextContent).ToArray();

        Input().Input("Fish");
        Input().KeyDown(new KeyboardEventArgs { Key = "," });
        Input().Input("chee");
        cut.Find(".SearchResult").Click();
        Assert.Equal(new[] { "Apple", "Egg", "Milk", "Fish", "Cheese" }, Tags());
        Assert.Equal("", Input().GetAttribute("value"));

        Input().KeyDown(new KeyboardEventArgs { Key = "Backspace" });
        Assert.Equal("Cheese", cut.Find(".Tag.Selected").TextContent);
        Input().KeyDown(new KeyboardEventArgs { Key = "Backspace" });

        Assert.Equal(new[] { "Apple", "Egg", "Milk", "Fish" }, Tags());
    }

    // The owner bound to Tags hears of every change of the list.
    [Fact]
    public void SearchBox_reports_added_and_removed_tags_to_its_owner()
    {
        var tags = new List<string> { "Apple" };
        var reports = new List<string>();
        var cut = Render<SearchBox<string>>(parameters => parameters
            .Add(p => p.ItemsSource, new List<string> { "Apple", "Egg" })
            .Add(p => p.Tags, tags)
            .Add(p => p.TagsChanged, changed => reports.Add(string.Join(",", changed))));

        cut.Find("input").Input("Egg");
        cut.Find("input").KeyDown(new KeyboardEventArgs { Key = "," });
        cut.Find("input").KeyDown(new KeyboardEventArgs { Key = "Backspace" });
        cut.Find("input").KeyDown(new KeyboardEventArgs { Key = "Backspace" });

        Assert.Equal(new[] { "Apple,Egg", "Apple" }, reports);
    }

    // The tags bar follows the list and selection its owner passes, and deleting the
    // last tag left leaves none selected.
    [Fact]
    public async Task TagsBar_follows_its_parameters_and_deleting_the_last_tag_selects_none()
    {
        var tags = new List<string> { "a", "b", "c" };
        var cut = Render<TagsBar>(p => p.Add(t => t.Tags, tags).Add(t => t.SelectedTagIndex, 1));
        Assert.Equal("b", cut.Find(".Tag.Selected").TextContent);

        var other = new List<string> { "x" };
        cut.Render(p => p.Add(t => t.Tags, other).Add(t => t.SelectedTagIndex, 0));
        await cut.InvokeAsync(cut.Instance.DeleteSelected);
        Assert.Empty(other);
        Assert.Equal(new[] { "a", "b", "c" }, tags);

        other.AddRange(new[] { "y", "z" });
        cut.Render(p => p.Add(t => t.Tags, other));
        await cut.InvokeAsync(cut.Instance.DeleteSelected);
        Assert.Equal(new[] { "y", "z" }, other);
        Assert.Equal("z", cut.Find(".Tag.Selected").TextContent);
    }

    // The star in the third box toggles the favourite without picking the result.
    [Fact]
    public void SearchBox_favourite_star_toggles_without_picking()
    {
        var cut = Render<SearchBoxPage>();

        cut.FindAll(".SearchBoxBase input")[2].Input("lisa");
        cut.Find("a[title='Toggle Favorite']").Click();
        Assert.Equal("images/star.svg", cut.Find("a[title='Toggle Favorite'] img").GetAttribute("src"));
        cut.Find("a[title='Toggle Favorite']").Click();

        Assert.Equal("images/star_filled.svg", cut.Find("a[title='Toggle Favorite'] img").GetAttribute("src"));
        Assert.Empty(cut.FindAll(".SearchBoxBase")[2].QuerySelectorAll(".Tag"));
    }
}
