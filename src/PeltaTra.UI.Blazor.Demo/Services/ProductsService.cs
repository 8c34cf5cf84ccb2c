/*
 * Provides twelve sample products in the Furniture, Food and Technology categories for the demo
 * grids. The list is built once per service instance and handed out by reference. Edits made on
 * one page therefore show on every page that uses the same instance.
 */
using PeltaTra.UI.Blazor.Demo.Models;

namespace PeltaTra.UI.Blazor.Demo.Services;

/// <summary>
/// Sample products held in memory; the pages change this very list.
/// </summary>
public class ProductsService
{
    /// <summary>
    /// Some entries leave LastRestock or Description unset, so the grids get rows where those
    /// fields keep their defaults. Price is fractional for the food sold by weight or volume, for
    /// example Apple at 0.5 per kg. Unit varies between pcs, kg and l.
    /// </summary>
    public List<Product> Products { get; } = new()
    {
        new() { Name = "Office chair", Category = "Furniture", Price = 129, Quantity = 12, Unit = "pcs", LastRestock = new DateOnly(2026, 10, 2), Description = "Adjustable chair with armrests." },
        new() { Name = "Desk", Category = "Furniture", Price = 249, Quantity = 5, Unit = "pcs", LastRestock = new DateOnly(2026, 9, 14) },
        new() { Name = "Bookshelf", Category = "Furniture", Price = 89, Quantity = 8, Unit = "pcs", LastRestock = new DateOnly(2026, 8, 30) },
        new() { Name = "Sofa", Category = "Furniture", Price = 799, Quantity = 2, Unit = "pcs" },
        new() { Name = "Apple", Category = "Food", Price = 0.5, Quantity = 30, Unit = "kg", LastRestock = new DateOnly(2026, 12, 1), Description = "Crisp red apples." },
        new() { Name = "Onion", Category = "Food", Price = 0.3, Quantity = 25, Unit = "kg", LastRestock = new DateOnly(2026, 11, 28) },
        new() { Name = "Cheese", Category = "Food", Price = 12, Quantity = 6, Unit = "kg", LastRestock = new DateOnly(2026, 11, 20) },
        new() { Name = "Milk", Category = "Food", Price = 1.2, Quantity = 18, Unit = "l", LastRestock = new DateOnly(2026, 12, 3) },
        new() { Name = "Laptop", Category = "Technology", Price = 1199, Quantity = 4, Unit = "pcs", LastRestock = new DateOnly(2026, 7, 11), Description = "14-inch laptop with 16 GB of memory." },
        new() { Name = "Monitor", Category = "Technology", Price = 219, Quantity = 9, Unit = "pcs", LastRestock = new DateOnly(2026, 10, 19) },
        new() { Name = "Keyboard", Category = "Technology", Price = 49, Quantity = 15, Unit = "pcs" },
        new() { Name = "Mouse", Category = "Technology", Price = 25, Quantity = 21, Unit = "pcs", LastRestock = new DateOnly(2026, 11, 5) },
    };
}
