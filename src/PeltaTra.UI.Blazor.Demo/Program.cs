using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using PeltaTra.UI.Blazor.Demo.Services;

namespace PeltaTra.UI.Blazor.Demo;

public class Program
{
    public static async Task Main(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);
        builder.RootComponents.Add<App>("#app");
        AddServices(builder.Services);
        await builder.Build().RunAsync();
    }

    /// <summary>
    /// The pages' sample data, held in memory for as long as the app runs.
    /// </summary>
    public static void AddServices(IServiceCollection services)
    {
        services.AddSingleton<ProductsService>();
        services.AddSingleton<MessagesService>();
        services.AddSingleton<PathsService>();
    }
}
