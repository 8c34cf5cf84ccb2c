using PeltaTra.UI.Blazor.Demo.Models;

namespace PeltaTra.UI.Blazor.Demo.Services;

/// <summary>
/// A sample path of pages, each with the pages below it.
/// </summary>
public class PathsService
{
    public List<PagePath> Paths { get; } = new()
    {
        new() { Text = "Home", Children = { new() { Text = "Products" }, new() { Text = "About" } } },
        new() { Text = "Products", Children = { new() { Text = "Furniture" }, new() { Text = "Food" }, new() { Text = "Technology" } } },
        new() { Text = "Technology" },
    };
}
