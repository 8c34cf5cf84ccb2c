using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using PeltaTra.UI.Blazor.Demo;

namespace PeltaTra.UI.Blazor.Demo;

/// <summary>
/// Holds only the shared using directives; it renders nothing.
/// </summary>
public class _Imports : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    }
}
