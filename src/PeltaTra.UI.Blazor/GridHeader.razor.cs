/*
 * Renders a column header th with a text label or custom content, a sort indicator when sorted, a
 * divider and, for groupable columns, a group or ungroup button. Clicking the header raises
 * OnClick. After the first render a JavaScript module is imported and given the captured element
 * and a .NET reference. Script uses that reference to call OnRightClick, which raises OnPopup with
 * the pointer position. The element reference is only filled in by rendering, which is why this
 * setup waits for OnAfterRenderAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

using System;
using System.Threading.Tasks;

namespace PeltaTra.UI.Blazor
{
    public class GridHeader : ComponentBase
    {
        [Parameter]
        public bool AutoSize { get; set; }

        [Parameter]
        public bool CanGroupBy { get; set; }

        private string _popupLeft = "";
        private string _popupTop = "";
        private ElementReference _reference;
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Both are set once on first render and kept for the component's lifetime; the .NET
        /// reference is what lets the module call back into this instance.
        /// </summary>
        private IJSObjectReference _jsModule;
        private DotNetObjectReference<GridHeader> _dotNetHelper;
        private bool _popupVisible = false;

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public bool IsGrouped { get; set; }

        [Parameter]
        public bool IsSorted { get; set; }

        [Parameter]
        public EventCallback OnClick { get; set; }

        [Parameter]
        public SortDirection SortDirection { get; set; }

        [Parameter]
        public EventCallback OnGroupBy { get; set; }

        [Parameter]
        public EventCallback<MouseEventArgs> OnPopup { get; set; }

        [Parameter]
        public EventCallback<SortDirection> OnSort { get; set; }

        [Parameter]
        public EventCallback OnUngroupBy { get; set; }

        [Parameter]
        public string Size { get; set; } = "";

        [Parameter]
        public string Text { get; set; } = "";


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "th");
            builder.AddAttribute(1, "class", "GridHeader " + GetCssClass());
            builder.AddAttribute(2, "style", GetStyle());
            // The header's own click passes no event data to the parent; only the callback is
            // invoked.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
            // Captured here and handed to the script in OnAfterRenderAsync.
            builder.AddElementReferenceCapture(4, reference => _reference = reference);
            builder.OpenElement(5, "div");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "Content");
            // Text is the fallback label, used only when no ChildContent is given.
            if (ChildContent is null)
            {
                builder.OpenElement(8, "span");
                builder.AddAttribute(9, "class", "HeaderText");
                builder.AddContent(10, Text);
                builder.CloseElement();
            }
            else
            {
                builder.AddContent(11, ChildContent);
            }
            // The same indicator markup is emitted for either direction; only the th's class from
            // GetCssClass differs.
            if (IsSorted)
            {
                builder.AddMarkupContent(12, "<svg width=\"9\" height=\"6\" viewBox=\"0 0 9 6\"><path d=\"M1.376,5.329l3.124,-3.57c-0,0 3.124,3.57 3.124,3.57c0.181,0.208 0.498,0.229 0.705,0.047c0.208,-0.181 0.229,-0.498 0.047,-0.705l-3.5,-4c-0.095,-0.109 -0.232,-0.171 -0.376,-0.171c-0.144,-0 -0.281,0.062 -0.376,0.171l-3.5,4c-0.182,0.207 -0.161,0.524 0.047,0.705c0.207,0.182 0.524,0.161 0.705,-0.047Z\"></path></svg>");
            }
            builder.CloseElement();
            builder.OpenComponent<HeaderDivider>(13);
            builder.CloseComponent();
            // A column that can be grouped gets a button that groups by it, or ungroups it once
            // grouped; its click does not reach the header.
            if (CanGroupBy)
            {
                builder.OpenElement(14, "button");
                builder.AddAttribute(15, "type", "button");
                builder.AddAttribute(16, "class", "GroupButton");
                // The callback is chosen at render time from IsGrouped, so the label and action
                // switch only when the parent re-renders the header with a new IsGrouped.
                builder.AddAttribute(17, "onclick", IsGrouped ? OnUngroupBy : OnGroupBy);
                builder.AddEventStopPropagationAttribute(18, "onclick", true);
                builder.AddContent(19, IsGrouped ? "Ungroup" : "Group");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Only Descending yields a class, its ToCssClass() value. Ascending or any other direction
        /// leaves the class string as just "GridHeader ".
        /// </summary>
        protected string GetCssClass() => SortDirection switch
        {
            SortDirection.Descending => SortDirection.ToCssClass(),
            _ => ""
        };

        /// <summary>
        /// With Size "120px", AutoSize false gives "width: 120px;min-width: 120px;" and AutoSize
        /// true gives "width: 120px;". Only AutoSize off pins the minimum width.
        /// </summary>
        protected string GetStyle()
        {
            string style = "";
            if (!String.IsNullOrWhiteSpace(Size))
            {
                style += "width: " + Size + ";";
            }
            if (!AutoSize)
            {
                style += "min-width: " + Size + ";";
            }
            return style;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs once. The module is imported from the library's static content path, then
                // setupGridHeader receives the th element and this component's .NET reference.
                _jsModule = await JSRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/PeltaTra.UI.Blazor/Components/NextGrid/GridHeader.razor.js");
                _dotNetHelper = DotNetObjectReference.Create(this);
                await _jsModule.InvokeAsync<object>("setupGridHeader", _reference, _dotNetHelper);
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Called from JavaScript with the pointer's position in the viewport, which is passed to
        /// OnPopup in ClientX and ClientY, the only fields filled in.
        /// </summary>
        [JSInvokable]
        public void OnRightClick(int x, int y)
        {
            Console.WriteLine($"Right click: {x}, {y}");
            var eventArgs = new MouseEventArgs();
            eventArgs.ClientX = x;
            eventArgs.ClientY = y;
            // This is invoked without awaiting, so OnRightClick returns to the script before the
            // parent's handler finishes.
            OnPopup.InvokeAsync(eventArgs);
        }
    }
}
