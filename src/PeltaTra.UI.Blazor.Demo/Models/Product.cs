namespace PeltaTra.UI.Blazor.Demo.Models;

public class Product
{
    public string Name { get; set; } = "";
    public string Category { get; set; } = "";
    public double? Price { get; set; }
    public double Quantity { get; set; }
    public string Unit { get; set; } = "";
    public DateOnly? LastRestock { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// A product is found and shown by its name.
    /// </summary>
    public override string ToString() => Name;
}
