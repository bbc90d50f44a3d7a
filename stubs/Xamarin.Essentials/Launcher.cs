// Stand-in for Xamarin.Essentials' Launcher, Browser, Email and Clipboard: nothing is opened or
// sent; the last address, message and copied text are kept for the host to show, and what would
// open is printed.
namespace Xamarin.Essentials;

public static class Launcher
{
    public static string LastUri { get; private set; }

    public static Task OpenAsync(string uri)
    {
        LastUri = uri;
        Console.WriteLine($"launcher: {uri}");
        return Task.CompletedTask;
    }
}

public static class Browser
{
    public static string LastUri { get; private set; }

    public static Task OpenAsync(string uri)
    {
        LastUri = uri;
        Console.WriteLine($"browser: {uri}");
        return Task.CompletedTask;
    }
}

public sealed class EmailMessage
{
    public string Subject { get; set; }

    public string Body { get; set; }

    public List<string> To { get; set; } = new();
}

public static class Email
{
    public static EmailMessage LastMessage { get; private set; }

    public static Task ComposeAsync(EmailMessage message)
    {
        LastMessage = message;
        Console.WriteLine($"email: {string.Join(", ", message.To)}: {message.Subject}");
        return Task.CompletedTask;
    }
}

public static class Clipboard
{
    public static string Text { get; private set; }

    public static Task SetTextAsync(string text)
    {
        Text = text;
        return Task.CompletedTask;
    }
}

public class FeatureNotSupportedException : NotSupportedException
{
}
