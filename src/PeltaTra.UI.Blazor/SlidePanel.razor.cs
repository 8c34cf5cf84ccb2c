/*
 * Renders a collapsible panel: a header row with an arrow button and a title, and below it the
 * child content. A click anywhere on the header flips a private expanded flag and reports the new
 * value through IsExpandedChanged. The IsExpanded parameter only seeds that flag when the
 * component starts; from then on the panel keeps its own state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;

namespace PeltaTra.UI.Blazor
{
    public class SlidePanel : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public Indentation ContentIndentation { get; set; }
        [Parameter]
        public bool IsExpanded { get; set; } = true;
        [Parameter]
        public EventCallback<bool> IsExpandedChanged { get; set; }

        [Parameter]
        public string HeaderHeight { get; set; }
        [Parameter]
        public bool HeaderHotTrack { get; set; }
        [Parameter]
        public string HeaderText { get; set; } = "";
        [Parameter]
        public string HeaderCssClass { get; set; }

        /// <summary>
        /// The state actually rendered. It is read by BuildRenderTree and GetHeaderCssClass and
        /// written by OnInitialized and ToggleExpandedAsync.
        /// </summary>
        private bool _isExpanded;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "SlidePanel");
            builder.AddAttribute(2, "b-x30eozdo6s");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", GetHeaderCssClass());
            builder.AddAttribute(5, "style", GetHeaderCssStyle());
            // The handler sits on the whole header div, so clicks on the button or the title reach
            // it by bubbling; the button has no handler of its own.
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleExpandedAsync));
            builder.AddAttribute(7, "b-x30eozdo6s");
            builder.AddMarkupContent(8, "<button b-x30eozdo6s><svg width=\"12\" height=\"12\" viewBox=\"0 0 12 12\" b-x30eozdo6s><path d=\"M4.65 2.15a.5.5 0 0 0 0 .7L7.79 6 4.65 9.15a.5.5 0 1 0 .7.7l3.5-3.5a.5.5 0 0 0 0-.7l-3.5-3.5a.5.5 0 0 0-.7 0Z\" fill=\"currentColor\" b-x30eozdo6s></path></svg></button>");
            builder.OpenElement(9, "h3");
            builder.AddAttribute(10, "b-x30eozdo6s");
            builder.AddContent(11, HeaderText);
            builder.CloseElement();
            builder.CloseElement();

            // When collapsed, the content is left out of the render tree rather than hidden.
            // Components inside ChildContent are removed and lose their state, and expanding
            // creates them again.
            if (_isExpanded)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "SlidePanelContent " + GetContentCssClass());
                builder.AddAttribute(14, "b-x30eozdo6s");
                builder.AddContent(15, ChildContent);
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        protected string GetContentCssClass() => $"{ContentIndentation.ToCssClass()}";

        protected string GetHeaderCssClass()
        {
            string cssClass = "SlidePanelHeader";
            if (HeaderCssClass != null)
                cssClass += " " + HeaderCssClass;
            // Adds a class while expanded so styles can tell the two states apart. For example,
            // with HeaderCssClass "Big" and hot tracking on, the result is "SlidePanelHeader Big
            // IsExpanded HeaderTrack".
            if (_isExpanded)
                cssClass += " IsExpanded";
            if (HeaderHotTrack)
                cssClass += " HeaderHotTrack";
            return cssClass;
        }

        protected string GetHeaderCssStyle()
        {
            string cssStyle = "";
            // With no HeaderHeight the style is empty. Otherwise it is a single entry without a
            // trailing semicolon, e.g. "40px" gives "height: 40px".
            if (!string.IsNullOrEmpty(HeaderHeight))
                cssStyle += "height: " + HeaderHeight;
            return cssStyle;
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Only OnInitialized copies IsExpanded, so values the owner passes on later renders do
            // not change the panel.
            _isExpanded = IsExpanded;
        }

        public async Task ToggleExpandedAsync()
        {
            // The flag flips before the callback runs, so the owner receives the new state. For
            // example, an expanded panel reports false.
            _isExpanded = !_isExpanded;
            await IsExpandedChanged.InvokeAsync(_isExpanded);
        }
    }
}
