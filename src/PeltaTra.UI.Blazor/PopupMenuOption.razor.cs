/*
 * Carries one popup menu entry's content, a Disabled flag and an OnClick callback, all set by its
 * parent.
 */
using PeltaTra.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace PeltaTra.UI.Blazor;

public partial class PopupMenuOption: ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public EventCallback OnClick { get; set; }
}
