/*
 * Demonstrates two tab controls. The first control's tab placement, tab size and tab template
 * follow a drop-down choice of Left or Top, and the second has close and popup buttons. The
 * drop-down writes _tabsLocation through its change callback, and each render derives the first
 * control's tab height, width and template from that value through the three Get methods. The
 * first control's ActivePage is bound both ways to _activePage, which feeds the "Active page is"
 * label. Its three pages are captured into fields while rendering, and after the first render the
 * Inbox page is made active.
 */
using System.Collections.Generic;
using PeltaTra.UI.Blazor.Demo.Models;
using PeltaTra.UI.Blazor.Demo.Services;
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor.Demo.Pages;

[Route("/PageControl")]  
public class PageControlPage : ComponentBase
{
    /// <summary>
    /// Injected by the framework. Its Messages sequence supplies the rows of the Inbox page's grid.
    /// </summary>
    [Inject] private MessagesService MessagesService { get; set; }
    public Product Product = new Product();
    /// <summary>
    /// These three fields stay null until the first render sets them through reference captures, so
    /// code that reads them earlier gets null.
    /// </summary>
    private PageSheet InboxPage;
    private PageSheet CalendarPage;
    private PageSheet AdvancedPage;

    /// <summary>
    /// Null until OnAfterRender sets it to InboxPage. After that, the control's ActivePageChanged
    /// callback overwrites it whenever it fires.
    /// </summary>
    private PageSheet _activePage;
    /// <summary>
    /// Never initialized, so it holds the enum's default value until the drop-down reports a
    /// choice.
    /// </summary>
    private TabsLocation _tabsLocation;
    /// <summary>
    /// The only choices the drop-down offers. GetTabTemplate handles every value other than Top the
    /// way it handles Left.
    /// </summary>
    private List<TabsLocation> TabsLocations = new List<TabsLocation>
    {
        TabsLocation.Left,
        TabsLocation.Top
    };

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.Demo.Components.Heading>(0);
        __builder.AddAttribute(1, "Title", "PageControl");
        __builder.AddAttribute(2, "LinkTitle", "Reference");
        __builder.AddAttribute(3, "LinkUrl", "http://help.example/en-us/Topic/Library/Blazor/Components/PageControl");
        __builder.CloseComponent();
        __builder.AddMarkupContent(4, "\r\n\r\n");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "style", "display: flex; gap: 10px; align-items: center");
        __builder.OpenElement(7, "section");
        __builder.AddMarkupContent(8, "\r\n        Tabs location:\r\n        ");
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.DropDownList<TabsLocation>>(9);
        __builder.AddAttribute(10, "ItemsSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<TabsLocation>>(TabsLocations));
        __builder.AddAttribute(11, "SelectedItem", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TabsLocation>(_tabsLocation));
        // Two-way binding: the callback stores the chosen value, and the render that follows
        // passes it to both the drop-down and the first PageControl.
        __builder.AddAttribute(12, "SelectedItemChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<TabsLocation>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabsLocation>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => _tabsLocation = __value, _tabsLocation))));
        // Each item shows an icon followed by the enum value's text.
        __builder.AddAttribute(13, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<StateContext<TabsLocation>>)((context) => (__builder2) => {
            __builder2.OpenElement(14, "div");
            __builder2.AddAttribute(15, "style", "display: flex; gap: 8px; align-items: center");
            __builder2.AddMarkupContent(16, "<img src=\"images/enumitem.svg\" height=\"16\"> ");
            __builder2.AddContent(17, context.Value);
            __builder2.CloseElement();
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(18, "\r\n    ");
        __builder.OpenElement(19, "section");
        // The label is left out while _activePage is null, which is always the case on the first
        // render because the page references are not yet captured.
        if (_activePage != null)
        {
            __builder.OpenElement(20, "span");
            __builder.AddContent(21, "Active page is: ");
            __builder.AddContent(22, _activePage.TabText);
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(23, "\r\n\r\n<br>\r\n\r\n");
        __builder.OpenElement(24, "div");
        __builder.AddAttribute(25, "style", "height: 240px; width: 320px");
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.PageControl>(26);
        __builder.AddAttribute(27, "TabsLocation", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::PeltaTra.UI.Blazor.TabsLocation>(_tabsLocation));
        // Both Get methods return null for anything but Left, so no fixed size is passed. For Left
        // the tabs are 40px high and 48px wide.
        __builder.AddAttribute(28, "TabHeight", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(GetTabHeight()));
        __builder.AddAttribute(29, "TabWidth", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(GetTabWidth()));
        // The template is rebuilt on every render, so changing the location also switches tab
        // content between text and image.
        __builder.AddAttribute(30, "TabTemplate", GetTabTemplate());
        __builder.AddAttribute(31, "TabsCssClass", "PageControlTabs");
        __builder.AddAttribute(32, "TabCssClass", "PageControlTab");
        __builder.AddAttribute(33, "ActivePage", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PageSheet>(_activePage));
        // Stores the page the control reports as active, so the label above shows that page's
        // TabText.
        __builder.AddAttribute(34, "ActivePageChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<PageSheet>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PageSheet>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => _activePage = __value, _activePage))));
        __builder.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<PageSheet>(36);
            __builder2.AddAttribute(37, "TabText", "Inbox");
            __builder2.AddAttribute(38, "TabImage", "mail.svg");
            __builder2.AddAttribute(39, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::PeltaTra.UI.Blazor.NextGrid<global::PeltaTra.UI.Blazor.Demo.Models.Message>>(40);
                // The grid is handed MessagesService.Messages on each render of this page.
                __builder3.AddAttribute(41, "ItemsSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.IEnumerable>(MessagesService.Messages));
                __builder3.AddAttribute(42, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    // Each column receives a header, a width and a template that prints one
                    // Message property: Subject at 120px, From at 80px.
                    global::__Blazor.PeltaTra.UI.Blazor.Demo.Pages.PageControlPage.TypeInference.CreateTextColumn_0<global::PeltaTra.UI.Blazor.Demo.Models.Message>(__builder4, 43, null, 44, "Subject", 45, "120px", 46, (Microsoft.AspNetCore.Components.RenderFragment<global::PeltaTra.UI.Blazor.Demo.Models.Message>)((context) => (__builder5) => {
                        __builder5.AddContent(47, context.Subject);
                    }
                    ));
                    __builder4.AddMarkupContent(48, "\r\n                ");
                    global::__Blazor.PeltaTra.UI.Blazor.Demo.Pages.PageControlPage.TypeInference.CreateTextColumn_1<global::PeltaTra.UI.Blazor.Demo.Models.Message>(__builder4, 49, null, 50, "From", 51, "80px", 52, (Microsoft.AspNetCore.Components.RenderFragment<global::PeltaTra.UI.Blazor.Demo.Models.Message>)((context) => (__builder5) => {
                        __builder5.AddContent(53, context.From);
                    }
                    ));
                    __builder4.OpenComponent<DetailsGridLayout<global::PeltaTra.UI.Blazor.Demo.Models.Message>>(93);
                    __builder4.CloseComponent();
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            // Stores the Inbox PageSheet instance so that OnAfterRender can make it the active
            // page.
            __builder2.AddComponentReferenceCapture(54, (__value) => {
                InboxPage = (PageSheet)__value;
            }
            );
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(55, "\r\n        ");
            __builder2.OpenComponent<PageSheet>(56);
            __builder2.AddAttribute(57, "TabText", "Calendar");
            __builder2.AddAttribute(58, "TabImage", "calendar.svg");
            // The Calendar page has a tab but no content.
            __builder2.AddComponentReferenceCapture(59, (__value) => {
                CalendarPage = (PageSheet)__value;
            }
            );
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(60, "\r\n        ");
            __builder2.OpenComponent<PageSheet>(61);
            __builder2.AddAttribute(62, "TabText", "Advanced");
            // Also uses calendar.svg, so under Left the Calendar and Advanced tabs show the same
            // icon.
            __builder2.AddAttribute(63, "TabImage", "calendar.svg");
            __builder2.AddAttribute(64, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(65, "\r\n            Settings page\r\n            ");
                __builder3.OpenComponent<global::PeltaTra.UI.Blazor.Button>(66);
                __builder3.AddAttribute(67, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddContent(68, "Test");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.AddComponentReferenceCapture(69, (__value) => {
                AdvancedPage = (PageSheet)__value;
            }
            );
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.AddMarkupContent(70, "\r\n");
        __builder.OpenElement(71, "div");
        __builder.AddAttribute(72, "style", "height: 240px");
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.PageControl>(73);
        // This control has no bound ActivePage and no captured pages, so none of this page's
        // fields depend on it.
        __builder.AddAttribute(74, "CloseButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(true));
        __builder.AddAttribute(75, "TabsPopupButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(true));
        __builder.AddAttribute(76, "TabsCssClass", "PageControlTabsAlt");
        __builder.AddAttribute(77, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<PageSheet>(78);
            __builder2.AddAttribute(79, "TabText", "Untitled1");
            __builder2.AddAttribute(80, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(81, "\r\n            Page 1\r\n        ");
            }
            ));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(82, "\r\n        ");
            __builder2.OpenComponent<PageSheet>(83);
            __builder2.AddAttribute(84, "TabText", "Untitled2");
            __builder2.AddAttribute(85, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(86, "\r\n            Page 2\r\n        ");
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        // Runs only on the first render. InboxPage is set by then, and repeating this on later
        // renders would reset whatever page ActivePageChanged last reported back to Inbox.
        if (firstRender)
        {
            _activePage = InboxPage;
            // The label reads _activePage, so the page renders again to show it.
            StateHasChanged();
        }
    }

    /// <summary>
    /// Returns 40px only for Left; Top and any other value give null.
    /// </summary>
    private string GetTabHeight()
    {
        if (_tabsLocation == TabsLocation.Left)
        {
            return "40px";
        }

        return null;
    }

    /// <summary>
    /// Pairs with GetTabHeight: Left gives 48px-wide tabs, and every other value gives null.
    /// </summary>
    private string GetTabWidth()
    {
        if (_tabsLocation == TabsLocation.Left)
        {
            return "48px";
        }
        return null;
    }

    private RenderFragment<PageSheet> GetTabTemplate()
    {
        // For Top, each tab shows its page's TabText as plain text.
        if (_tabsLocation == TabsLocation.Top)
        {
            return context => __builder2 => {
                __builder2.OpenElement(87, "span");
                __builder2.AddContent(88, context.TabText);
                __builder2.CloseElement();
            };
        }

        // For any other location, each tab shows only an image with no text. For example, TabImage
        // "mail.svg" becomes src "images/mail.svg" at height 20.
        return context => __builder2 => {
            __builder2.OpenElement(89, "span");
            __builder2.OpenElement(90, "img");
            __builder2.AddAttribute(91, "src", "images/" + context.TabImage);
            __builder2.AddAttribute(92, "height", "20");
            __builder2.CloseElement();
            __builder2.CloseElement();
        };
    }
}
