// Stand-in for the game's servers (server time, time events, coupons): one small HTTP listener on 127.0.0.1 at GAME_SERVER_URL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

/// <summary>
/// Answers GET time, GET events and GET coupon?code=..&amp;user=.. from the clock and its own tables.
/// The player and the tests call Start and Stop.
/// </summary>
public static class GameServer
{
    public const string DEFAULT_URL = "http://127.0.0.1:8642/";
    public const string EVENT_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
    public const string APP_ID = "com.example.game";

    /// <summary>The coupon uses, one "CODE user" a line, kept beside the PlayerPrefs so they last between runs.</summary>
    private const string COUPON_USES_FILE_NAME = "CouponUses.txt";

    // Coupon answers: success, or one of the failure codes that the game shows.
    public const string COUPON_OK = "OK";
    public const string COUPON_INVALID = "IC";
    public const string COUPON_USED = "CUA";
    public const string COUPON_EXPIRED = "CEA";
    public const string COUPON_NO_USER = "NEU";

    private class ServerEvent
    {
        public string Id;
        public string Name;
        public DateTime Start;
        public DateTime End;
        public (int compIdx, int compCnt, string compDesc)[] Rewards;
    }

    private class Coupon
    {
        public DateTime Expires;
        public (int compIdx, int compCnt)[] Rewards;
    }

    private static readonly object s_Lock = new object();
    private static readonly List<ServerEvent> s_Events = new List<ServerEvent>();
    private static readonly Dictionary<string, Coupon> s_Coupons = new Dictionary<string, Coupon>();
    private static HttpListener s_Listener;
    private static Thread s_Thread;

    static GameServer()
    {
        // compIdx is the row of Datas/{L}/CouponData that the game pays out.
        AddCoupon("WELCOME-GIFT", DateTime.MaxValue, (0, 100));
        AddCoupon("SPRING-2017", new DateTime(2017, 6, 30, 23, 59, 59), (0, 100));
        // One event always running, with each reward kind of TimeEventCheckManager: 0 gold, 1 gotya ticket, 2 album key.
        AddEvent("welcome-event", "Welcome event", new DateTime(2017, 1, 1), DateTime.MaxValue,
            (0, 300, "Welcome gold"), (1, 2, "Welcome gotya tickets"), (2, 1, "Welcome album key"));
    }

    /// <summary>
    /// The base URL, ending in '/': the setting GAME_SERVER_URL, else DEFAULT_URL.
    /// </summary>
    public static string Url
    {
        get
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(url))
            {
                url = DEFAULT_URL;
            }
            return url.EndsWith("/") ? url : url + "/";
        }
    }

    public static void Start()
    {
        lock (s_Lock)
        {
            if (s_Listener != null)
            {
                return;
            }
            var listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            s_Listener = listener;
            s_Thread = new Thread(() => Serve(listener)) { IsBackground = true, Name = "GameServer" };
            s_Thread.Start();
        }
    }

    public static void Stop()
    {
        HttpListener listener;
        Thread thread;
        lock (s_Lock)
        {
            listener = s_Listener;
            thread = s_Thread;
            s_Listener = null;
            s_Thread = null;
        }
        if (listener == null)
        {
            return;
        }
        listener.Close();
        thread.Join(TimeSpan.FromSeconds(5));
    }

    /// <summary>
    /// Adds a time event; GET events lists it while the clock is between start and end.
    /// </summary>
    public static void AddEvent(string evtId, string evtName, DateTime start, DateTime end, params (int compIdx, int compCnt, string compDesc)[] rewards)
    {
        lock (s_Lock)
        {
            s_Events.Add(new ServerEvent { Id = evtId, Name = evtName, Start = start, End = end, Rewards = rewards });
        }
    }

    /// <summary>
    /// Adds a valid coupon code; each user may use it once until it expires (the uses are kept in a file).
    /// </summary>
    public static void AddCoupon(string code, DateTime expires, params (int compIdx, int compCnt)[] rewards)
    {
        lock (s_Lock)
        {
            s_Coupons[NormalizeCode(code)] = new Coupon { Expires = expires, Rewards = rewards };
        }
    }

    private static void Serve(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                // Closed by Stop.
                return;
            }
            try
            {
                Answer(context);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }

    private static void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string basePath = new Uri(Url).AbsolutePath;
        string path = request.Url.AbsolutePath;
        path = path.StartsWith(basePath) ? path.Substring(basePath.Length) : path.TrimStart('/');

        int status = 200;
        string body;
        if (request.HttpMethod != "GET")
        {
            status = 405;
            body = Json(new { error = "method not allowed" });
        }
        else if (path == "time")
        {
            body = TimeAnswer(DateTimeOffset.Now);
        }
        else if (path == "events")
        {
            body = EventsAnswer(DateTime.Now);
        }
        else if (path == "coupon")
        {
            body = CouponAnswer(request.QueryString["code"], request.QueryString["user"], DateTime.Now);
        }
        else
        {
            status = 404;
            body = Json(new { error = "not found: " + path });
        }

        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    private static string TimeAnswer(DateTimeOffset now)
    {
        TimeSpan offset = now.Offset;
        string sign = offset < TimeSpan.Zero ? "-" : "+";
        string utcOffset = sign + offset.Duration().ToString("hh\\:mm", CultureInfo.InvariantCulture);
        return Json(new Dictionary<string, string>
        {
            { "datetime", now.ToString("o", CultureInfo.InvariantCulture) },
            { "utc_offset", utcOffset },
        });
    }

    private static string EventsAnswer(DateTime now)
    {
        var list = new List<object>();
        lock (s_Lock)
        {
            foreach (ServerEvent e in s_Events.Where(e => e.Start <= now && now <= e.End))
            {
                list.Add(new Dictionary<string, object>
                {
                    { "evtId", e.Id },
                    { "evtName", e.Name },
                    { "evtStartTime", e.Start.ToString(EVENT_TIME_FORMAT, CultureInfo.InvariantCulture) },
                    { "evtEndTime", e.End.ToString(EVENT_TIME_FORMAT, CultureInfo.InvariantCulture) },
                    { "appId", APP_ID },
                    { "compList", e.Rewards.Select(r => new Dictionary<string, object>
                        {
                            { "compIdx", r.compIdx },
                            { "compCnt", r.compCnt },
                            { "compDesc", r.compDesc ?? string.Empty },
                        }).ToList() },
                });
            }
        }
        return Json(list);
    }

    private static string CouponAnswer(string code, string user, DateTime now)
    {
        if (string.IsNullOrWhiteSpace(user))
        {
            return CouponFail(COUPON_NO_USER, "No user");
        }
        lock (s_Lock)
        {
            Coupon coupon;
            if (string.IsNullOrWhiteSpace(code) || !s_Coupons.TryGetValue(NormalizeCode(code), out coupon))
            {
                return CouponFail(COUPON_INVALID, "Invalid coupon code");
            }
            if (now > coupon.Expires)
            {
                return CouponFail(COUPON_EXPIRED, "Coupon expired");
            }
            if (!UseCoupon(NormalizeCode(code), user))
            {
                return CouponFail(COUPON_USED, "Coupon already used");
            }
            return Json(new Dictionary<string, object>
            {
                { "result", COUPON_OK },
                { "rewards", coupon.Rewards.Select(r => new Dictionary<string, int>
                    {
                        { "compIdx", r.compIdx },
                        { "compCnt", r.compCnt },
                    }).ToList() },
            });
        }
    }

    /// <summary>Records that user used code, unless the uses file has it already.</summary>
    private static bool UseCoupon(string code, string user)
    {
        string path = Path.Combine(UnityEngine.Application.persistentDataPath, COUPON_USES_FILE_NAME);
        string use = code + " " + user;
        if (File.Exists(path) && File.ReadAllLines(path).Contains(use))
        {
            return false;
        }
        File.AppendAllLines(path, new[] { use });
        return true;
    }

    private static string CouponFail(string code, string message)
    {
        return Json(new Dictionary<string, string> { { "result", code }, { "message", message } });
    }

    private static string NormalizeCode(string code)
    {
        return code.Trim().ToUpperInvariant();
    }

    private static string Json(object value)
    {
        // Relaxed escaping keeps '+' in offsets and non-ASCII names as they are.
        return JsonSerializer.Serialize(value, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }
}
