/*
 * Groups popup menu content under an optional Title.
 */
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

public partial class PopupMenuGroup: ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    [Parameter]
    public string? Title { get; set; }
}
