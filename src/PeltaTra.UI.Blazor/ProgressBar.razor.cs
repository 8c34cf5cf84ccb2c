/*
 * Renders a horizontal progress bar as an outer div that holds a single inner bar div. The outer
 * div takes its size, the base style from CustomComponent and BorderSpacing as padding. The inner
 * div's width is Value's position between Min and Max, given as a percentage.
 */
using PeltaTra.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace PeltaTra.UI.Blazor
{
    public class ProgressBar : CustomComponent
    {
        [Parameter]
        public string BarCssClass { get; set; }
        [Parameter]
        public string CssClass { get; set; }
        [Parameter]
        public ProgressBarBarStyle BarStyle { get; set; }
        [Parameter]
        public string BorderSpacing { get; set; } = "1px";
        [Parameter]
        public ProgressBarBorderStyle BorderStyle { get; set; } = ProgressBarBorderStyle.None;
        [Parameter]
        public string Height { get; set; } = "12px";
        [Parameter]
        public double Max { get; set; } = 100;
        [Parameter]
        public double Min { get; set; }
        [Parameter]
        public string Width { get; set; } = "100px";
        [Parameter]
        public double Value { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // A null CssClass joins as an empty string, so the class list still starts with
            // "ProgressBar" and ends with the border style class.
            builder.AddAttribute(1, "class", "ProgressBar " + CssClass + " " + BorderStyle.ToCssClass());
            builder.AddAttribute(2, "style", GetStyle());
            builder.AddAttribute(3, "b-m5bh4xte6a");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "Bar " + BarCssClass + " " + BarStyle.ToCssClass());
            // The percentage is taken of the outer div's content box, so the BorderSpacing padding
            // stays as a gap around the bar. Only the width is set inline; the height comes from
            // the outer div.
            builder.AddAttribute(6, "style", "width: " + GetBarWidth());
            builder.AddAttribute(7, "b-m5bh4xte6a");
            builder.CloseElement();

            builder.CloseElement();
        }

        private string GetBarWidth()
        {
            // Maps Value onto Min..Max as a percentage, e.g. Min 0, Max 200, Value 50 gives "25%".
            // Values outside the range give widths below 0% or above 100%, and Max equal to Min
            // divides by zero. The number is written as CSS reads it, with a point in any culture.
            return ((((Value - Min) / (Max - Min)) * 100)).ToString(System.Globalization.CultureInfo.InvariantCulture) + "%";
        }

        protected override string GetStyle()
        {
            string style = base.GetStyle();
            // BorderSpacing is written on every render. With the default of "1px", the bar sits
            // one pixel inside each edge.
            style += " padding: " + BorderSpacing + "; ";
            string sizeStyle = "";
            // An empty or null Height or Width leaves that size out, so stylesheets or the base
            // style decide it. With the defaults the result starts "height: 12px; width: 100px; ".
            if (!String.IsNullOrEmpty(Height))
                sizeStyle += "height: " + Height + "; ";
            if (!String.IsNullOrEmpty(Width))
                sizeStyle += "width: " + Width + "; ";
            // The size entries come before the base style and the padding. Where the base style
            // repeats height or width, its later entry wins in CSS.
            return sizeStyle + style;
        }
    }
}
