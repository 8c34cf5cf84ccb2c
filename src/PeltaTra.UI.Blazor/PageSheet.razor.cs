using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor;

/// <summary>
/// One page of a PageControl: it registers with the control as a tab and shows its content only
/// while it is the active page.
/// </summary>
public class PageSheet : ComponentBase
{
    [CascadingParameter]
    internal PageControl PageControl { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }
    /// <summary>
    /// A bare image file name, such as "mail.svg".
    /// </summary>
    [Parameter]
    public string TabImage { get; set; }
    [Parameter]
    public string TabText { get; set; }

    protected override void OnInitialized() => PageControl?.AddPageSheet(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (PageControl?.IsActivePage(this) != true)
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "PageSheet");
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}
