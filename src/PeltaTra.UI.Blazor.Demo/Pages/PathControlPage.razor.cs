/*
 * Demo page at /PathControl that renders a Heading titled PathControl, with a help link as its
 * child content, and then a PathControl bound to the breadcrumb entries of the injected
 * PathsService. The render tree is built by hand. Each OpenComponent is matched by a
 * CloseComponent, and attributes follow their Open call before any child content. The sequence
 * numbers stay fixed so that diffing can match frames between renders.
 */
using PeltaTra.UI.Blazor.Demo.Models;
using PeltaTra.UI.Blazor.Demo.Services;
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor.Demo.Pages;

[Route("/PathControl")]  
public class PathControlPage : ComponentBase
{
    /// <summary>
    /// Supplies the breadcrumb entries, injected by the framework before the first render.
    /// </summary>
    [Inject] private PathsService PathsService { get; set; } = null!;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.Demo.Components.Heading>(0);
        __builder.AddAttribute(1, "Title", "PathControl");
        // The heading's ChildContent is a nested fragment with its own builder, so the NavLink
        // frames belong to that fragment and not to the page.
        __builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::Microsoft.AspNetCore.Components.Routing.NavLink>(3);
            __builder2.AddAttribute(4, "href", "http://help.example/en-us/Topic/Library/Blazor/Components/PathControl");
            __builder2.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.AddMarkupContent(6, "Help 📚");
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
        // Static line breaks between the heading and the path control; they are added as markup,
        // so they never take part in diffing.
        __builder.AddMarkupContent(7, "\r\n\r\n");
        // The path control is typed to PagePath and shows every entry of PathsService.Paths in
        // order.
        __builder.OpenComponent<global::PeltaTra.UI.Blazor.PathControl<PagePath>>(8);
        // TypeCheck pins the argument to IEnumerable<PagePath>, so changing the type of
        // PathsService.Paths fails the build instead of failing at render time.
        __builder.AddAttribute(9, "Path", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.IEnumerable<PagePath>>(PathsService.Paths));
        __builder.CloseComponent();
    }
}
