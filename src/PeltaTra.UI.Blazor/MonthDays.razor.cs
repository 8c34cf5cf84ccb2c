using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

public partial class MonthDays: ComponentBase
{
    /// <summary>
    /// First cell of the six-week grid: the first of the displayed month, shifted back by FirstDay
    /// days.
    /// </summary>
    private DateOnly StartingDay
    {
        get
        {
            return Planner.Date.AddDays(-FirstDay);
        }
    }

    /// <summary>
    /// Day of week of the first of the displayed month, 0 for Sunday through 6.
    /// </summary>
    private int FirstDay
    {
        get
        {
            return (int)(Planner.Date.DayOfWeek);
        }
    }

    [CascadingParameter]
    public Planner Planner { get; [param: AllowNull] set; }

    /// <summary>
    /// Days of neighbouring months still fill the grid but are not marked active.
    /// </summary>
    private bool IsCurrentMonth(DateOnly date) {
        return date.Month == Planner.Date.Month && date.Year == Planner.Date.Year;
    }

    private bool IsSelected(DateOnly day) {
        return day == Planner.SelectedDate;
    }
}
