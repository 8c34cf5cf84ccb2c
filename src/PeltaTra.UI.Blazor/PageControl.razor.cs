/*
 * Shows registered page sheets as a row of tabs, plus optional side content, a drop-down of all
 * pages and a close button, with the sheets themselves rendered below. The control cascades itself
 * to its child content, and each sheet calls AddPageSheet as it initializes, which adds a tab and
 * rerenders. The active page lives in _activePage: tab clicks, the drop-down and the close button
 * all go through ChangeActivePageAsync, which reports the change and rerenders. Each sheet asks
 * IsActivePage to decide whether it shows. SetParametersAsync lets the owner's ActivePage override
 * that choice only when the owner passes a different page.
 */
using PeltaTra.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PeltaTra.UI.Blazor
{
    #region PageControl
    /// <summary>
    /// Hosts page sheets as tabs; child sheets register themselves through the cascaded
    /// PageControl.
    /// </summary>
    public class PageControl : ComponentBase
    {
        #region Private Fields
        /// <summary>
        /// The active page, which the tabs and the sheets follow; clicks, the popup and closing
        /// change it and report the change through ActivePageChanged.
        /// </summary>
        private PageSheet _activePage = null!;
        /// <summary>
        /// ActivePage as the owner passed it last.
        /// </summary>
        private PageSheet _ownerActivePage = null!;
        /// <summary>
        /// Registration order, which is also the tab order and the drop-down order; only the close
        /// button removes entries.
        /// </summary>
        private List<PageSheet> Pages = new();
        #endregion

        #region Parameters
        [Parameter]
        public PageSheet ActivePage { get; set; } = null!;
        [Parameter]
        public EventCallback<PageSheet> ActivePageChanged { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; } = null!;
        [Parameter]
        public bool CloseButton { get; set; }
        [Parameter]
        public RenderFragment<PageSheet> TabTemplate { get; set; } = context => builder =>
        {
            builder.OpenElement(39, "span");
            // This attribute matches Blazor's CSS isolation scope, so the component's scoped
            // stylesheet applies to markup built by hand here.
            builder.AddAttribute(40, "b-a9o19hu2lb");
            if (!string.IsNullOrWhiteSpace(context.TabImage))
            {
                builder.OpenElement(41, "img");
                builder.AddAttribute(42, "src", context.TabImage);
                builder.AddAttribute(43, "b-a9o19hu2lb");
                builder.CloseElement();
            }
            builder.AddContent(44, context.TabText);
            builder.CloseElement();
        };
        [Parameter]
        public RenderFragment? SideContent { get; set; }
        [Parameter]
        public string TabCssClass { get; set; } = null!;
        [Parameter]
        public string TabsCssClass { get; set; } = null!;
        [Parameter]
        public string TabHeight { get; set; } = null!;
        [Parameter]
        public string TabWidth { get; set; } = null!;
        [Parameter]
        public TabsLocation TabsLocation { get; set; }
        [Parameter]
        public bool TabsPopupButton { get; set; }
        #endregion

        #region Markup
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Cascading this instance is what lets nested PageSheet components receive it as their
            // PageControl and register themselves.
            __builder.OpenComponent<CascadingValue<PageControl>>(0);
            __builder.AddAttribute(1, "Value", this);
            __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(3, "div");
                __builder2.AddAttribute(4, "class", GetCssClass());
                __builder2.AddAttribute(5, "b-a9o19hu2lb");
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "Tabs " + TabsCssClass);
                __builder2.AddAttribute(8, "style", GetTabsStyle());
                __builder2.AddAttribute(9, "b-a9o19hu2lb");
                // Each sheet gets one tab; IsActive is a reference comparison with _activePage.
                foreach (var pageSheet in Pages)
                {
                    __builder2.OpenComponent<PeltaTra.UI.Blazor.PageTab>(10);
                    __builder2.AddAttribute(11, "PageSheet", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PageSheet>(pageSheet));
                    __builder2.AddAttribute(12, "IsActive", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(pageSheet == _activePage));
                    __builder2.AddAttribute(13, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<PageSheet>>(EventCallback.Factory.Create<PageSheet>(this, async (PageSheet page) =>
                    {
                        await ChangeActivePageAsync(page);
                    })));
                    __builder2.AddAttribute(14, "ChildContent", (RenderFragment)((__builder3) => {
                        // When an owner sets TabTemplate to null, the tabs render with no caption.
                        if (TabTemplate != null)
                        {
                            __builder3.AddContent(15, TabTemplate(pageSheet));
                        }
                    }));
                    __builder2.CloseComponent();
                }
                __builder2.OpenElement(16, "div");
                __builder2.AddAttribute(17, "class", "SideContent");
                __builder2.AddAttribute(18, "b-a9o19hu2lb");
                __builder2.AddContent(19, SideContent);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(20, "\r\n            ");
                __builder2.OpenElement(21, "div");
                __builder2.AddAttribute(22, "class", "Buttons");
                __builder2.AddAttribute(23, "b-a9o19hu2lb");
                // The drop-down lists every registered page by its TabText. Its selected and
                // unselected templates are empty, so choosing an item only changes the active
                // page.
                if (TabsPopupButton)
                {
                    __builder2.OpenComponent<PeltaTra.UI.Blazor.DropDownList<PageSheet>>(24);
                    __builder2.AddAttribute(25, "ItemsSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<PageSheet>>(Pages));
                    __builder2.AddAttribute(26, "OnSelect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<PageSheet>>(EventCallback.Factory.Create<PageSheet>(this, HandlePopupSelect)));
                    __builder2.AddAttribute(27, "SelectedItemTemplate", (RenderFragment<PageSheet>)((context) => (__builder3) => {
                    }));
                    __builder2.AddAttribute(28, "UnselectedTemplate", (RenderFragment)((__builder3) => {
                    }));
                    __builder2.AddAttribute(29, "ItemTemplate", (RenderFragment<StateContext<PageSheet>>)((context) => (__builder3) => {
                        __builder3.AddContent(30, context.Value.TabText);
                    }));
                    __builder2.CloseComponent();
                }
                if (CloseButton)
                {
                    __builder2.OpenComponent<PeltaTra.UI.Blazor.ToolButton>(31);
                    __builder2.AddAttribute(32, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(EventCallback.Factory.Create(this, HandleCloseClick)));
                    __builder2.AddAttribute(33, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(34, "<svg width=\"12\" height=\"12\" viewBox=\"0 0 12 12\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\" b-a9o19hu2lb><path d=\"M2.089 2.216L6 5.293L9.146 2.146C9.342 1.951 9.658 1.951 9.854 2.146C10.049 2.342 10.049 2.658 9.854 2.854L6.707 6L9.854 9.146C10.027 9.32 10.046 9.589 9.911 9.784L9.854 9.854C9.68 10.027 9.411 10.046 9.216 9.911L6 6.707L2.854 9.854C2.658 10.049 2.342 10.049 2.146 9.854C1.951 9.658 1.951 9.342 2.146 9.146L5.293 6L2.146 2.854C1.973 2.68 1.954 2.411 2.089 2.216L2.146 2.146L2.089 2.216Z\" fill=\"#212121\" b-a9o19hu2lb></path></svg>");
                    }));
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(35, "\r\n        ");
                __builder2.OpenElement(36, "div");
                __builder2.AddAttribute(37, "b-a9o19hu2lb");
                // Sheets render here, each showing only while active. Their first render here is
                // also when they initialize and register, which is why registration rebuilds the
                // tab strip.
                __builder2.AddContent(38, ChildContent);
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }
       
        private string GetCssClass()
        {
            return "PageControl " + TabsLocation.ToCssClass();
        }

        private string GetTabsStyle()
        {
            string style;
            // Top tabs size by height; any other location sizes by width. A blank value yields no
            // style.
            if (TabsLocation == TabsLocation.Top)
                style = string.IsNullOrWhiteSpace(TabHeight) ? "" : "height: " + TabHeight;
            else
                    style = string.IsNullOrWhiteSpace(TabWidth) ? "" : "width: " + TabWidth;
            return style;
        }
        #endregion

        #region Internal
        /// <summary>
        /// The first page added becomes the active page.
        /// </summary>
        internal void AddPageSheet(PageSheet pageSheet)
        {
            // A sheet that registers after this control has built its tabs needs the
            // StateHasChanged below to appear as a tab.
            Pages.Add(pageSheet);
            if (Pages.Count == 1)
                ActivePage = _activePage = pageSheet;
            StateHasChanged();
        }

        private async Task ChangeActivePageAsync(PageSheet page)
        {
            // The field is set before the callback, so an owner that rerenders during the callback
            // already sees the new tab as active. The rerender after it updates both the tabs and
            // the sheets' visibility.
            _activePage = page;
            await ActivePageChanged.InvokeAsync(_activePage);
            StateHasChanged();
        }

        internal bool IsActivePage(PageSheet pageSheet)
        {
            // PageSheet does not overload ==, so this is reference equality.
            return pageSheet == _activePage;
        }

        /// <summary>
        /// Closing removes the active page and moves to the page before it, or to the new first
        /// page when the first is closed; closing the last page left leaves none active.
        /// </summary>
        private async Task HandleCloseClick()
        {
            if (_activePage != null)
            {
                // IndexOf is -1 when _activePage was never registered, and RemoveAt then throws.
                int index = Pages.IndexOf(_activePage);
                Pages.RemoveAt(index);
                // With pages A, B, C and B active (index 1), removal leaves A, C, and Pages[0] = A
                // becomes active. With A active (index 0), removal leaves B, C, and FirstOrDefault
                // gives B. When no pages remain, null is passed on.
                PageSheet? pageSheet = index > 0 ? Pages[index - 1] : Pages.FirstOrDefault();
                await ChangeActivePageAsync(pageSheet);
            }
        }

        private async Task HandlePopupSelect(PageSheet pageSheet)
        {
            await ChangeActivePageAsync(pageSheet);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Copies the initial ActivePage; SetParametersAsync takes a new one.
        /// </summary>
        protected override void OnInitialized()
        {
            // This control's parameters are set before this runs, and children initialize later.
            // So ActivePage is either the owner's value or still null here, and in the null case
            // the first sheet to register fills it.
            base.OnInitialized();
            _activePage = ActivePage;
        }

        /// <summary>
        /// A page the owner passes anew becomes the active page; a page chosen here stays active
        /// until then.
        /// </summary>
        public override Task SetParametersAsync(ParameterView parameters)
        {
            // TryGetValue only succeeds when the owner passes ActivePage. For example, if the
            // owner passes X, X becomes active; the user then picks Y; if the owner rerenders and
            // passes X again, X equals _ownerActivePage, so Y stays active.
            if (parameters.TryGetValue(nameof(ActivePage), out PageSheet page) && page != _ownerActivePage)
                _activePage = _ownerActivePage = page;
            // The check runs before the base call assigns the properties, so it compares the
            // incoming value rather than the ActivePage property.
            return base.SetParametersAsync(parameters);
        }
        #endregion
    }
    #endregion
}
