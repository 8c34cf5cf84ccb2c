using PeltaTra.UI.Blazor.Demo;

namespace PeltaTra.UI.Blazor.Tests;

/// <summary>
/// Renders the demo's pages and the library's components with the services the demo's Program
/// registers; scripts answer nothing (loose JS interop).
/// </summary>
public abstract class DemoTestContext : BunitContext
{
    protected DemoTestContext()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        Program.AddServices(Services);
    }
}
