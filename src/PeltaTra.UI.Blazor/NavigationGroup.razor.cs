using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// A group of a NavigationView. It renders nothing itself: the view shows its header and, while
/// expanded, its content.
/// </summary>
public class NavigationGroup : ComponentBase
{
    [CascadingParameter]
    internal NavigationView NavigationView { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public string Image { get; set; }
    [Parameter]
    public string Text { get; set; }

    protected override void OnInitialized() => NavigationView?.AddGroup(this);
}
