namespace PeltaTra.UI.Blazor.Demo.Models;

public class Person
{
    public string Name { get; set; } = "";
    public int Age { get; set; }
    public bool Favorite { get; set; }
    public string Avatar { get; set; } = "";

    /// <summary>
    /// A person is found and shown by name.
    /// </summary>
    public override string ToString() => Name;
}
