namespace PeltaTra.UI.Blazor.Demo.Models;

public class MenuOption
{
    public string Title { get; set; } = "";

    /// <summary>
    /// Address of the page, relative to the app's base address.
    /// </summary>
    public string Url { get; set; } = "";
}
