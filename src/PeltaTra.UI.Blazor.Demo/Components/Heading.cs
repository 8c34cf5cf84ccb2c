/*
 * Renders a page heading: a div holding an h1 with Title and an aside. The aside holds either the
 * caller's ChildContent or, when none is given, a default link to LinkUrl. That link opens in a
 * new tab and shows a book icon and LinkTitle, which is "Help" unless set. Every element carries
 * ScopeAttribute so the component's scoped style rules apply to it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Components
{
    public class Heading : ComponentBase
    {
        /// <summary>
        /// Added with no value to each element, including inside the raw img markup where the same
        /// text is written out literally, so the constant and that markup must be changed together
        /// for scoped style rules to keep matching.
        /// </summary>
        private const string ScopeAttribute = "b-roj93vf4vt";

        [Parameter]
        public RenderFragment ChildContent { get; set; } = null!;

        [Parameter]
        public string LinkTitle { get; set; } = "Help";

        [Parameter]
        public string LinkUrl { get; set; } = "";

        [Parameter]
        public string Title { get; set; } = "";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "Heading");
            builder.AddAttribute(2, ScopeAttribute);
            builder.OpenElement(3, "h1");
            builder.AddAttribute(4, ScopeAttribute);
            builder.AddContent(5, Title);
            builder.CloseElement();
            builder.AddMarkupContent(6, "\r\n    ");
            builder.OpenElement(7, "aside");
            builder.AddAttribute(8, ScopeAttribute);
            // A link given as ChildContent takes the place of the default one.
            if (ChildContent is not null)
            {
                // Sequence 15 lies outside the 9–14 used by the default link, so the renderer's
                // diff never pairs frames from the two branches. The two closes end the aside and
                // the outer div before the early return.
                builder.AddContent(15, ChildContent);
                builder.CloseElement();
                builder.CloseElement();
                return;
            }
            builder.OpenElement(9, "a");
            builder.AddAttribute(10, "href", LinkUrl);
            builder.AddAttribute(11, "target", "_blank");
            builder.AddAttribute(12, ScopeAttribute);
            builder.AddMarkupContent(13, "<img src=\"images/book.svg\" height=\"20\" b-roj93vf4vt>\r\n            ");
            builder.AddContent(14, LinkTitle);
            // Closes the a, then the aside, then the outer div, matching the three elements still
            // open.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
