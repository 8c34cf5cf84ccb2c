using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// A tab of a TabsControl; its content is the caption the control shows on the tab's button.
/// </summary>
public class Tab : ComponentBase
{
    [CascadingParameter]
    internal TabsControl TabsControl { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    protected override void OnInitialized() => TabsControl?.AddTab(this);
}
