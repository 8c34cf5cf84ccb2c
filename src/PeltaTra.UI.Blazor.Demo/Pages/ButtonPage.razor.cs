/*
 * Renders a fixed demo page for Button at route "/Button". It opens with a Heading that carries a
 * reference link. Then come sections that each pair a heading and explanatory paragraph with one
 * or two Buttons. Each section shows a single parameter: default, Primary, IsChecked with
 * AutoCheck, Disabled, and Rounded with icon content. The page has no fields and passes no
 * callbacks, so every render produces the same tree and nothing here reacts to clicks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Pages;

/// <summary>
/// The layout's "Button" menu option navigates here, since its Url matches this route.
/// </summary>
[Route("/Button")]
public class ButtonPage : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // This Heading receives its link as the LinkTitle and LinkUrl parameters rather than as
        // child content.
        __builder.OpenComponent<PeltaTra.UI.Blazor.Demo.Components.Heading>(0);
        __builder.AddAttribute(1, "Title", "Button");
        __builder.AddAttribute(2, "LinkTitle", "Reference");
        __builder.AddAttribute(3, "LinkUrl", "http://help.vendor.example/en-us/Topic/Library/Blazor/Components/Button");
        __builder.CloseComponent();
        // AddMarkupContent inserts its string as raw HTML without encoding, so each string must be
        // well-formed markup. The embedded line breaks only keep the spacing between blocks.
        __builder.AddMarkupContent(4, "\r\n\r\n");
        __builder.AddMarkupContent(5, "<h2>Default</h2>\r\n\r\n");
        __builder.OpenComponent<Button>(6);
        // Button receives its label as a ChildContent fragment and decides where to render it.
        __builder.AddAttribute(7, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(8, "Button");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(9, "\r\n\r\n");
        __builder.AddMarkupContent(10, "<h2>Primary</h2>\r\n");
        __builder.AddMarkupContent(11, "<p>Button is emphasised by setting <code class=\"parameter\">Primary</code> parameter to <code>true</code>.</p>\r\n\r\n");
        __builder.OpenComponent<Button>(12);
        // Primary is passed as a constant, so this button always renders emphasised on every page
        // render.
        __builder.AddAttribute(13, "Primary", true);
        __builder.AddAttribute(14, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(15, "Primary");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(16, "\r\n\r\n");
        __builder.AddMarkupContent(17, "<h2>IsChecked</h2>\r\n");
        __builder.AddMarkupContent(18, "<p>Button can be rendered in checked state via <code class=\"parameter\">IsChecked</code> parameter.\r\n    By setting <code class=\"parameter\">AutoCheck</code> to <code>true</code>, <code class=\"parameter\">IsChecked</code> will be set automaticaly after user click.\r\n</p>\r\n\r\n");
        __builder.OpenComponent<Button>(19);
        // IsChecked is a constant true with no change callback, so the page always passes the
        // checked state.
        __builder.AddAttribute(20, "IsChecked", true);
        __builder.AddAttribute(21, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(22, "Checked");
        }));
        __builder.CloseComponent();
        // One non-breaking space added as text leaves a visible gap between the Checked and Auto
        // check buttons.
        __builder.AddContent(23, "\u00A0");
        __builder.OpenComponent<Button>(24);
        // Only AutoCheck is passed here, with no IsChecked value or callback, so the page neither
        // supplies nor tracks this button's checked state.
        __builder.AddAttribute(25, "AutoCheck", true);
        __builder.AddAttribute(26, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(27, "Auto check");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(28, "\r\n\r\n");
        __builder.AddMarkupContent(29, "<h2>Disabled</h2>\r\n\r\n");
        __builder.AddMarkupContent(30, "<p>Button is rendered in disabled state via <code class=\"parameter\">Disabled</code> parameter.</p>\r\n\r\n");
        __builder.OpenComponent<Button>(31);
        // Disabled is passed as a constant true for every render.
        __builder.AddAttribute(32, "Disabled", true);
        __builder.AddAttribute(33, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            __builder2.AddContent(34, "Disabled");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(35, "\r\n\r\n");
        __builder.AddMarkupContent(36, "<h2>Rounded</h2>\r\n");
        __builder.AddMarkupContent(37, "<p>Button can be rendered as a circle by setting <code class=\"parameter\">Rounded</code> parameter.</p>\r\n\r\n");
        __builder.OpenComponent<Button>(38);
        // Rounded buttons take markup rather than plain text as child content, so an icon fills
        // the circle.
        __builder.AddAttribute(39, "Rounded", true);
        __builder.AddAttribute(40, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            // An inline SVG icon drawn at 16 by 16 pixels from a 32-unit viewBox.
            __builder2.AddMarkupContent(41, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 32 32\" fill=\"none\"><path d=\"M23 8.99998C23 12.866 19.866 16 16 16C12.134 16 9 12.866 9 8.99998C9 5.134 12.134 2 16 2C19.866 2 23 5.134 23 8.99998ZM21 8.99998C21 6.23857 18.7614 4 16 4C13.2386 4 11 6.23857 11 8.99998C11 11.7614 13.2386 14 16 14C18.7614 14 21 11.7614 21 8.99998ZM7.5 18C5.56696 18 3.99994 19.567 4 21.5001L4.00001 22C4.00003 24.3935 5.52264 26.4174 7.68492 27.7934C9.85906 29.177 12.8015 30 15.9999 30C16.4154 30 16.8266 29.9861 17.2324 29.9589C16.6367 29.3807 16.1207 28.7208 15.7025 27.9973C12.9471 27.948 10.5032 27.2163 8.75867 26.1061C6.93978 24.9486 6.00001 23.4725 6.00001 22L6 21.5C5.99998 20.6716 6.67156 20 7.5 20H15.2059C15.5098 19.2808 15.9045 18.6093 16.3756 18H7.5ZM23.5 31C27.6421 31 31 27.6421 31 23.5C31 19.3579 27.6421 16 23.5 16C19.3579 16 16 19.3579 16 23.5C16 27.6421 19.3579 31 23.5 31ZM24.5 18.75V22.5H28.25C28.6642 22.5 29 22.8358 29 23.25C29 23.6642 28.6642 24 28.25 24H24.5V27.75C24.5 28.1642 24.1642 28.5 23.75 28.5C23.3358 28.5 23 28.1642 23 27.75V24H19.25C18.8358 24 18.5 23.6642 18.5 23.25C18.5 22.8358 18.8358 22.5 19.25 22.5H23V18.75C23 18.3358 23.3358 18 23.75 18C24.1642 18 24.5 18.3358 24.5 18.75Z\" fill=\"#212121\"></path></svg>");
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(42, "\r\n\r\n");
        __builder.OpenComponent<Button>(43);
        __builder.AddAttribute(44, "Rounded", true);
        __builder.AddAttribute(45, "ChildContent", (RenderFragment)((RenderTreeBuilder __builder2) =>
        {
            // An image from the site's images folder, 16 pixels wide to match the SVG button
            // beside it.
            __builder2.AddMarkupContent(46, "<img src=\"images/no.svg\" width=\"16\">");
        }));
        __builder.CloseComponent();
    }
}
