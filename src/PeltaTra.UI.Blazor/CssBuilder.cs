namespace PeltaTra.UI.Blazor;

/// <summary>
/// Builds a space-separated class list; empty classes and classes whose condition fails are left out.
/// </summary>
public class CssBuilder
{
    private readonly List<string> _classes = new();

    public CssBuilder()
    {
    }

    public CssBuilder(string baseClass) => Add(baseClass);

    public CssBuilder Add(string cssClass)
    {
        if (!string.IsNullOrWhiteSpace(cssClass))
            _classes.Add(cssClass);
        return this;
    }

    public CssBuilder Add(string cssClass, Func<bool> condition) => Append(cssClass, condition());

    public CssBuilder Append(string cssClass, bool condition) => condition ? Add(cssClass) : this;

    public override string ToString() => string.Join(" ", _classes);
}
