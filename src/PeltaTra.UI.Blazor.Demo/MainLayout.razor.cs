/*
 * Renders the demo's page frame inside a main element. An aside holds a logo link and three
 * sliding panels, each containing a list box of menu options; a vertical splitter follows, then a
 * content div with a Subscribe component and the routed page Body. Each list box takes its own
 * option list as ItemsSource, shows each option's Title, and reports the chosen option through
 * OnSelect to HandleMenuSelect. HandleMenuSelect navigates to that option's Url through the
 * injected NavigationManager. The three option lists are fields built once per layout instance,
 * and the shown code only reads them.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using PeltaTra.UI.Blazor;
using PeltaTra.UI;

namespace PeltaTra.UI.Blazor.Demo;

public class MainLayout : LayoutComponentBase
{
    /// <summary>
    /// Sequence numbers are fixed per call site so Blazor's diff can match frames between renders.
    /// A new element needs its own unused number rather than a reused one. The nested builder
    /// lambdas run only when the panel or list invokes the fragment they are passed as.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "main");
        __builder.OpenElement(1, "aside");
        __builder.AddMarkupContent(2, "<a href=\"https://www.vendor.example/\" title=\"PeltaTra Web Site\" target=\"_blank\"><img src=\"images/logo.svg\" height=\"30\" style=\"margin-bottom: 20px\"></a>\r\n        ");
        __builder.OpenComponent<SlidePanel>(3);
        __builder.AddAttribute(4, "HeaderText", "Standard Components");
        __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<ListBox<PeltaTra.UI.Blazor.Demo.Models.MenuOption>>(6);
            __builder2.AddAttribute(7, "ItemsSource", StandardOptions);
            // Creating the callback with this layout as receiver makes the layout re-render after
            // the handler runs. All three lists route selection to the same HandleMenuSelect.
            __builder2.AddAttribute(8, "OnSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PeltaTra.UI.Blazor.Demo.Models.MenuOption>(this, (PeltaTra.UI.Blazor.Demo.Models.MenuOption item) => HandleMenuSelect(item)));
            // The list calls this template once per item with that item as context. Title is added
            // as text, so it is encoded rather than parsed as markup.
            __builder2.AddAttribute(9, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<PeltaTra.UI.Blazor.Demo.Models.MenuOption>)((PeltaTra.UI.Blazor.Demo.Models.MenuOption context) => (__builder3) =>
            {
                __builder3.AddContent(10, context.Title);
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(11, "\r\n        ");
        __builder.OpenComponent<SlidePanel>(12);
        __builder.AddAttribute(13, "HeaderText", "DataGrid");
        __builder.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<ListBox<PeltaTra.UI.Blazor.Demo.Models.MenuOption>>(15);
            __builder2.AddAttribute(16, "ItemsSource", DataGridOptions);
            __builder2.AddAttribute(17, "OnSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PeltaTra.UI.Blazor.Demo.Models.MenuOption>(this, (PeltaTra.UI.Blazor.Demo.Models.MenuOption item) => HandleMenuSelect(item)));
            __builder2.AddAttribute(18, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<PeltaTra.UI.Blazor.Demo.Models.MenuOption>)((PeltaTra.UI.Blazor.Demo.Models.MenuOption context) => (__builder3) =>
            {
                __builder3.AddContent(19, context.Title);
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(20, "\r\n        ");
        __builder.OpenComponent<SlidePanel>(21);
        __builder.AddAttribute(22, "HeaderText", "Additional Components");
        __builder.AddAttribute(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) =>
        {
            __builder2.OpenComponent<ListBox<PeltaTra.UI.Blazor.Demo.Models.MenuOption>>(24);
            __builder2.AddAttribute(25, "ItemsSource", AdditionalOptions);
            __builder2.AddAttribute(26, "OnSelect", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PeltaTra.UI.Blazor.Demo.Models.MenuOption>(this, (PeltaTra.UI.Blazor.Demo.Models.MenuOption item) => HandleMenuSelect(item)));
            __builder2.AddAttribute(27, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<PeltaTra.UI.Blazor.Demo.Models.MenuOption>)((PeltaTra.UI.Blazor.Demo.Models.MenuOption context) => (__builder3) =>
            {
                __builder3.AddContent(28, context.Title);
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        // This closes the aside only. The main element stays open until the final CloseElement, so
        // the splitter and content div are its siblings inside main.
        __builder.CloseElement();
        __builder.AddMarkupContent(29, "\r\n    ");
        __builder.OpenComponent<Splitter>(30);
        __builder.AddAttribute(31, "Orientation", PeltaTra.UI.Orientation.Vertical);
        __builder.AddAttribute(32, "ShowThumb", false);
        __builder.AddAttribute(33, "Size", "4px");
        __builder.CloseComponent();
        __builder.AddMarkupContent(34, "\r\n    ");
        __builder.OpenElement(35, "div");
        __builder.AddAttribute(36, "id", "content");
        __builder.OpenComponent<PeltaTra.UI.Blazor.Demo.Components.Subscribe>(37);
        __builder.CloseComponent();
        __builder.AddMarkupContent(38, "\r\n        ");
        // Body is the routed page's content. It renders after the Subscribe component inside the
        // same content div.
        __builder.AddContent(39, Body);
        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// Set by dependency injection after construction, so null! only silences the nullable warning.
    /// It is read only in HandleMenuSelect, which runs after injection.
    /// </summary>
    [Inject]
    private NavigationManager Navigation { get; set; } = null!;

    /// <summary>
    /// Urls have no leading slash, so NavigateTo resolves them against the app's base URI. For
    /// example, "NextGrid" becomes the base address followed by NextGrid.
    /// </summary>
    private List<Models.MenuOption> DataGridOptions = new()
    {
        new() { Title = "Basics", Url = "NextGrid" },
        new() { Title = "Speed Test", Url = "NextGridSpeed" },
        new() { Title = "Grid Layouts", Url = "NextGridLayout" },
        new() { Title = "Details Row", Url = "NextGridDetails" },
    };

    private List<Models.MenuOption> AdditionalOptions = new()
    {
        new() { Title = "PageControl", Url = "PageControl" },
        new() { Title = "NavigationView", Url = "NavigationView" },
    };

    /// <summary>
    /// Each Url must match a page route to land somewhere. For example, "Button" reaches the page
    /// routed at "/Button", and the "Checkbox, radio, toggle" entry reaches "/CheckBox".
    /// </summary>
    private List<Models.MenuOption> StandardOptions = new()
    {
        new() { Title = "Button", Url = "Button" },
        new() { Title = "Toolbar", Url = "Toolbar" },
        new() { Title = "TextBox", Url = "TextBox" },
        new() { Title = "SpinTextBox", Url = "SpinTextBox" },
        new() { Title = "Checkbox, radio, toggle", Url = "CheckBox" },
        new() { Title = "DropDownList", Url = "DropDownList" },
        new() { Title = "DatePicker", Url = "DatePicker" },
        new() { Title = "ListBox", Url = "ListBox" },
        new() { Title = "SearchBox", Url = "SearchBox" },
        new() { Title = "Dialog", Url = "Dialog" },
        new() { Title = "Misc", Url = "Misc" },
    };

    /// <summary>
    /// A null item is ignored. Any other item triggers navigation to its Url, which re-renders Body
    /// with the matched page.
    /// </summary>
    private void HandleMenuSelect(Demo.Models.MenuOption? item)
    {
        if (item != null)
            Navigation.NavigateTo(item.Url);
    }
}
