using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor.Demo.Components
{
    /// <summary>
    /// The line above every page that invites the visitor to follow the library.
    /// </summary>
    public class Subscribe : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"Subscribe\">Subscribe to PeltaTra news to hear of new components.</div>");
        }
    }
}
