/*
 * Hosts a tab strip. It cascades itself to its child content so that Tab components can register
 * through AddTab. It then renders one button per registered tab, in registration order, followed
 * by the child content. A tab's index is its position in the Tabs list, and clicking a button
 * makes that position active, raises OnActiveChanged and re-renders.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

public class TabsControl : ComponentBase
{
    [Parameter]
    public int ActiveTabIndex { get; set; }
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public EventCallback<int> OnActiveChanged { get; set; }
    /// <summary>
    /// Registration order sets each tab's index. Nothing in this class removes entries.
    /// </summary>
    private List<Tab> Tabs = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The cascading value lets descendant components reach this instance, which is how tabs
        // call AddTab.
        builder.OpenComponent<CascadingValue<TabsControl>>(0);
        builder.AddAttribute(1, "Value", this);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(3, "div");
            content.AddAttribute(4, "class", "TabsControl");
            content.AddAttribute(5, "b-jyry9g0w8i");

            // The loop gets its own region, so the diff never pairs its buttons with the tabs in
            // ChildContent; unscoped, two or more tabs make it recreate them on every render.
            content.OpenRegion(6);
            foreach (Tab tab in Tabs)
            {
                content.OpenElement(6, "button");
                content.AddAttribute(7, "class", GetButtonClass(tab));
                content.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActivateTab(tab)));
                content.AddAttribute(9, "b-jyry9g0w8i");
                content.AddContent(10, tab.ChildContent);
                content.CloseElement();
            }
            content.CloseRegion();

            content.AddContent(11, ChildContent);
            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    private async Task ActivateTab(Tab tab)
    {
        // The index is found by searching the list. For example, the third tab registered gives 2.
        ActiveTabIndex = Tabs.IndexOf(tab);
        await OnActiveChanged.InvokeAsync(ActiveTabIndex);
        Console.WriteLine($"Updated active tab: {ActiveTabIndex}");
        StateHasChanged();
    }

    internal void AddTab(Tab tab)
    {
        Tabs.Add(tab);
        // Re-renders so the new tab's button appears. Registrations arrive while the child content
        // is being built.
        StateHasChanged();
    }

    private string GetButtonClass(Tab tab)
    {
        // Compares positions, so when ActiveTabIndex lies outside the list no button is marked.
        // The default of 0 marks the first tab.
        if (Tabs.IndexOf(tab) == ActiveTabIndex)
            return "selected";
        return "";
    }
}
