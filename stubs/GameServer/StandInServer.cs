// Stand-in of the game's servers: the shared in-memory state (users, rooms, gifts, tournaments),
// the settings, and the start and stop of the game-server and HTTP listeners on 127.0.0.1.
using System.Net;
using System.Net.Sockets;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer;

public sealed partial class StandInServer : IDisposable
{
    // Room-config ids 1..28 in the game's order (1-15 normal, 16-25 special, 26-28 tournaments).
    static readonly string[] RoomNames =
    {
        null, "Statue_of_Liberty_USA", "Great_Wall_of_China", "Mt_Rushmore", "Las_Vegas", "Hawai_Islands",
        "Machu_Picchu", "Hollywood", "Christ_Statue_Rio", "Golden_Gate_Bridge_USA", "The_Colosseum_Rome",
        "Pyramids_of_Giza", "Stonehenge_England", "Eiffel_Tower_Paris", "Opera_House_Sydney",
        "Leaning_Tower_of_PisaItaly", "Speed_Bingo", "QuickShot_Bingo", "Reverse_Bingo", "Pure_Bingo",
        "BetBingo", "Multiple_Bingo", "TreasureHunt_Bingo", "Crazy_Bingo", "Solid_Bingo", "BlackOut_Bingo",
        "Daily_Free", "Weekly", "Monthly",
    };

    internal static readonly JsonSerializerOptions JsonOpt = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    readonly object _lock = new();
    readonly int _gamePortWanted, _httpPortWanted;
    readonly List<User> _users = new();
    readonly List<Conn> _conns = new();
    readonly Room[] _rooms = new Room[29];
    readonly List<Gift> _gifts = new();
    readonly List<TEntry> _entries = new();
    readonly List<Reward> _rewards = new();
    readonly Random _rnd = new();
    TcpListener _game, _http;
    Timer _timer;
    JsonObject _data;
    bool _maintenance;
    int _nextId = 100000;
    List<(Conn to, JsonObject msg)> _defer;

    /// <param name="gamePort">Port of the game server (gate and connector); 0 picks a free loopback port.</param>
    /// <param name="httpPort">Port of the HTTP API; 0 picks a free loopback port.</param>
    /// <param name="secondMs">Length in ms of one second of play time (rounds tick once per such second).</param>
    /// <param name="waitSeconds">Waiting time before a round, in those seconds.</param>
    public StandInServer(int gamePort = 0, int httpPort = 0, int secondMs = 1000, int waitSeconds = 25,
        bool maintenance = false, bool updateRequired = false, string country = "United States")
    {
        _gamePortWanted = gamePort;
        _httpPortWanted = httpPort;
        SecondMs = Math.Max(1, secondMs);
        WaitSeconds = Math.Max(0, waitSeconds);
        _maintenance = maintenance;
        UpdateRequired = updateRequired;
        Country = country;
    }

    public int GamePort { get; private set; }
    public int HttpPort { get; private set; }
    public int SecondMs { get; }
    public int WaitSeconds { get; }
    public bool UpdateRequired { get; set; }
    public string Country { get; set; }
    /// <summary>How long the special deal that each user gets when created runs, in seconds (data.json).</summary>
    public int SpecialDealSeconds { get; set; }

    /// <summary>Maintenance state of the HTTP answer; setting it true pushes serverMaintenace to every session.</summary>
    public bool Maintenance
    {
        get => _maintenance;
        set
        {
            lock (_lock)
            {
                bool was = _maintenance;
                _maintenance = value;
                if (value && !was)
                    foreach (var c in _conns.Where(c => c.User != null)) Push(c, "serverMaintenace", new JsonObject());
            }
        }
    }

    public void Start()
    {
        string dir = Path.GetDirectoryName(typeof(StandInServer).Assembly.Location);
        string file = File.Exists(Path.Combine(dir ?? "", "data.json")) ? Path.Combine(dir, "data.json") : Path.Combine(AppContext.BaseDirectory, "data.json");
        _data = JsonNode.Parse(File.ReadAllText(file), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();
        SpecialDealSeconds = Int(_data["special_deal_seconds"]);
        for (int i = 1; i < _rooms.Length; i++) _rooms[i] = new Room { Id = i, Name = RoomNames[i] };

        _game = new TcpListener(IPAddress.Loopback, _gamePortWanted);
        _game.Start();
        GamePort = ((IPEndPoint)_game.LocalEndpoint).Port;
        _http = new TcpListener(IPAddress.Loopback, _httpPortWanted);
        _http.Start();
        HttpPort = ((IPEndPoint)_http.LocalEndpoint).Port;

        _ = AcceptLoop(_game, tc => ServeGame(new Conn(tc)));
        _ = AcceptLoop(_http, ServeHttp);
        _timer = new Timer(_ => Tick(), null, SecondMs, SecondMs);
    }

    static async Task AcceptLoop(TcpListener l, Action<TcpClient> serve)
    {
        try
        {
            while (true)
            {
                var tc = await l.AcceptTcpClientAsync();
                new Thread(() => serve(tc)) { IsBackground = true }.Start(); // blocking reads: a thread each, not the pool's
            }
        }
        catch (Exception) { } // listener stopped
    }

    public void Dispose()
    {
        _timer?.Dispose();
        try { _game?.Stop(); } catch { }
        try { _http?.Stop(); } catch { }
        lock (_lock) foreach (var c in _conns.ToList()) c.Close();
    }

    // ---------- users ----------

    sealed class User
    {
        public int Id;
        public string Token, DeviceId, FbId;
        public JsonObject P;                 // stored profile fields, as the login and users/{t}.json give them
        public HashSet<string> FbFriends = new();
        public DateTime Since = DateTime.UtcNow;
        public DateTime? BonusAt;
        public bool FirstFbSync, DeviceChanged;
        public Conn Conn;                    // live session after enter
        public string Name => string.IsNullOrWhiteSpace(Str(P["first_name"]) + Str(P["last_name"]))
            ? "Guest" : (Str(P["first_name"]) + " " + Str(P["last_name"])).Trim();
    }

    User NewUser(string deviceId, string country)
    {
        var u = new User { Id = ++_nextId, Token = Guid.NewGuid().ToString("N"), DeviceId = deviceId ?? Guid.NewGuid().ToString("N") };
        var cur = _data["currency_by_country"]?[country ?? ""];
        u.P = new JsonObject
        {
            ["first_name"] = "", ["last_name"] = "", ["email"] = "", ["image_url"] = "",
            ["country"] = country ?? Country, ["currency"] = cur == null ? "USD" : Str(cur),
            ["coins"] = 0, ["keys"] = 0, ["ticket_bought"] = 0, ["powerups_remaining"] = 0,
            ["current_level"] = 1, ["xp_earned"] = 0, ["total_daubs"] = 0, ["powerups_used"] = 0,
            ["total_jigsaw_completed"] = 0, ["total_card_used"] = 0, ["total_bingo"] = 0,
            ["total_free_spin_count"] = 0, ["total_scratch_count"] = 0,
            ["jigsaw_data_string"] = "", ["achievement_data_string"] = "", ["show_tutorial"] = true,
        };
        foreach (var kv in _data["new_user"].AsObject()) u.P[kv.Key] = kv.Value.DeepClone();
        _users.Add(u);
        return u;
    }

    User UserBy(string token) => token == null ? null : _users.Find(u => u.Token == token);

    IEnumerable<User> FriendsOf(User u) => u.FbId == null ? Enumerable.Empty<User>() :
        _users.Where(f => f != u && f.FbId != null && (u.FbFriends.Contains(f.FbId) || f.FbFriends.Contains(u.FbId)));

    /// <summary>The user object of the gate's login answer and of GET users/{token}.json.</summary>
    JsonObject UserJson(User u)
    {
        var o = u.P.DeepClone().AsObject();
        int bonusLeft = u.BonusAt == null ? 0 : Math.Max(0, 86400 - (int)(DateTime.UtcNow - u.BonusAt.Value).TotalSeconds);
        int dealLeft = Math.Max(0, SpecialDealSeconds - (int)(DateTime.UtcNow - u.Since).TotalSeconds);
        o["id"] = u.Id;
        o["login_token"] = u.Token;
        o["device_id"] = u.DeviceId;
        o["unique_id"] = u.Id.ToString();
        o["is_daily_bonus_collected"] = bonusLeft > 0;
        o["daily_bonus_time_remaining"] = bonusLeft;
        o["next_daily_bonus_time"] = bonusLeft;
        o["is_special_deal"] = dealLeft > 0;
        o["deal_end_time"] = dealLeft;
        o["total_iap_made"] = 0;
        o["special_reward_timer"] = 0;
        o["first_fb_sync"] = u.FirstFbSync;
        o["num_friend_request"] = _gifts.Count(g => g.Active && !g.Confirmed && g.To == u.Token);
        o["num_gift_request"] = _gifts.Count(g => g.Active && g.Confirmed && g.From == u.Token);
        o["player_since"] = u.Since.ToString("yyyy-MM-dd");
        o["device_changed"] = u.DeviceChanged;
        o["previous_login_token"] = u.DeviceChanged ? u.Token : "";
        return o;
    }

    // ---------- JSON helpers ----------

    internal static string Str(JsonNode n) => n switch
    {
        null => null,
        JsonValue v when v.TryGetValue<string>(out var s) => s,
        _ => n.ToJsonString(),
    };

    internal static int Int(JsonNode n) =>
        int.TryParse(Str(n), out var i) ? i : double.TryParse(Str(n), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? (int)d : 0;

    static JsonArray Arr(IEnumerable<JsonNode> items) => new(items.ToArray());
}
