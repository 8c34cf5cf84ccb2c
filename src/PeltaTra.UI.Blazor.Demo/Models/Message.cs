/*
 * Plain inbox message with a subject and a sender, both starting as empty strings.
 */
namespace PeltaTra.UI.Blazor.Demo.Models;

public class Message
{
    public string Subject { get; set; } = "";
    public string From { get; set; } = "";
}
