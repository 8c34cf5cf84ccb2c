/*
 * Renders the Planner component alone at the /Planner route, passing it no parameters.
 */
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor.Demo.Pages;

[Route("/Planner")]  
public class PlannerPage : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PeltaTra.UI.Blazor.Planner>(0);
        __builder.CloseComponent();
    }
}
