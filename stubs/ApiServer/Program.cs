// Stand-in for the VPN service's backend: a small working replacement (ASP.NET Core minimal API)
// serving the calls of DESIGN.md from data.json. Tokens are random strings kept in memory.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;

StubServer.Build(args).Run();

record User(string UserId, string Password, string MemberType);
record Service(string SubId, string UserId, string Name, bool IsUsed, string ExpireDate, string Server);
record Notice(int No, string Title, string Body, string CreatedAt);
record Data(List<User> Users, List<Service> Services, List<Notice> Notices);
record LoginRequest(string UserId, string Password);
record RefreshRequest(string UserId, string RefreshToken);

public static class StubServer
{
    /// <summary>
    /// Listens on http://localhost:5080 unless --urls says otherwise.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] == null)
            builder.WebHost.UseUrls("http://localhost:5080");
        var app = builder.Build();

        var data = JsonSerializer.Deserialize<Data>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), JsonSerializerOptions.Web)!;
        var notices = data.Notices.OrderByDescending(n => n.CreatedAt).ThenByDescending(n => n.No).ToList();
        // token -> userId
        var accessTokens = new ConcurrentDictionary<string, string>();
        var refreshTokens = new ConcurrentDictionary<string, string>();

        IResult Issue(string userId)
        {
            var access = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            var refresh = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            accessTokens[access] = userId;
            refreshTokens[refresh] = userId;
            return Results.Ok(new { accessToken = access, refreshToken = refresh, data.Users.First(u => u.UserId == userId).MemberType });
        }

        string? Bearer(HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ") && accessTokens.TryGetValue(header[7..], out var userId) ? userId : null;
        }

        static IEnumerable<T> Page<T>(IEnumerable<T> items, int page, int size) => items.Skip((page - 1) * size).Take(size);
        static object Item(Service s) => new { s.SubId, s.Name, s.IsUsed, s.ExpireDate, s.Server };

        app.MapPost("/api/auth/login", (LoginRequest req) =>
            data.Users.Any(u => u.UserId == req.UserId && u.Password == req.Password) ? Issue(req.UserId) : Results.Unauthorized());

        // The old refresh token is removed, so it works once.
        app.MapPost("/api/auth/refresh", (RefreshRequest req) =>
            req.RefreshToken != null && refreshTokens.TryGetValue(req.RefreshToken, out var owner) && owner == req.UserId
                && refreshTokens.TryRemove(req.RefreshToken, out _) ? Issue(owner) : Results.Unauthorized());

        app.MapGet("/api/services", (HttpRequest request, int page = 1, int size = 20) =>
            Bearer(request) is { } userId
                ? Results.Ok(Page(data.Services.Where(s => s.UserId == userId), page, size).Select(Item))
                : Results.Unauthorized());

        app.MapGet("/api/services/{subId}", (HttpRequest request, string subId) =>
        {
            if (Bearer(request) is not { } userId) return Results.Unauthorized();
            var service = data.Services.FirstOrDefault(s => s.SubId == subId && s.UserId == userId);
            return service == null ? Results.NotFound() : Results.Ok(Item(service));
        });

        app.MapGet("/api/notices", (int page = 1, int size = 20) =>
            Results.Ok(Page(notices, page, size).Select(n => new { n.No, n.Title, n.CreatedAt })));

        app.MapGet("/support/notice/{no:int}", (int no) =>
            notices.FirstOrDefault(n => n.No == no) is { } n
                ? Results.Content($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(n.Title)}</title></head>"
                    + $"<body><h1>{WebUtility.HtmlEncode(n.Title)}</h1><p>{n.CreatedAt}</p><p>{WebUtility.HtmlEncode(n.Body)}</p></body></html>", "text/html; charset=utf-8")
                : Results.NotFound());

        return app;
    }
}
