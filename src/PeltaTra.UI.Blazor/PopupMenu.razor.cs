using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace PeltaTra.UI.Blazor;

public partial class PopupMenu: ComponentBase
{
    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;


    private bool _isOpen = false;
    private IJSObjectReference? _javaScript;

    /// <summary>
    /// Position values as CSS lengths, taken from Left/Top on each parameter update and replaced by
    /// pixel coordinates on right-click.
    /// </summary>
    private string _left;
    private string _top;
    /// <summary>
    /// Left and Top as last passed in.
    /// </summary>
    private string? _parameterLeft;
    private string? _parameterTop;
    private DotNetObjectReference<PopupMenu>? _dotNetHelper;
    private bool _isListeningToTarget;

    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object>? AdditionalAttributes { get; set; }
    [Parameter]
    public string? Left { get; set; }
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    [CascadingParameter]
    internal IPopupParent? PopupParent { get; set; }
    [Parameter]
    public bool IsOpen { get; set; }
    [Parameter]
    public EventCallback<bool> IsOpenChanged { get; set; }
    [Parameter]
    public EventCallback OnClose { get; set; }
    [Parameter]
    public ElementReference Target {get; set; }
    [Parameter]
    public EventCallback<ElementReference> TargetChanged { get; set; }
    [Parameter]
    public string? Top { get; set; }

    /// <summary>
    /// The module import and object reference need the live JS runtime, so they are set up only
    /// after the first render; right-clicks are listened for on a cascaded popup parent, and on
    /// the Target once the owner passes one, which may be on a later render.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender) {
            if (firstRender) {
            _javaScript = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/PeltaTra.UI.Blazor/Components/PopupMenu/PopupMenu.razor.js");
            _dotNetHelper = DotNetObjectReference.Create(this);
            if (PopupParent != null)
                _javaScript?.InvokeAsync<object>("listenRightClick", PopupParent.ElementReference, _dotNetHelper);
        }
        if (_javaScript != null && Target.Context != null && !_isListeningToTarget) {
            _isListeningToTarget = true;
            await _javaScript.InvokeAsync<object>("listenRightClick", Target, _dotNetHelper);
        }
        base.OnAfterRender(firstRender);
    }

    protected override void OnInitialized() {
        base.OnInitialized();
        _isOpen = IsOpen;
    }

    /// <summary>
    /// Takes Left and Top only when they change, so a parent rerender keeps a right-click position.
    /// </summary>
    protected override void OnParametersSet() {
        base.OnParametersSet();
        if (Left != _parameterLeft || Top != _parameterTop) {
            _left = _parameterLeft = Left;
            _top = _parameterTop = Top;
        }
    }

    /// <summary>
    /// Blank values are left out, so the popup keeps its stylesheet position.
    /// </summary>
    protected string GetStyle() {
        var result = "";
        if (!string.IsNullOrWhiteSpace(_left))
            result = result + $"left: {_left};";
        if (!string.IsNullOrWhiteSpace(_top))
            result = result + $"top: {_top};";
        return result;
    }

    /// <summary>
    /// Only reports the close; visibility follows the IsOpen parameter, so the parent must bind it.
    /// </summary>
    protected async Task HandleClickOutside() {
        await IsOpenChanged.InvokeAsync(false);
    }

    /// <summary>
    /// Called from script with the click position in pixels; stores it, asks the parent to open,
    /// and rerenders.
    /// </summary>
    [JSInvokable]
    public void OnRightClick(int x, int y) {
        _left = $"{x}px";
        _top = $"{y}px";
        _isOpen = true;
        IsOpenChanged.InvokeAsync(_isOpen);
        StateHasChanged();
    }
}
