/*
 * Renders one radio input with a clickable label that shows ChildContent. Inputs that share Name
 * form one browser radio group. The input is checked when its own Value equals Input, the group's
 * current choice. A change converts the posted value back to TValue and reports it through
 * InputChanged. The checked state follows once the owner passes the new Input back in.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace PeltaTra.UI.Blazor
{
    public partial class RadioButton<TValue> : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        [EditorRequired]
        public string Name { get; set; } = "";
        /// <summary>
        /// The value this button stands for. It is written to the input's value attribute and read
        /// back from the change event.
        /// </summary>
        [Parameter, AllowNull]
        public TValue Value { get; set; }

        /// <summary>
        /// The group's current choice, compared with Value to decide whether this button is
        /// checked.
        /// </summary>
        [Parameter, AllowNull]
        public TValue Input { get; set; }

        [Parameter]
        public EventCallback<TValue> InputChanged { get; set; }

        private TValue _value;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "RadioButton");
            builder.AddAttribute(2, "b-jg0lexvjy2");

            builder.OpenElement(3, "input");
            builder.AddAttribute(4, "name", Name);
            // The hash code is used both as the input id and as the label's "for", so clicking the
            // label toggles this input.
            builder.AddAttribute(5, "id", GetHashCode());
            builder.AddAttribute(6, "type", "radio");
            builder.AddAttribute(7, "value", Value);
            // When this is false, Blazor leaves the checked attribute out of the markup.
            builder.AddAttribute(8, "checked", GetIsChecked());
            builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleChange));
            builder.AddAttribute(10, "b-jg0lexvjy2");
            builder.CloseElement();

            builder.AddMarkupContent(11, " ");

            builder.OpenElement(12, "label");
            builder.AddAttribute(13, "for", GetHashCode());
            builder.AddAttribute(14, "b-jg0lexvjy2");
            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "b-jg0lexvjy2");
            builder.AddContent(17, ChildContent);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Uses TValue's default equality, so for example Value 2 and Input 2 give true. A null
        /// Value and a null Input also count as equal.
        /// </summary>
        private bool GetIsChecked() => EqualityComparer<TValue>.Default.Equals(Value, Input);

        /// <summary>
        /// Input that cannot be converted to TValue is dropped: _value is kept and InputChanged is
        /// not raised.
        /// </summary>
        private async Task HandleChange(ChangeEventArgs args)
        {
            TValue newValue;
            // The posted value is converted with the current culture.
            if (BindConverter.TryConvertTo<TValue>(args.Value, CultureInfo.CurrentCulture, out newValue))
            {
                _value = newValue;
                await InputChanged.InvokeAsync(newValue);
            }
        }
    }
}
