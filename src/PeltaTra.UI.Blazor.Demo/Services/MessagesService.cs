/*
 * Keeps four sample messages in memory, created once per service instance.
 */
using PeltaTra.UI.Blazor.Demo.Models;

namespace PeltaTra.UI.Blazor.Demo.Services;

/// <summary>
/// Sample inbox messages held in memory.
/// </summary>
public class MessagesService
{
    /// <summary>
    /// The property is getter-only, so the list can't be replaced, but callers can add or remove
    /// items in this same list.
    /// </summary>
    public List<Message> Messages { get; } = new()
    {
        new() { Subject = "Welcome", From = "Anna" },
        new() { Subject = "Meeting at 10", From = "Peter" },
        new() { Subject = "New components", From = "Lisa" },
        new() { Subject = "Invoice", From = "Office" },
    };
}
