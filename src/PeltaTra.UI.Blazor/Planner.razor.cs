/*
 * Keeps the displayed month and year in private fields that the next and previous handlers step,
 * and tracks the selected date that day cells change.
 */
using Microsoft.AspNetCore.Components;

namespace PeltaTra.UI.Blazor;

public partial class Planner : ComponentBase
{
    [Parameter]
    public int? Month { get; set; }
    [Parameter]
    public int? Year { get; set; }
    [Parameter]
    public DateOnly? SelectedDate { get; set; }

    private DateOnly? _selectedDate;

    public DateOnly Date => new DateOnly(_year, _month, 1);

    protected override void OnInitialized() {
        // Explicit Month and Year win, then the selected date's, then today's, so a selected date
        // in March with no Month opens on March of that year.
        _month = Month ?? SelectedDate?.Month ?? DateTime.Today.Month;
        _year = Year ?? SelectedDate?.Year ?? DateTime.Today.Year;
        _selectedDate = SelectedDate;
        base.OnInitialized();
    }

    /// <summary>
    /// Moving past December goes to January of the next year, and back before January to December.
    /// </summary>
    protected void HandleNextClick() {
        (_year, _month) = _month == 12 ? (_year + 1, 1) : (_year, _month + 1);
    }

    protected void HandlePreviousClick() {
        (_year, _month) = _month == 1 ? (_year - 1, 12) : (_year, _month - 1);
    }

    private int _year;
    private int _month;


    /// <summary>
    /// Writes the date to both the parameter property and the field, then requests a rerender
    /// because the call comes from a child cell rather than this component's own event.
    /// </summary>
    public void ChangeSelectedDate(DateOnly? date) {
        SelectedDate = _selectedDate = date;
        StateHasChanged();
    }
}
