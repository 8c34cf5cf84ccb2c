/*
 * Renders the whole demo App and checks the shell around the pages. This covers the logo, the
 * three menu panels with their seventeen entries, the splitter, the subscribe box and the hint
 * shown before a page is picked. One test presses every menu entry in turn and records the path
 * that the NavigationManager reaches. Another test collapses and expands a panel. Entries are
 * looked up again after each action because every press re-renders the app.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using PeltaTra.UI.Blazor.Demo;

namespace PeltaTra.UI.Blazor.Tests;

public class LayoutAndMenuTests : DemoTestContext
{
    // The start page shows the whole layout around the not-found hint.
    [Fact]
    public void App_shows_logo_menu_panels_splitter_subscribe_and_hint()
    {
        var cut = Render<App>();

        Assert.NotNull(cut.Find("main > aside img[src='images/logo.svg']"));
        Assert.Equal(new[] { "Standard Components", "DataGrid", "Additional Components" },
            cut.FindAll(".SlidePanelHeader h3").Select(h => h.TextContent));
        Assert.Equal(17, cut.FindAll(".SlidePanelContent .ListBox .Item").Count);
        Assert.NotNull(cut.Find("main > .Splitter.vertical"));
        Assert.Contains("Subscribe to PeltaTra news", cut.Find("#content .Subscribe").TextContent);
        Assert.Equal("Pick a component from the menu on the left.", cut.Find("#content > p").TextContent);
    }

    // A press on each menu entry navigates to its URL, and the router shows that page.
    [Fact]
    public void Each_menu_entry_navigates_to_its_page()
    {
        var cut = Render<App>();
        var navigation = Services.GetRequiredService<NavigationManager>();
        var visited = new List<string>();

        // The titles are copied into a list first, so the loop holds no elements that a
        // navigation's re-render could make stale.
        foreach (var title in cut.FindAll(".ListBox .Item").Select(i => i.TextContent).ToList())
        {
            cut.FindAll(".ListBox .Item").Single(i => i.TextContent == title).MouseDown();

            // Records the path relative to the base URI, so the expected list holds bare route
            // names.
            visited.Add(navigation.ToBaseRelativePath(navigation.Uri));
            // The hint disappearing shows that the router found a page for the new URL.
            Assert.DoesNotContain("Pick a component", cut.Markup);
        }

        Assert.Equal(new[] { "Button", "Toolbar", "TextBox", "SpinTextBox", "CheckBox", "DropDownList",
            "DatePicker", "ListBox", "SearchBox", "Dialog", "Misc", "NextGrid", "NextGridSpeed",
            "NextGridLayout", "NextGridDetails", "PageControl", "NavigationView" }, visited);
        // NavigationView is the last entry visited, so its page heading is the one showing.
        Assert.Equal("NavigationView", cut.Find("#content h1").TextContent);
    }

    // A panel header click collapses the panel's list, a second click brings it back.
    [Fact]
    public void Menu_panel_collapses_and_expands_on_header_click()
    {
        var cut = Render<App>();

        cut.FindAll(".SlidePanelHeader")[1].Click();

        Assert.DoesNotContain("IsExpanded", cut.FindAll(".SlidePanelHeader")[1].ClassName);
        // A collapsed panel drops its content, leaving the lists of the other two panels.
        Assert.Equal(2, cut.FindAll(".SlidePanelContent").Count);
        Assert.DoesNotContain("Speed Test", cut.Markup);

        cut.FindAll(".SlidePanelHeader")[1].Click();

        Assert.Contains("IsExpanded", cut.FindAll(".SlidePanelHeader")[1].ClassName);
        // The DataGrid panel's list comes back with its four entries.
        Assert.Equal(4, cut.FindAll(".SlidePanel")[1].QuerySelectorAll(".Item").Length);
    }
}
