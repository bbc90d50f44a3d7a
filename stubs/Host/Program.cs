/*
 * Stand-in for the phone: starts the app through the host and gives it a console screen.
 * Usage: BabySleepTracker.Host [--data <folder>]   (or BST_DATA_DIR); a new folder is a first launch.
 *        [--server <address>]   (or BST_SERVER): the server address the user enters, e.g. http://127.0.0.1:5080.
 * Commands on standard input: tap <text> ("<text> #2": the second showing it), type <field> = <text>, back, pick <path>, answer <text> (the next prompt's answer),
 *          wait <seconds>, quit.
 */
using System.Collections.Concurrent;

namespace BabySleepTracker.Host;

public static class Program
{
    /// <summary>A host session for the app; tests start the app through this too.</summary>
    public static HostSession CreateSession() => new(() =>
    {
        AppServices.Register();
        var app = new BabySleepTracker.App();
        AppServices.RunWorkers();
        return app;
    });

    public static int Main(string[] args)
    {
        var at = Array.IndexOf(args, "--data");
        var dataDir = at >= 0 && at + 1 < args.Length
            ? args[at + 1]
            : Environment.GetEnvironmentVariable("BST_DATA_DIR") ?? Path.Combine(Environment.CurrentDirectory, "bst-data");

        // The address the user enters for the app's server (the app adds "/api").
        var server = Array.IndexOf(args, "--server");
        BabySleepTracker.Infrastructure.Rest.Infrastructure.HttpClientFacade.SetBaseAddress(
            server >= 0 && server + 1 < args.Length ? args[server + 1] : Environment.GetEnvironmentVariable("BST_SERVER"));

        var session = CreateSession();
        session.Start(dataDir);
        var shown = session.CurrentPage;
        Console.WriteLine(session.Screen());

        var commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            while (Console.ReadLine() is { } line)
            {
                commands.Add(line);
            }

            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        while (!commands.IsCompleted)
        {
            if (commands.TryTake(out var line, 50))
            {
                if (line.Trim() == "quit")
                {
                    break;
                }

                Console.WriteLine($"> {line}");
                Console.WriteLine(session.Execute(line));
                shown = session.CurrentPage;
                continue;
            }

            // Between commands the app keeps running; a page that comes by itself is shown too.
            session.Dispatcher.RunUntilIdle(TimeSpan.FromMilliseconds(50), TimeSpan.Zero);
            if (session.CurrentPage != shown)
            {
                shown = session.CurrentPage;
                Console.WriteLine(session.Screen());
            }
        }

        session.Stop();
        return session.Errors.Count == 0 ? 0 : 1;
    }
}

