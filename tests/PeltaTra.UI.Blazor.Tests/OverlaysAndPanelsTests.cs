/*
 * Exercises the overlay and panel components, mostly through their demo pages and sometimes
 * rendered bare with parameters set in the test. RenderRoute finds a page type by its route
 * template in the demo assembly, so a page can be rendered without naming its class. ByText,
 * ClickButton and Pick find elements by trimmed text and look them up again after each event. Some
 * actions have no DOM event, such as a right-click position or a click outside a panel. For those,
 * the tests call component methods directly inside InvokeAsync.
 */
using System.Reflection;
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using PeltaTra.UI.Blazor.Demo.Pages;

namespace PeltaTra.UI.Blazor.Tests;

/// <summary>
/// Dialog, Misc, PageControl, NavigationView, PopupMenu and Toast pages, plus TabsControl, Header
/// and the demo's Heading, used as a user would.
/// </summary>
public class OverlaysAndPanelsTests : DemoTestContext
{
    /// <summary>Renders the demo page that the app routes to the given path.</summary>
    private IRenderedComponent<IComponent> RenderRoute(string route)
    {
        // Scans every type in the demo assembly for a RouteAttribute whose template equals the
        // path. Single throws when no page has that route or more than one does.
        var page = typeof(PeltaTra.UI.Blazor.Demo.Program).Assembly.GetTypes()
            .Single(t => t.GetCustomAttributes<RouteAttribute>().Any(r => r.Template == route));
        // Renders the found type as the only component of a fragment, which is why the result is
        // typed as IComponent.
        return Render(b => { b.OpenComponent(0, page); b.CloseComponent(); });
    }

    private static IElement ByText(IEnumerable<IElement> elements, string text)
        => elements.Single(e => e.TextContent.Trim() == text);

    private static void ClickButton<T>(IRenderedComponent<T> cut, string text) where T : IComponent
        => ByText(cut.FindAll("button"), text).Click();

    /// <summary>Opens the index-th drop-down of the page and mouses down/up on an item.</summary>
    private static void Pick<T>(IRenderedComponent<T> cut, int index, string item) where T : IComponent
    {
        cut.FindAll("button.DropDownButton")[index].Click();
        // The item is found again for the mouseup so that the event reaches the element rendered
        // after the mousedown.
        ByText(cut.FindAll(".DropPanel .Item"), item).MouseDown();
        ByText(cut.FindAll(".DropPanel .Item"), item).MouseUp();
    }

    [Fact]
    public void Dialog_OpenThenCancelOrTitleClose_ClosesIt()
    {
        var cut = Render<DialogPage>();
        // The dialog stays in the markup while closed, and its state is a class on the backdrop.
        Assert.Contains("closed", cut.Find("div.DialogBehind").ClassList);

        ClickButton(cut, "Open dialog");
        Assert.Contains("open", cut.Find("div.DialogBehind").ClassList);
        ClickButton(cut, "Cancel");
        Assert.Contains("closed", cut.Find("div.DialogBehind").ClassList);

        ClickButton(cut, "Open dialog");
        // The title bar's close button closes the dialog just as Cancel does.
        cut.Find("header button.ToolButton").Click();
        Assert.Contains("closed", cut.Find("div.DialogBehind").ClassList);
    }

    // Enter presses the primary button; without one it does nothing.
    [Fact]
    public void Dialog_Enter_PressesPrimaryButton_AndWithoutOneDoesNothing()
    {
        var page = Render<DialogPage>();
        ClickButton(page, "Open dialog");
        // On the demo page, the primary button closes the dialog, so Enter leaves it closed.
        page.Find("div.DialogBehind").KeyDown(new KeyboardEventArgs { Key = "Enter" });
        Assert.Contains("closed", page.Find("div.DialogBehind").ClassList);

        var pressed = new List<DialogButton>();
        // A bare dialog with Cancel as its primary button records each button it reports.
        var dialog = Render<Dialog>(p => p
            .Add(d => d.IsOpen, true)
            .Add(d => d.PrimaryButton, DialogButton.Cancel)
            .Add(d => d.OnButtonClick, b => pressed.Add(b)));
        dialog.Find("div.DialogBehind").KeyDown(new KeyboardEventArgs { Key = "Enter" });
        // Re-rendering with a null PrimaryButton removes the primary button. The second Enter must
        // then report nothing, so the list keeps a single Cancel.
        dialog.Render(p => p.Add(d => d.PrimaryButton, null));
        dialog.Find("div.DialogBehind").KeyDown(new KeyboardEventArgs { Key = "Enter" });
        Assert.Equal(new[] { DialogButton.Cancel }, pressed);
    }

    // A button handler that fails after an await fails the click.
    [Fact]
    public async Task Dialog_ButtonHandlerFailure_FailsTheClick()
    {
        var cut = Render<Dialog>(p => p
            .Add(d => d.IsOpen, true)
            .Add(d => d.Buttons, DialogButton.Ok)
            .Add(d => d.OnButtonClick, async (DialogButton _) => { await Task.Yield(); throw new InvalidOperationException(); }));

        await ByText(cut.FindAll("footer button"), "Ok").ClickAsync(new MouseEventArgs());

        // The failure shows up through the renderer's unhandled-exception task. The wait gives up
        // after five seconds instead of hanging the test.
        Assert.IsType<InvalidOperationException>(await Renderer.UnhandledException.WaitAsync(TimeSpan.FromSeconds(5)));
    }

    [Fact]
    public void Misc_CalloutClose_HidesIt_AndButtonShowsItAgain()
    {
        var cut = Render<MiscPage>();
        // Close removes the callout from the markup entirely.
        ClickButton(cut, "Close");
        Assert.Empty(cut.FindAll(".Callout"));
        ClickButton(cut, "Button");
        Assert.Single(cut.FindAll(".Callout"));
    }

    [Fact]
    public void Misc_SlidePanelHeader_CollapsesAndExpandsItsContent()
    {
        var cut = Render<MiscPage>();
        Assert.Equal(3, cut.FindAll(".SlidePanelHeader").Count);

        cut.FindAll(".SlidePanelHeader")[0].Click();
        // Collapsing the first panel also removes the two headers inside its content, leaving one.
        Assert.Single(cut.FindAll(".SlidePanelHeader"));
        Assert.DoesNotContain("IsExpanded", cut.Find(".SlidePanelHeader").ClassList);

        cut.FindAll(".SlidePanelHeader")[0].Click();
        Assert.Equal(3, cut.FindAll(".SlidePanelHeader").Count);
        Assert.Contains("Header with custom CSS style", cut.Markup);
    }

    [Fact]
    public void Misc_DropDowns_RestyleProgressBar_AndMoveTheCalloutArrow()
    {
        var cut = Render<MiscPage>();
        Assert.Contains("AnchorLocationBottom", cut.Find(".Callout").ClassList);
        // Each Pick opens a different drop-down by its position: the border style, then the bar
        // style, then the callout anchor.
        Pick(cut, 0, "Sunken");
        Pick(cut, 1, "Marquee");
        Pick(cut, 2, "Left");
        Assert.Contains("ProgressBarBorderStyleSunken", cut.Find(".ProgressBar").ClassList);
        Assert.Contains("ProgressBarBarStyleMarquee", cut.Find(".ProgressBar .Bar").ClassList);
        Assert.Contains("AnchorLocationLeft", cut.Find(".Callout").ClassList);
    }

    // The bar's width is written with a decimal point whatever the culture.
    [Fact]
    public void ProgressBar_WidthKeepsTheDecimalPoint_InACommaCulture()
    {
        // The culture is saved here and restored in finally, so the de-DE setting cannot leak into
        // later tests on this thread.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var cut = Render<ProgressBar>(p => p.Add(b => b.Value, 12.5));
            // Formatted with the current culture, 12.5 would read 12,5 under de-DE.
            Assert.Equal("width: 12.5%", cut.Find(".Bar").GetAttribute("style"));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void PageControl_TabClick_ShowsItsPage_MarksItActive_AndNamesIt()
    {
        var cut = Render<PageControlPage>();
        var first = cut.FindAll(".PageControl")[0];
        // The first page control is looked up again after the click because the re-render replaces
        // its element.
        ByText(first.QuerySelectorAll("button.PageTab"), "Advanced").Click();

        first = cut.FindAll(".PageControl")[0];
        Assert.Contains("isActive", ByText(first.QuerySelectorAll("button.PageTab"), "Advanced").ClassList);
        Assert.Contains("Settings page", first.QuerySelector(".PageSheet")!.TextContent);
        // A label elsewhere on the page follows the name of the active tab.
        Assert.Contains("Active page is: Advanced", cut.Markup);
    }

    // The first control starts on Inbox, listing the messages, and the label names it.
    [Fact]
    public void PageControl_StartsOnInbox_ListingMessages_AndNamingIt()
    {
        var cut = Render<PageControlPage>();
        var sheet = cut.FindAll(".PageControl")[0].QuerySelector(".PageSheet")!;
        Assert.Contains("Welcome", sheet.TextContent);
        Assert.Contains("Invoice", sheet.TextContent);
        Assert.Contains("Active page is: Inbox", cut.Markup);
    }

    [Fact]
    public void PageControl_TabsLocationDropDown_PutsTabsLeft()
    {
        var cut = Render<PageControlPage>();
        Assert.Contains("TabsLocationTop", cut.FindAll(".PageControl")[0].ClassList);
        Pick(cut, 0, "Left");
        Assert.Contains("TabsLocationLeft", cut.FindAll(".PageControl")[0].ClassList);
    }

    // Close moves to the page before; closing the last remaining page leaves none.
    [Fact]
    public void PageControl_Close_MovesToPreviousPage_AndOnLastPageLeavesNone()
    {
        var cut = Render<PageControlPage>();
        IElement Second() => cut.FindAll(".PageControl")[1];
        ByText(Second().QuerySelectorAll("button.PageTab"), "Untitled2").Click();

        // The first tool button in the Buttons area closes the active page, Untitled2, which
        // leaves Untitled1 active.
        Second().QuerySelector(".Buttons button.ToolButton")!.Click();
        Assert.Equal("Untitled1", Second().QuerySelector("button.PageTab.isActive")!.TextContent.Trim());
        Assert.Contains("Page 1", Second().QuerySelector(".PageSheet")!.TextContent);

        // Closing the last page left removes all tabs and the sheet.
        Second().QuerySelector(".Buttons button.ToolButton")!.Click();
        Assert.Empty(Second().QuerySelectorAll("button.PageTab"));
        Assert.Null(Second().QuerySelector(".PageSheet"));

        // Close with no pages left does nothing and does not throw.
        Second().QuerySelector(".Buttons button.ToolButton")!.Click();
        Assert.Empty(Second().QuerySelectorAll("button.PageTab"));

        // Closing the first page moves to the one that follows it.
        cut = Render<PageControlPage>();
        Second().QuerySelector(".Buttons button.ToolButton")!.Click();
        Assert.Equal("Untitled2", Second().QuerySelector("button.PageTab.isActive")!.TextContent.Trim());
        Assert.Contains("Page 2", Second().QuerySelector(".PageSheet")!.TextContent);
    }

    // A page the owner passes after the first render becomes the active page.
    [Fact]
    public void PageControl_TakesAnActivePageItsOwnerPassesLater()
    {
        var cut = Render<PageControl>(p => p
            .AddChildContent<PageSheet>(s => s.Add(x => x.TabText, "One").AddChildContent("Page 1"))
            .AddChildContent<PageSheet>(s => s.Add(x => x.TabText, "Two").AddChildContent("Page 2")));

        // Passes the second sheet's instance as ActivePage after the first render, just as an
        // owner component would.
        cut.Render(p => p.Add(c => c.ActivePage, cut.FindComponents<PageSheet>()[1].Instance));

        Assert.Equal("Two", cut.Find("button.PageTab.isActive").TextContent.Trim());
        Assert.Contains("Page 2", cut.Find(".PageSheet").TextContent);
    }

    [Fact]
    public void PageControl_PopupButton_ListsPages_AndOpensTheChosenOne()
    {
        var cut = Render<PageControlPage>();
        // The drop-down button in the Buttons area lists every page by its tab text, in tab order.
        cut.FindAll(".PageControl")[1].QuerySelector(".Buttons button.DropDownButton")!.Click();
        Assert.Equal(new[] { "Untitled1", "Untitled2" },
            cut.FindAll(".PageControl")[1].QuerySelectorAll(".DropPanel .Item").Select(i => i.TextContent.Trim()));

        // A mousedown alone on an item switches to that page.
        ByText(cut.FindAll(".PageControl")[1].QuerySelectorAll(".DropPanel .Item"), "Untitled2").MouseDown();
        Assert.Contains("Page 2", cut.FindAll(".PageControl")[1].QuerySelector(".PageSheet")!.TextContent);
    }

    [Fact]
    public void NavigationView_GroupHeaderClick_ExpandsItsItems()
    {
        var cut = RenderRoute("/NavigationView");
        // Clicking the second group header expands that group while the first group stays
        // collapsed.
        cut.FindAll(".NavigationGroupHeader")[1].Click();

        var groups = cut.FindAll(".NavigationGroup");
        Assert.Empty(groups[0].QuerySelectorAll(".NavigationItem"));
        Assert.Equal(2, groups[1].QuerySelectorAll(".NavigationItem").Length);
        Assert.Contains("expanded", cut.FindAll(".NavigationGroupHeader")[1].ClassList);
        Assert.Equal("Settings", cut.Find(".NavigationView footer").TextContent.Trim());
    }

    [Fact]
    public void NavigationView_Hide_MakesItCompact_AndBack()
    {
        var cut = RenderRoute("/NavigationView");
        // The toggle narrows the view to 47 pixels, hides the group text and keeps one icon per
        // group header.
        cut.Find("button.Toggle").Click();
        Assert.DoesNotContain("Group 1", cut.Find(".NavigationView").TextContent);
        Assert.Contains("width: 47px", cut.Find(".NavigationView").GetAttribute("style"));
        Assert.Equal(2, cut.FindAll(".NavigationGroupHeader img").Count);

        cut.Find("button.Toggle").Click();
        Assert.Contains("Group 1", cut.Find(".NavigationView").TextContent);
    }

    [Fact]
    public void PopupMenu_RightClick_OpensAtPointer_AndClickOutsideClosesIt()
    {
        var cut = Render<PopupMenuPage>();
        var menu = cut.FindComponent<PopupMenu>().Instance;
        // The menu places its panel at the pixel position it is given.
        cut.InvokeAsync(() => menu.OnRightClick(120, 80));

        Assert.Contains("left: 120px;top: 80px;", cut.Find(".DropPanel").GetAttribute("style"));
        Assert.Equal("Abc", cut.Find(".DropPanel .PopupMenu").TextContent.Trim());

        var panel = cut.FindComponent<DropPanel>().Instance;
        // Calls the outside-click handler with empty arguments, and the panel must leave the
        // markup.
        cut.InvokeAsync(() => panel.HandleClickOutside(EventArgs.Empty));
        Assert.Empty(cut.FindAll(".DropPanel"));
    }

    // The right-click position survives a re-render of the menu's owner.
    [Fact]
    public void PopupMenu_RightClickPosition_SurvivesOwnerRerender()
    {
        var cut = Render<PopupMenuPage>();
        var menu = cut.FindComponent<PopupMenu>().Instance;
        cut.InvokeAsync(() => menu.OnRightClick(120, 80));

        // An empty parameter set re-renders the page without changing its parameters.
        cut.Render(_ => { });
        Assert.Contains("left: 120px;top: 80px;", cut.Find(".DropPanel").GetAttribute("style"));
    }

    [Fact]
    public void Toast_AddTwice_ShowsTwoToasts_AndCloseRemovesOne()
    {
        var cut = Render<ToastPage>();
        // The toasts stack, and the second one does not replace the first.
        ClickButton(cut, "Add");
        ClickButton(cut, "Add");

        var toasts = cut.FindAll(".Toast");
        Assert.Equal(2, toasts.Count);
        Assert.All(toasts, t =>
        {
            Assert.Equal("Title", t.QuerySelector("h2")!.TextContent);
            Assert.Equal("abc", t.QuerySelector("section")!.TextContent);
        });

        // Closing the first toast leaves exactly one.
        cut.FindAll("button.CloseToast")[0].Click();
        Assert.Single(cut.FindAll(".Toast"));
    }

    [Fact]
    public void TabsControl_TabClick_SelectsIt_AndReportsItsIndex()
    {
        // Stays null unless OnActiveChanged fires.
        int? reported = null;
        var cut = Render<TabsControl>(p => p
            .Add(t => t.OnActiveChanged, i => reported = i)
            .AddChildContent<Tab>(t => t.AddChildContent("One"))
            .AddChildContent<Tab>(t => t.AddChildContent("Two"))
            .AddChildContent<Tab>(t => t.AddChildContent("Three")));

        ByText(cut.FindAll(".TabsControl > button"), "Two").Click();

        // The index counts from zero, so Two, the second tab, reports 1.
        Assert.Equal(1, reported);
        // Only the clicked tab has the selected class. For the others ClassName is null, which is
        // mapped to an empty string here.
        Assert.Equal(new[] { "", "selected", "" },
            cut.FindAll(".TabsControl > button").Select(b => b.ClassName ?? ""));
    }

    [Fact]
    public void Header_ShowsContentThenCollapseButton_WhichFlipsOnClick()
    {
        var cut = Render<Header>(p => p.AddChildContent("<h3>Orders</h3>"));
        // The order matters: the child content comes before the collapse button.
        var children = cut.Find("div.Header").Children;
        Assert.Equal("Orders", children[0].TextContent);
        Assert.Equal("CollapseButton", children[1].ClassName);

        cut.Find("button.CollapseButton").Click();
        // Each click switches the Collapsed class on or off.
        Assert.Equal("CollapseButton Collapsed", cut.Find("button").ClassName);
        cut.Find("button.CollapseButton").Click();
        Assert.Equal("CollapseButton", cut.Find("button").ClassName);
    }

    // Demo Heading: a ChildContent link takes the place of the default link.
    [Fact]
    public void Heading_ChildContentLink_ReplacesDefaultLink()
    {
        var cut = Render<CheckBoxPage>();
        var aside = cut.Find(".Heading aside");
        // Single fails unless exactly one link is left.
        var link = Assert.Single(aside.QuerySelectorAll("a"));
        Assert.Equal("Reference", link.TextContent.Trim());
        // EndsWith keeps the check independent of the link's base address.
        Assert.EndsWith("Components/CheckBox/Reference/Classes/CheckBox", link.GetAttribute("href"));
        // The aside holds no img.
        Assert.Null(aside.QuerySelector("img"));
    }
}
