/*
 * Renders a single-line text input and a button side by side in one div. The input shows Value and
 * Placeholder and passes every edit back to the owner, so the owner can bind Value two-way. The
 * button raises OnButtonClick and shows ButtonContent as its label.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor
{
    public class ButtonTextBox : ComponentBase
    {
        [Parameter]
        public RenderFragment ButtonContent { get; set; }
        [CascadingParameter]
        internal IInplaceParent InplaceParent { get; set; }
        [Parameter]
        public EventCallback OnButtonClick { get; set; }
        [Parameter]
        public string Placeholder { get; set; }
        /// <summary>
        /// Starts as an empty string when the owner sets no Value.
        /// </summary>
        [Parameter]
        public string Value { get; set; } = "";
        [Parameter]
        public EventCallback<string> ValueChanged { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", GetCssClass());
            builder.AddAttribute(2, "b-e35m3td202");

            builder.OpenComponent<InplaceInput<string>>(3);
            builder.AddAttribute(4, "Placeholder", Placeholder);
            builder.AddAttribute(5, "Value", Value);
            // Edits are kept in the local Value and reported to the parent through ValueChanged.
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ValueChanged.InvokeAsync(Value = value)));
            builder.CloseComponent();

            // A literal space between the input and the button, so inline layout leaves a gap
            // between them.
            builder.AddMarkupContent(7, " ");

            builder.OpenComponent<InputButton>(8);
            builder.AddAttribute(9, "OnClick", OnButtonClick);
            // The button's child content only wraps ButtonContent.
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(content => content.AddContent(11, ButtonContent)));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// The "Inplace" class is added only when the box sits inside an IInplaceParent cascading
        /// value.
        /// </summary>
        protected string GetCssClass()
            => new CssBuilder("ButtonTextBoxBase ButtonTextBox")
                .Append("Inplace", InplaceParent is not null)
                .ToString();
    }
}
