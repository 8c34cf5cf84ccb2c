/*
 * Renders one planner day, marking it selected or active through CSS classes and passing its Day
 * to the cascaded Planner when clicked.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor
{
    public partial class PlannerDay : ComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; [param: AllowNull] set; }

        [Parameter]
        public bool IsActive { get; set; }
        [Parameter]
        public bool IsSelected { get; set; }
        [Parameter]
        public DateOnly Day { get; set; }

        [CascadingParameter]
        public Planner? Planner { get; set; }

        private string GetCssClasses() {
            // Each class starts with a space, so both flags give " selected active" and neither
            // gives an empty string.
            var result = "";
            if (IsSelected) {
                result += " selected";
            }
            if (IsActive) {
                result += " active";
            }
            return result;
        }

        /// <summary>
        /// A click on an already selected day does nothing.
        /// </summary>
        protected void DoDayClick() {
            if (!IsSelected) {
                IsSelected = true;
                if (Planner != null)
                    Planner.ChangeSelectedDate(Day);
            }
        }
    }
}
