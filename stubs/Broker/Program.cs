// A plain stand-in for the broker's websocket API, so that the program can be tried and tested on
// this machine. It is not the broker and trades nothing: it knows only the accounts named on its
// command line, answers authorize, time, the balance and transaction subscriptions, and the statement
// (always empty, as no trade is made here), and refuses every other call.
// Start: dotnet run --project stubs/Broker -- <port> <token>=<currency>:<balance> ...
using System.Globalization;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;

// Each remaining argument is split at the first '=' and then at the first ':'. Accounts get login
// ids from CR1000 upward in argument order. Each connection runs on its own task, and an authorize
// on it picks the account for that connection only. Unlike a live broker's stream, a subscription
// reply here carries a fresh id but nothing is ever pushed after it, and the balance never
// changes.
int port = int.Parse(args[0]);
var accounts = new Dictionary<string, (string Currency, double Balance, string LoginId)>();
foreach (string account in args.Skip(1))
{
    string[] tokenAndRest = account.Split('=', 2);
    string[] currencyAndBalance = tokenAndRest[1].Split(':', 2);
    accounts[tokenAndRest[0]] = (currencyAndBalance[0], double.Parse(currencyAndBalance[1], CultureInfo.InvariantCulture), "CR" + (1000 + accounts.Count));
}

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"listening on ws://127.0.0.1:{port}/websockets/v3");
int connections = 0;
while (true)
{
    HttpListenerContext context = await listener.GetContextAsync();
    if (!context.Request.IsWebSocketRequest || context.Request.Url!.AbsolutePath != "/websockets/v3")
    {
        context.Response.StatusCode = 404;
        context.Response.Close();
        continue;
    }
    int number = Interlocked.Increment(ref connections);
    WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
    _ = Task.Run(() => Serve(number, socket));
}

async Task Serve(int number, WebSocket socket)
{
    (string Currency, double Balance, string LoginId)? account = null;
    var buffer = new byte[8192];
    var frame = new MemoryStream();
    try
    {
        while (socket.State == WebSocketState.Open)
        {
            WebSocketReceiveResult result = await socket.ReceiveAsync(buffer, CancellationToken.None);
            if (result.MessageType == WebSocketMessageType.Close)
            {
                await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                break;
            }
            frame.Write(buffer, 0, result.Count);
            if (!result.EndOfMessage)
            {
                continue;
            }
            string text = Encoding.UTF8.GetString(frame.ToArray());
            frame.SetLength(0);
            JsonObject reply = Answer(number, text, ref account);
            await socket.SendAsync(Encoding.UTF8.GetBytes(reply.ToJsonString()), WebSocketMessageType.Text, true, CancellationToken.None);
        }
    }
    catch (WebSocketException)
    {
    }
    Console.WriteLine($"{number} closed");
}

JsonObject Answer(int number, string text, ref (string Currency, double Balance, string LoginId)? account)
{
    JsonObject? request = null;
    try
    {
        request = JsonNode.Parse(text) as JsonObject;
    }
    catch (System.Text.Json.JsonException)
    {
    }
    if (request == null)
    {
        Console.WriteLine($"{number} unreadable");
        return Error(new JsonObject(), "error", "InputValidationFailed", "The request is not a JSON object.");
    }
    string kind = request.Select(property => property.Key).FirstOrDefault(key => key != "req_id" && key != "passthrough" && key != "subscribe") ?? "unknown";
    Console.WriteLine($"{number} {kind}");
    if (kind == "authorize")
    {
        string token = request["authorize"]?.ToString() ?? "";
        if (!accounts.TryGetValue(token, out var found))
        {
            return Error(request, kind, "InvalidToken", "The token is invalid.");
        }
        account = found;
        return Reply(request, kind, new JsonObject { ["currency"] = found.Currency, ["balance"] = found.Balance, ["loginid"] = found.LoginId });
    }
    if (account == null)
    {
        return Error(request, kind, "AuthorizationRequired", "Please log in.");
    }
    var subscription = new JsonObject { ["id"] = Guid.NewGuid().ToString("N") };
    switch (kind)
    {
        case "time":
            return Reply(request, kind, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        case "balance":
            JsonObject balance = Reply(request, kind, new JsonObject { ["balance"] = account.Value.Balance, ["currency"] = account.Value.Currency, ["loginid"] = account.Value.LoginId, ["id"] = subscription["id"]!.ToString() });
            balance["subscription"] = subscription;
            return balance;
        case "transaction":
            JsonObject transaction = Reply(request, kind, new JsonObject());
            transaction["subscription"] = subscription;
            return transaction;
        case "statement":
            return Reply(request, kind, new JsonObject { ["count"] = 0, ["transactions"] = new JsonArray() });
        default:
            return Error(request, kind, "UnrecognisedRequest", $"The stand-in does not offer {kind}.");
    }
}

JsonObject Reply(JsonObject request, string kind, JsonNode value)
{
    var reply = new JsonObject { ["echo_req"] = request.DeepClone(), ["msg_type"] = kind, [kind] = value };
    if (request["req_id"] != null)
    {
        reply["req_id"] = request["req_id"]!.DeepClone();
    }
    return reply;
}

JsonObject Error(JsonObject request, string kind, string code, string message)
{
    var reply = new JsonObject { ["echo_req"] = request.DeepClone(), ["error"] = new JsonObject { ["code"] = code, ["message"] = message }, ["msg_type"] = kind };
    if (request["req_id"] != null)
    {
        reply["req_id"] = request["req_id"]!.DeepClone();
    }
    return reply;
}
