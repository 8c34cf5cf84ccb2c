/*
 * Renders a panel as an article with class IconPanel. Inside are an aside holding an icon chosen
 * by Icon and a section with an optional h2 header above the child content. Attributes the caller
 * passes that match no declared parameter are collected in Attributes and spread onto the article.
 * Nothing is kept between renders; each render reads the four parameters afresh.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.RenderTree;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

public class IconPanel : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // <article class="IconPanel" @attributes="Attributes">
        __builder.OpenElement(0, "article");
        __builder.AddAttribute(1, "class", "IconPanel");
        // Attributes spread after class take precedence over it, so a class supplied by the caller
        // replaces IconPanel instead of adding to it. A caller who wants both must include
        // IconPanel in its own value.
        __builder.AddMultipleAttributes(2, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(Attributes));
        __builder.AddAttribute(3, "b-lz6nrlcehs");
        {
            // <aside>
            __builder.OpenElement(4, "aside");
            __builder.AddAttribute(5, "b-lz6nrlcehs");
            {
                // @switch (Icon)
                switch (Icon)
                {
                    // Only Info and Danger have markup. Any other Icon value leaves the aside
                    // empty, though the aside element itself is still rendered.
                    case IconPanelIcon.Info:
                        // <svg width="16" height="16" fill="none" viewBox="0 0 24 24">
                        __builder.AddMarkupContent(6, "<svg width=\"16\" height=\"16\" fill=\"none\" viewBox=\"0 0 24 24\" b-lz6nrlcehs><path d=\"M12 1.999c5.524 0 10.002 4.478 10.002 10.002 0 5.523-4.478 10.001-10.002 10.001-5.524 0-10.002-4.478-10.002-10.001C1.998 6.477 6.476 1.999 12 1.999Zm0 1.5a8.502 8.502 0 1 0 0 17.003A8.502 8.502 0 0 0 12 3.5Zm-.004 7a.75.75 0 0 1 .744.648l.007.102.003 5.502a.75.75 0 0 1-1.493.102l-.007-.101-.003-5.502a.75.75 0 0 1 .75-.75ZM12 7.003a.999.999 0 1 1 0 1.997.999.999 0 0 1 0-1.997Z\" fill=\"#212121\" b-lz6nrlcehs></path></svg>");
                        break;
                    case IconPanelIcon.Danger:
                        // <svg width="16" height="16" fill="none" viewBox="0 0 24 24">
                        __builder.AddMarkupContent(7, "<svg width=\"16\" height=\"16\" fill=\"none\" viewBox=\"0 0 24 24\" b-lz6nrlcehs><path d=\"M10.91 2.782a2.25 2.25 0 0 1 2.975.74l.083.138 7.759 14.009a2.25 2.25 0 0 1-1.814 3.334l-.154.006H4.243a2.25 2.25 0 0 1-2.041-3.197l.072-.143L10.031 3.66a2.25 2.25 0 0 1 .878-.878Zm9.505 15.613-7.76-14.008a.75.75 0 0 0-1.254-.088l-.057.088-7.757 14.008a.75.75 0 0 0 .561 1.108l.095.006h15.516a.75.75 0 0 0 .696-1.028l-.04-.086-7.76-14.008 7.76 14.008ZM12 16.002a.999.999 0 1 1 0 1.997.999.999 0 0 1 0-1.997ZM11.995 8.5a.75.75 0 0 1 .744.647l.007.102.004 4.502a.75.75 0 0 1-1.494.103l-.006-.102-.004-4.502a.75.75 0 0 1 .75-.75Z\" fill=\"#212121\" b-lz6nrlcehs></path></svg>");
                        break;
                }
            }
            // </aside>
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\r\n    ");

            // <section>
            __builder.OpenElement(9, "section");
            __builder.AddAttribute(10, "b-lz6nrlcehs");
            {
                // @if (!string.IsNullOrWhiteSpace(Header))
                // {
                //     <header>
                //         <h2>@Header</h2>
                //     </header>
                // }
                if (!string.IsNullOrWhiteSpace(this.Header))
                {
                    // A Header that is null, empty or only whitespace, such as "  ", skips the
                    // header element entirely, so the content section comes first inside the outer
                    // section.
                    __builder.OpenElement(11, "header");
                    __builder.AddAttribute(12, "b-lz6nrlcehs");
                    {
                        __builder.OpenElement(13, "h2");
                        __builder.AddAttribute(14, "b-lz6nrlcehs");
                        __builder.AddContent(15, this.Header);
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                }

                // <section>
                __builder.OpenElement(16, "section");
                // The child content always gets its own inner section, which is present even when
                // ChildContent is null.
                __builder.AddAttribute(17, "b-lz6nrlcehs");
                {
                    // @ChildContent
                    __builder.AddContent(18, ChildContent);
                }
                // </section>
                __builder.CloseElement();
            }
            // </section>
            __builder.CloseElement();
        }
        // </article>
        __builder.CloseElement();
    }

    /// <summary>
    /// Collects every attribute that matches no declared parameter, such as id or style, so it can
    /// be spread onto the article.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object> Attributes { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string Header { get; set; }

    /// <summary>
    /// Defaults to Info, so the info icon shows when the caller sets no Icon.
    /// </summary>
    [Parameter]
    public IconPanelIcon Icon { get; set; } = IconPanelIcon.Info;
}
