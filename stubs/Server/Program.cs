/*
 * Stand-in for the app's server: the routes and bodies that the app's REST clients (IAuthApi,
 * ISyncApi, IExcelReportingApi, ISystemApi) call, under the "/api" path the client adds to the
 * address the user enters. Sign-in is a plain stand-in (accounts and tokens kept in memory, no
 * mail is sent); sync keeps each link's uploaded entries and hands them back; the Excel report is
 * built from the request with ClosedXML.
 * Usage: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
 */
using System.Collections.Concurrent;
using System.Globalization;
using ClosedXML.Excel;

namespace BabySleepTracker.Server;

public static class Program
{
    public static void Main(string[] args) => Create(args).Run();

    /// <summary>The server with its routes; tests start it on a free loopback port ("--urls http://127.0.0.1:0").</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var store = new Store();
        var api = app.MapGroup("/api");

        api.MapGet("/system/healthcheck", () => "ok");
        api.MapGet("/system/servertime", () => new { serverTimeUtc = DateTime.UtcNow });

        api.MapPost("/auth/register", (Credentials request) =>
        {
            if (string.IsNullOrWhiteSpace(request.Login) || string.IsNullOrWhiteSpace(request.Password))
            {
                return Error(4443);
            }

            var account = new Account(request.Login.Trim(), request.Password, Guid.NewGuid().ToString("N"));
            return store.Accounts.TryAdd(Key(account.Login), account)
                ? Results.Ok(new { login = account.Login, uuid = account.LinkId })
                : Error(4445);
        });
        api.MapPost("/auth/login", (Credentials request) =>
        {
            if (store.Find(request.Login) is not { } account)
            {
                return Error(4444);
            }

            if (account.Password != request.Password)
            {
                return Error(4443);
            }

            var token = Guid.NewGuid().ToString("N");
            store.Tokens[token] = Key(account.Login);
            return Results.Ok(new { accessToken = token, linkId = account.LinkId });
        });
        api.MapPost("/auth/resetpassword", (Credentials request) =>
            store.Find(request.Login) is null ? Error(4444) : Results.Text("ok"));
        api.MapPut("/auth/changepassword", (HttpContext context, ChangePassword request) =>
        {
            if (store.Signed(context) is not { } account)
            {
                return Results.Unauthorized();
            }

            if (string.IsNullOrWhiteSpace(request.NewPassword))
            {
                return Error(4443);
            }

            account.Password = request.NewPassword;
            return Results.Text("ok");
        });
        api.MapDelete("/auth/delete", (HttpContext context, [Microsoft.AspNetCore.Mvc.FromBody] Credentials request) =>
        {
            if (store.Signed(context) is null)
            {
                return Results.Unauthorized();
            }

            if (store.Find(request.Login) is not { } account || account.Password != request.Password)
            {
                return Error(4443);
            }

            store.Accounts.TryRemove(Key(account.Login), out _);
            store.Links.TryRemove(account.LinkId, out _);
            foreach (var token in store.Tokens.Where(x => x.Value == Key(account.Login)).Select(x => x.Key).ToList())
            {
                store.Tokens.TryRemove(token, out _);
            }

            return Results.Text("ok");
        });

        api.MapPost("/sync/checkdata", (HttpContext context, LinkRequest request) =>
            store.Link(context, request.LinkId, out var entries) is { } failed
                ? failed
                : Results.Ok(Locked(entries, () => new
                {
                    keys = entries.Keys.ToArray(),
                    lastDate = entries.Count == 0 ? DateTime.MinValue : entries.Values.Max(x => x.Timestamp)
                })));
        api.MapPost("/sync/checkrelevance", (HttpContext context, RelevanceRequest request) =>
        {
            if (store.Link(context, request.LinkId, out var entries) is { } failed)
            {
                return failed;
            }

            var items = request.Items ?? Array.Empty<Item>();
            return Results.Ok(Locked(entries, () =>
            {
                // Same hash: current. Newer on the device or unknown here: upload. Else, and every
                // key only the server holds: download.
                var actual = items.Where(x => entries.TryGetValue(x.Key, out var e) && e.Hash == x.Hash).Select(x => x.Key).ToArray();
                var upload = items.Where(x => !actual.Contains(x.Key)
                        && (!entries.TryGetValue(x.Key, out var e) || x.Timestamp.ToUniversalTime() > e.Timestamp))
                    .Select(x => x.Key).ToArray();
                var download = entries.Keys.Except(actual).Except(upload).ToArray();
                return new { actual, forDownload = download, forUpload = upload };
            }));
        });
        api.MapPost("/sync/upload", (HttpContext context, UploadRequest request) =>
        {
            if (store.Link(context, request.LinkId, out var entries) is { } failed)
            {
                return failed;
            }

            var now = DateTime.UtcNow;
            return Results.Ok(Locked(entries, () => new
            {
                items = (request.Items ?? Array.Empty<Item>()).Select(x =>
                {
                    entries[x.Key] = new Entry(x.Hash, x.JsonData, now);
                    return new { key = x.Key, timestamp = now };
                }).ToArray()
            }));
        });
        api.MapPost("/sync/clear", (HttpContext context, LinkRequest request) =>
        {
            if (store.Link(context, request.LinkId, out var entries) is { } failed)
            {
                return failed;
            }

            Locked(entries, () =>
            {
                entries.Clear();
                return 0;
            });
            return Results.Text("ok");
        });
        api.MapPost("/sync/download", (HttpContext context, DownloadRequest request) =>
            store.Link(context, request.LinkId, out var entries) is { } failed
                ? failed
                : Results.Ok(Locked(entries, () => new
                {
                    items = (request.Keys ?? Array.Empty<string>())
                        .Where(entries.ContainsKey)
                        .Select(x => new { key = x, hash = entries[x].Hash, jsonData = entries[x].JsonData, timestamp = entries[x].Timestamp })
                        .ToArray()
                })));

        api.MapPost("/excelreporting/generatereport", (Workbook request) =>
            Results.File(Excel(request), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                Path.GetFileName(request.Name ?? "report.xlsx")));

        return app;
    }

    private static IResult Error(int code) => Results.BadRequest(new { errorCode = code.ToString(CultureInfo.InvariantCulture) });

    private static string Key(string login) => login?.Trim().ToLowerInvariant() ?? string.Empty;

    private static T Locked<T>(Dictionary<string, Entry> entries, Func<T> read)
    {
        lock (entries)
        {
            return read();
        }
    }

    private static byte[] Excel(Workbook request)
    {
        using var workbook = new XLWorkbook();
        var number = 0;
        foreach (var sheetRequest in request.Worksheets ?? new List<Worksheet>())
        {
            number++;
            var name = string.IsNullOrWhiteSpace(sheetRequest.Name) ? $"Sheet{number}" : sheetRequest.Name;
            var sheet = workbook.Worksheets.Add(name.Length > 31 ? name[..31] : name);
            foreach (var column in sheetRequest.Columns ?? new List<Column>())
            {
                var xlColumn = sheet.Column(column.ColumnNumber);
                if (column.Width > 0)
                {
                    xlColumn.Width = column.Width;
                }

                if (Enum.TryParse<XLAlignmentHorizontalValues>(column.AlignmentHorizontal, true, out var horizontal))
                {
                    xlColumn.Style.Alignment.Horizontal = horizontal;
                }

                if (Enum.TryParse<XLAlignmentVerticalValues>(column.AlignmentVertical, true, out var vertical))
                {
                    xlColumn.Style.Alignment.Vertical = vertical;
                }
            }

            foreach (var row in sheetRequest.Rows ?? new List<Row>())
            {
                foreach (var cellRequest in row.Cells ?? new List<Cell>())
                {
                    var cell = sheet.Cell(row.RowNumber, cellRequest.ColumnNumber);
                    if (!string.IsNullOrEmpty(cellRequest.DateFormat)
                        && DateTime.TryParseExact(cellRequest.Value, cellRequest.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                    {
                        cell.Value = date;
                        cell.Style.NumberFormat.Format = cellRequest.DateFormat;
                    }
                    else
                    {
                        cell.Value = cellRequest.Value;
                    }

                    if (Color(cellRequest.Background) is { } color)
                    {
                        cell.Style.Fill.BackgroundColor = color;
                    }

                    if (Enum.TryParse<XLAlignmentVerticalValues>(cellRequest.AlignmentVertical, true, out var vertical))
                    {
                        cell.Style.Alignment.Vertical = vertical;
                    }
                }
            }
        }

        if (number == 0)
        {
            workbook.Worksheets.Add("Sheet1");
        }

        using var stream = new MemoryStream();
        workbook.SaveAs(stream);
        return stream.ToArray();
    }

    /// <summary>"#RRGGBB" or "#AARRGGBB"; anything else (e.g. "transparent") gives no fill.</summary>
    private static XLColor Color(string html)
    {
        var hex = html?.TrimStart('#');
        if (hex is not { Length: 6 or 8 } || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
        {
            return null;
        }

        var argb = hex.Length == 6 ? 0xFF000000 | value : value;
        return XLColor.FromArgb((int)(argb >> 24), (int)(argb >> 16) & 0xFF, (int)(argb >> 8) & 0xFF, (int)argb & 0xFF);
    }

    private sealed class Store
    {
        public ConcurrentDictionary<string, Account> Accounts { get; } = new();

        /// <summary>Access token to the account key it was given to.</summary>
        public ConcurrentDictionary<string, string> Tokens { get; } = new();

        /// <summary>The entries kept per link id.</summary>
        public ConcurrentDictionary<string, Dictionary<string, Entry>> Links { get; } = new();

        public Account Find(string login) => Accounts.TryGetValue(Key(login), out var account) ? account : null;

        /// <summary>The account whose bearer token the request carries.</summary>
        public Account Signed(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                && Tokens.TryGetValue(header["Bearer ".Length..].Trim(), out var key)
                && Accounts.TryGetValue(key, out var account)
                    ? account
                    : null;
        }

        /// <summary>
        /// The entries of a link (the own one or one shared by another account); null when the
        /// request may go on, else the failure to answer.
        /// </summary>
        public IResult Link(HttpContext context, string linkId, out Dictionary<string, Entry> entries)
        {
            entries = null;
            if (Signed(context) is null)
            {
                return Results.Unauthorized();
            }

            if (string.IsNullOrWhiteSpace(linkId) || !Accounts.Values.Any(x => x.LinkId == linkId))
            {
                return Results.NotFound(new { errorCode = "4444" });
            }

            entries = Links.GetOrAdd(linkId, _ => new Dictionary<string, Entry>());
            return null;
        }
    }

    private sealed class Account(string login, string password, string linkId)
    {
        public string Login { get; } = login;
        public string Password { get; set; } = password;
        public string LinkId { get; } = linkId;
    }

    private sealed record Entry(string Hash, string JsonData, DateTime Timestamp);

    public sealed record Credentials(string Login, string Password);

    public sealed record ChangePassword(string NewPassword);

    public sealed record LinkRequest(string LinkId);

    public sealed record Item(string Key, string Hash, DateTime Timestamp, string JsonData);

    public sealed record RelevanceRequest(string LinkId, Item[] Items);

    public sealed record UploadRequest(string LinkId, Item[] Items, int DbVersion);

    public sealed record DownloadRequest(string LinkId, string[] Keys);

    public sealed record Workbook(string Name, List<Worksheet> Worksheets);

    public sealed record Worksheet(string Name, List<Row> Rows, List<Column> Columns);

    public sealed record Row(int RowNumber, List<Cell> Cells);

    public sealed record Cell(int ColumnNumber, string Value, string Background, string DateFormat, string AlignmentVertical);

    public sealed record Column(int ColumnNumber, double Width, string AlignmentHorizontal, string AlignmentVertical);
}
