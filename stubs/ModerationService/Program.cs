/*
 * STAND-IN: a small working stand-in of the remote moderation REST service, which is not to be had
 * here. It is written from what the client library sends and reads (RouteFormat, the route
 * formatters, the request factories, the contracts and the response handlers), keeps its data in
 * memory and does the real work. It also stands in for sign-in: every request must carry basic
 * credentials equal to --ClientId and --ClientSecret, and the client version header.
 * Start: dotnet run --project stubs/ModerationService -- --urls http://127.0.0.1:5080 --ClientId example --ClientSecret secret
 */
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace ModerationService;

public record State(string Name);
public record Transition(State From, State To, State Action);
public record Extension(string Type, List<string> BaseTypes, JsonElement? Data);
public record Token(string Value, string Workflow, string Target, DateTime Issued);
public record Workflow(string Id, string Name, State InitialState, List<Transition> Transitions, List<Token> TransitionSessions, Extension Extension);
public record Item(string Id, string Workflow, State State, string Target, DateTime Created, Extension Extension);
public record AddWorkflow(string Name, State InitialState, List<Transition> Transitions, Extension Extension);
public record AddItem(string Workflow, State State, string Target, Token Token, Extension Extension);
public record BeginSession(string Workflow, string Target);
public record Error(string Code, string Message);
public record Page<T>(List<T> Results, long TotalCount, bool HasMore);

public static class Service
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>Builds the service; --urls says where it listens.</summary>
    public static WebApplication Build(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        var store = new Store();
        var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(app.Configuration["ClientId"] + ":" + app.Configuration["ClientSecret"]));

        app.Use(async (context, next) =>
        {
            if (string.IsNullOrEmpty(app.Configuration["ClientId"]) || context.Request.Headers.Authorization != expected)
                await Results.Json(new Error("UNAUTHORIZED", "The client's credentials were not accepted."), statusCode: 401).ExecuteAsync(context);
            else if (string.IsNullOrEmpty(context.Request.Headers["X-Client-Version"]))
                await Results.Json(new Error("CLIENT_VERSION_REQUIRED", "The client version header is missing."), statusCode: 400).ExecuteAsync(context);
            else
                await next(context);
        });

        app.MapPost("api/workflows", (AddWorkflow add) => store.Locked(() => store.Add(add)));
        app.MapGet("api/workflows/{id}", (string id, HttpRequest request) => store.Locked(() =>
            store.Workflows.TryGetValue(id, out var w) ? Results.Json(w with { Extension = Query.Matching(w.Extension, request) }) : Results.NotFound()));
        app.MapGet("api/workflows", (HttpRequest request) => store.Locked(() =>
            Query.Run(store.Workflows.Values.Where(w => string.IsNullOrEmpty(request.Query["name"]) || w.Name == request.Query["name"]),
                request, w => w.Extension, (w, e) => w with { Extension = e },
                new() { ["id"] = w => w.Id, ["name"] = w => w.Name })));
        app.MapDelete("api/workflows/{id}", (string id) => store.Locked(() => store.RemoveWorkflow(id)));
        app.MapPost("api/workflows/{id}/sessions", (string id, BeginSession begin) => store.Locked(() => store.Begin(id, begin.Target)));
        app.MapDelete("api/workflows/{id}/sessions", (string id, string target) => store.Locked(() => store.End(id, target)));

        app.MapPost("api/workflowitems", (AddItem add) => store.Locked(() => store.Add(add)));
        app.MapGet("api/workflowitems/{id}", (string id, HttpRequest request) => store.Locked(() =>
            store.Items.TryGetValue(id, out var i) ? Results.Json(i with { Extension = Query.Matching(i.Extension, request) }) : Results.NotFound()));
        app.MapGet("api/workflowitems", (HttpRequest request) => store.Locked(() =>
            Query.Run(store.SelectItems(request), request, i => i.Extension, (i, e) => i with { Extension = e },
                new() { ["id"] = i => i.Id, ["state"] = i => i.State.Name, ["target"] = i => i.Target, ["workflow"] = i => i.Workflow, ["created"] = i => i.Created.ToString("o") })));
        app.MapDelete("api/workflowitems/{id}", (string id) => store.Locked(() => store.Items.Remove(id) ? Results.NoContent() : Results.NotFound()));
        app.MapDelete("api/workflowitems", (string workflow, string target) => store.Locked(() =>
        {
            foreach (var i in store.SelectItems(workflow, target).ToList())
                store.Items.Remove(i.Id);
            return Results.NoContent();
        }));
        return app;
    }
}

/// <summary>The service's data, in memory; every access holds its lock, and stored records are replaced, never changed.</summary>
public class Store
{
    public readonly Dictionary<string, Workflow> Workflows = new();
    public readonly Dictionary<string, Item> Items = new();
    private int lastId;

    public IResult Locked(Func<IResult> action)
    {
        lock (this) return action();
    }

    private string NextId() => (++lastId).ToString("D6");

    private static IResult Fail(int status, string code, string message) => Results.Json(new Error(code, message), statusCode: status);

    public IResult Add(AddWorkflow add)
    {
        var w = new Workflow(NextId(), add.Name, add.InitialState, add.Transitions, new List<Token>(), add.Extension);
        Workflows[w.Id] = w;
        return Results.Json(w);
    }

    public IResult RemoveWorkflow(string id)
    {
        if (!Workflows.ContainsKey(id))
            return Results.NotFound();
        if (Items.Values.Any(i => i.Workflow == id))
            return Fail(409, "WORKFLOW_ITEMS_EXIST", "The workflow still has items.");
        Workflows.Remove(id);
        return Results.NoContent();
    }

    public IResult Begin(string workflow, string target)
    {
        if (!Workflows.TryGetValue(workflow, out var w))
            return Results.NotFound();
        if (w.TransitionSessions.Any(t => t.Target == target))
            return Fail(409, "WORKFLOW_TRANSITION_SESSION_DENIED", "A transition session is already open for this workflow and target.");
        var token = new Token(Guid.NewGuid().ToString("N"), workflow, target, DateTime.UtcNow);
        Workflows[workflow] = w with { TransitionSessions = [.. w.TransitionSessions, token] };
        return Results.Json(token);
    }

    public IResult End(string workflow, string target)
    {
        if (!Workflows.TryGetValue(workflow, out var w))
            return Results.NotFound();
        Workflows[workflow] = w with { TransitionSessions = w.TransitionSessions.Where(t => t.Target != target).ToList() };
        return Results.NoContent();
    }

    public IResult Add(AddItem add)
    {
        if (!Workflows.TryGetValue(add.Workflow ?? "", out var w))
            return Fail(400, "WORKFLOW_NOT_FOUND", "Specified workflow was not found.");
        if (!w.Transitions.Any(t => t.From.Name == add.State?.Name || t.To.Name == add.State?.Name))
            return Fail(400, "INVALID_WORKFLOW_STATE", "The workflow has no state '" + add.State?.Name + "'.");
        // An open session locks its target: only its own token may add items there.
        var open = w.TransitionSessions.FirstOrDefault(t => t.Target == add.Target);
        if ((add.Token != null || open != null) && (open == null || add.Token?.Value != open.Value || add.Token.Target != add.Target))
            return Fail(409, "WORKFLOW_TRANSITION_SESSION_DENIED", "The transition session token does not match an open session.");
        var item = new Item(NextId(), add.Workflow, add.State, add.Target, DateTime.UtcNow, add.Extension);
        Items[item.Id] = item;
        return Results.Json(item);
    }

    public IEnumerable<Item> SelectItems(string workflow, string target) =>
        Items.Values.Where(i => (string.IsNullOrEmpty(workflow) || i.Workflow == workflow) && (string.IsNullOrEmpty(target) || i.Target == target));

    public IEnumerable<Item> SelectItems(HttpRequest request)
    {
        var q = request.Query;
        var items = SelectItems(q["workflow"], q["target"]);
        // A historical item is one that a later item of the same workflow and target has replaced.
        if (bool.TryParse(q["excludeHistoricalItems"], out var exclude) && exclude)
            items = items.GroupBy(i => (i.Workflow, i.Target)).Select(g => g.MaxBy(i => i.Id));
        string state = q["state"];
        return items.Where(i => string.IsNullOrEmpty(state) || i.State.Name == state);
    }
}

/// <summary>The paging, sorting and extension parameters that both queries share.</summary>
public static class Query
{
    public static bool IsOfType(Extension e, HttpRequest request)
    {
        string type = request.Query["extensionType"];
        bool.TryParse(request.Query["includeSubclasses"], out var subclasses);
        return e != null && (e.Type == type || (subclasses && e.BaseTypes != null && e.BaseTypes.Contains(type)));
    }

    /// <summary>The extension to return: all of it, unless a type is asked for that it is not of.</summary>
    public static Extension Matching(Extension e, HttpRequest request) =>
        string.IsNullOrEmpty(request.Query["extensionType"]) || IsOfType(e, request) ? e : null;

    public static IResult Run<T>(IEnumerable<T> all, HttpRequest request, Func<T, Extension> extension, Func<T, Extension, T> withExtension,
        Dictionary<string, Func<T, string>> sortKeys)
    {
        var q = request.Query;
        if (!string.IsNullOrEmpty(q["extensionType"]))
            all = all.Where(x => IsOfType(extension(x), request));
        string filter = q["extensionFilter"];
        if (!string.IsNullOrEmpty(filter))
        {
            var split = filter.IndexOf('=');
            var path = filter.Substring(0, split).Split('.');
            var value = JsonDocument.Parse(filter.Substring(split + 1)).RootElement;
            all = all.Where(x => extension(x)?.Data is JsonElement data && Equal(Find(data, path), value));
        }

        var list = all.ToList();
        IOrderedEnumerable<T> sorted = null;
        foreach (var part in ((string)q["sort"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            var pieces = part.Split(':');
            if (!sortKeys.TryGetValue(pieces[0], out var key))
                return Results.Json(new Error("INVALID_SORT", "Cannot sort by " + pieces[0] + "."), statusCode: 400);
            var descending = pieces.Length > 1 && pieces[1] == "desc";
            sorted = sorted == null
                ? (descending ? list.OrderByDescending(key, StringComparer.Ordinal) : list.OrderBy(key, StringComparer.Ordinal))
                : (descending ? sorted.ThenByDescending(key, StringComparer.Ordinal) : sorted.ThenBy(key, StringComparer.Ordinal));
        }

        var ordered = sorted?.ToList() ?? list;
        var offset = int.TryParse(q["offset"], NumberStyles.None, CultureInfo.InvariantCulture, out var o) ? o : 0;
        var size = int.TryParse(q["size"], NumberStyles.None, CultureInfo.InvariantCulture, out var s) ? s : 10;
        bool.TryParse(q["calculateTotalCount"], out var count);
        var page = ordered.Skip(offset).Take(size).Select(x => withExtension(x, Matching(extension(x), request))).ToList();
        return Results.Json(new Page<T>(page, count ? ordered.Count : 0, offset + size < ordered.Count));
    }

    private static JsonElement? Find(JsonElement data, string[] path)
    {
        foreach (var name in path)
        {
            if (data.ValueKind != JsonValueKind.Object || !data.TryGetProperty(name, out data))
                return null;
        }
        return data;
    }

    private static bool Equal(JsonElement? found, JsonElement value) =>
        found is JsonElement f && f.ValueKind == value.ValueKind && f.ValueKind switch
        {
            JsonValueKind.String => f.GetString() == value.GetString(),
            JsonValueKind.Number => f.GetDecimal() == value.GetDecimal(),
            _ => f.GetRawText() == value.GetRawText()
        };
}
