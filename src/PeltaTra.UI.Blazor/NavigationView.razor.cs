/*
 * Renders a side navigation panel that cascades itself to its ChildContent and draws the groups
 * registered through AddGroup in the order they were added. Only the group whose position equals
 * ExpandedGroup shows its content, and clicking a header makes that group the expanded one. A Hide
 * button switches between full and compact modes, which change the panel width and which header
 * template is used. Compact state lives in _isCompact. It is copied from IsCompact once at
 * initialization, and afterwards only the button changes it and reports it through
 * IsCompactChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using System.Collections.Generic;

namespace PeltaTra.UI.Blazor
{
    public class NavigationView : ComponentBase
    {
        private bool _isCompact;

        /// <summary>
        /// Registration order sets each group's index, which both ExpandedGroup and the header
        /// click use.
        /// </summary>
        private IList<NavigationGroup> _groups = new List<NavigationGroup>();

        [Parameter]
        public string CompactWidth { get; set; } = "47px";

        /// <summary>
        /// Compact headers show only the group's Image at 24 by 24; the full HeaderTemplate adds
        /// the Text beside it.
        /// </summary>
        [Parameter]
        public RenderFragment<NavigationGroup> CompactHeaderTemplate { get; set; } = context => builder =>
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "icon");
            builder.OpenElement(2, "img");
              builder.AddAttribute(3, "height", "24");
              builder.AddAttribute(4, "width", "24");
              builder.AddAttribute(5, "src", context.Image);
            builder.CloseElement();
            builder.CloseElement();
        };

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Defaults to 0, so the first registered group opens; null matches no index, so every
        /// group stays collapsed.
        /// </summary>
        [Parameter]
        public int? ExpandedGroup { get; set; } = 0;

        /// <summary>
        /// Shown at the foot of the view, below the groups.
        /// </summary>
        [Parameter]
        public RenderFragment FooterTemplate { get; set; }

        [Parameter]
        public RenderFragment<NavigationGroup> HeaderTemplate { get; set; } = context => builder =>
        {
            builder.OpenElement(7, "span");
            builder.OpenElement(8, "span");
              builder.AddAttribute(9, "class", "icon");
              builder.OpenElement(10, "img");
                builder.AddAttribute(11, "height", "24");
                builder.AddAttribute(12, "width", "24");
                builder.AddAttribute(13, "src", context.Image);
              builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(14, "span");
              builder.AddContent(15, context.Text);
            builder.CloseElement();
            builder.CloseElement();
        };

        [Parameter]
        public bool IsCompact { get; set; }

        [Parameter]
        public EventCallback<bool> IsCompactChanged { get; set; }

        [Parameter]
        public RenderFragment ItemTemplate { get; set; }

        [Parameter]
        public string Width { get; set; } = "200px";


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<NavigationView>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                // ChildContent is rendered inside the cascading value, ahead of the panel div, so
                // components in it receive this view and can call AddGroup.
                contentBuilder.AddContent(3, ChildContent);
                contentBuilder.OpenElement(4, "div");
                contentBuilder.AddAttribute(5, "style", GetCssStyle());
                contentBuilder.AddAttribute(6, "class", "NavigationView");
                var index = 0;
                foreach (var group in _groups)
                {
                    // With ExpandedGroup 1 and three groups, only the second has isExpanded true,
                    // gets the expanded classes and renders its ChildContent; the others show just
                    // their header.
                    var isExpanded = index == ExpandedGroup;
                    contentBuilder.OpenElement(7, "div");
                    contentBuilder.AddAttribute(8, "class", "NavigationGroup " + GetHeaderCssClass(group));
                    contentBuilder.OpenComponent<NavigationGroupHeader>(9);
                    contentBuilder.AddAttribute(10, "IsExpanded", isExpanded);
                    // Each handler closes over its own group, and the click resolves it to an
                    // index only when it happens.
                    contentBuilder.AddAttribute(11, "OnClick", EventCallback.Factory.Create(this, () => HandleHeaderClick(group)));
                    contentBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(headerBuilder =>
                    {
                        if (_isCompact)
                        {
                            headerBuilder.AddContent(13, CompactHeaderTemplate(group));
                        }
                        else
                        {
                            headerBuilder.AddContent(14, HeaderTemplate(group));
                        }
                    }));
                    contentBuilder.CloseComponent();
                    if (isExpanded)
                    {
                        contentBuilder.AddContent(15, group.ChildContent);
                    }
                    contentBuilder.CloseElement();
                    index++;
                }
                // The button toggles compact mode rather than hiding the panel; it is rendered
                // after all groups and before the footer.
                contentBuilder.OpenElement(16, "button");
                contentBuilder.AddAttribute(17, "class", "Toggle");
                contentBuilder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleHideClick));
                contentBuilder.AddContent(19, "Hide");
                contentBuilder.CloseElement();
                contentBuilder.OpenElement(20, "footer");
                contentBuilder.AddContent(21, FooterTemplate);
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// StateHasChanged makes the panel re-render so the new group appears without waiting for
        /// another event.
        /// </summary>
        public void AddGroup(NavigationGroup navigationGroup)
        {
            _groups.Add(navigationGroup);
            StateHasChanged();
        }

        /// <summary>
        /// With the defaults, compact gives "width: 47px" and full gives "width: 200px"; a null
        /// width for the current mode gives no style.
        /// </summary>
        private string GetCssStyle() => _isCompact switch
        {
            true => CompactWidth switch
            {
                null => "",
                _ => "width: " + CompactWidth
            },
            false => Width switch
            {
                null => "",
                _ => "width: " + Width
            },
        };

        private string GetHeaderCssClass(NavigationGroup navigationGroup) => (_groups.IndexOf(navigationGroup) == ExpandedGroup) switch
        {
            true => "expanded",
            false => "",
        };

        /// <summary>
        /// Clicking the already expanded group sets the same index again, so it stays open; a
        /// header click never collapses all groups.
        /// </summary>
        private void HandleHeaderClick(NavigationGroup navigationGroup) => ExpandedGroup = _groups.IndexOf(navigationGroup);

        private void HandleHideClick()
        {
            _isCompact = !_isCompact;
            // The onclick callback is created with this component as receiver, so the panel
            // re-renders after the toggle and the parent is told the new state.
            IsCompactChanged.InvokeAsync(_isCompact);
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Taken only here, so IsCompact values passed by the parent after initialization do
            // not switch the mode.
            _isCompact = IsCompact;
        }
    }
}
