/*
 * Renders one tab header of a cascaded PageControl, takes its CSS class and size from that
 * control's tab settings, and reports clicks by passing its PageSheet to OnClick.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using PeltaTra.UI;

namespace PeltaTra.UI.Blazor;

public partial class PageTab : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    [Parameter]
    public bool IsActive { get; set; }
    [CascadingParameter]
    public PageControl? PageControl { get; [param: AllowNull]set; }
    [Parameter, EditorRequired]
    public PageSheet? PageSheet { get; set; }
    [Parameter]
    public EventCallback<PageSheet> OnClick { get; set; }

    /// <summary>
    /// The callback argument tells the owner which sheet was clicked; IsActive is not changed here.
    /// </summary>
    private async Task HandleClick() {
        await OnClick.InvokeAsync(PageSheet);
    }

    private string GetTabCssClass() {
        var cssBuilder = new CssBuilder();
        cssBuilder.Add(this.PageControl.TabCssClass);
        cssBuilder.Add(this.PageControl.TabsLocation.ToCssClass());
        cssBuilder.Add(this.IsActive ? "isActive": "");

        return cssBuilder.ToString();
    }

    /// <summary>
    /// Top tabs get a width and any other location a height; a blank setting gives an empty style,
    /// so a TabWidth of "120px" gives "width: 120px".
    /// </summary>
    private string GetTabStyle() {
        if (this.PageControl?.TabsLocation == TabsLocation.Top)
            return string.IsNullOrWhiteSpace(this.PageControl?.TabWidth) ? "" : $"width: {this.PageControl?.TabWidth}";
        else
            return string.IsNullOrWhiteSpace(this.PageControl?.TabHeight) ? "" : $"height: {this.PageControl?.TabHeight}";
    }

}
