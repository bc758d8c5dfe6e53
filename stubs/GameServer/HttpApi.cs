// Stand-in of the game's servers: the HTTP API under /api/v1/ (users, gifts, tournaments, IAP
// lists, bingo points, scratch rewards, bug reports), the maintenance answer (games/<game>.json)
// and fetch_country.json. A small HTTP/1.1 server on 127.0.0.1, one request per connection; the
// form comes as application/x-www-form-urlencoded body (also on GET and DELETE) or query string.
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer;

public sealed partial class StandInServer
{
    sealed class Gift
    {
        public int Id;
        public string From, To, Type;   // From asked To for a gift; once To sends it, it is From's to accept
        public int Value;
        public bool Confirmed, Active = true;
        public DateTime At = DateTime.UtcNow;
    }

    void ServeHttp(TcpClient tc)
    {
        using (tc)
        {
            try
            {
                var s = tc.GetStream();
                var buf = new List<byte>();
                var chunk = new byte[8192];
                int end;
                while ((end = Find(buf, "\r\n\r\n")) < 0)
                {
                    int n = s.Read(chunk);
                    if (n <= 0) return;
                    buf.AddRange(chunk.AsSpan(0, n).ToArray());
                }
                var lines = Encoding.ASCII.GetString(buf.GetRange(0, end).ToArray()).Split("\r\n");
                var head = lines[0].Split(' ');
                var headers = lines.Skip(1).Select(l => l.Split(':', 2)).Where(p => p.Length == 2)
                    .ToDictionary(p => p[0].Trim().ToLowerInvariant(), p => p[1].Trim());
                if (headers.GetValueOrDefault("expect", "").Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                    s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                var body = buf.Skip(end + 4).ToList();
                bool chunked = headers.GetValueOrDefault("transfer-encoding", "").Contains("chunked", StringComparison.OrdinalIgnoreCase);
                int length = int.TryParse(headers.GetValueOrDefault("content-length"), out var l) ? l : 0;
                while (chunked ? Find(body, "0\r\n\r\n") < 0 : body.Count < length)
                {
                    int n = s.Read(chunk);
                    if (n <= 0) break;
                    body.AddRange(chunk.AsSpan(0, n).ToArray());
                }
                string text = Encoding.UTF8.GetString((chunked ? Dechunk(body) : body.Take(length)).ToArray());

                string target = head.Length > 1 ? head[1] : "/";
                if (target.StartsWith("http", StringComparison.OrdinalIgnoreCase)) target = new Uri(target).PathAndQuery;
                int q = target.IndexOf('?');
                var form = ParseForm(q < 0 ? "" : target[(q + 1)..]);
                foreach (var kv in ParseForm(text)) form[kv.Key] = kv.Value;
                string path = Uri.UnescapeDataString(q < 0 ? target : target[..q]);

                int code;
                JsonNode answer;
                lock (_lock) (code, answer) = Api(head[0].ToUpperInvariant(), path, form);
                var payload = Encoding.UTF8.GetBytes(answer.ToJsonString(JsonOpt));
                s.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {code} {(code == 200 ? "OK" : "Not Found")}\r\n" +
                    $"Content-Type: application/json; charset=utf-8\r\nContent-Length: {payload.Length}\r\nConnection: close\r\n\r\n"));
                s.Write(payload);
            }
            catch (Exception) { }
        }
    }

    static int Find(List<byte> b, string what)
    {
        var w = Encoding.ASCII.GetBytes(what);
        for (int i = 0; i + w.Length <= b.Count; i++)
        {
            int k = 0;
            while (k < w.Length && b[i + k] == w[k]) k++;
            if (k == w.Length) return i;
        }
        return -1;
    }

    static List<byte> Dechunk(List<byte> b)
    {
        var o = new List<byte>();
        int i = 0;
        while (true)
        {
            int nl = Find(b.GetRange(i, b.Count - i), "\r\n");
            if (nl < 0) break;
            int size = Convert.ToInt32(Encoding.ASCII.GetString(b.GetRange(i, nl).ToArray()).Split(';')[0].Trim(), 16);
            if (size == 0) break;
            o.AddRange(b.GetRange(i + nl + 2, size));
            i += nl + 2 + size + 2;
        }
        return o;
    }

    static Dictionary<string, string> ParseForm(string s)
    {
        var d = new Dictionary<string, string>();
        foreach (var part in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var kv = part.Split('=', 2);
            string Dec(string x) => Uri.UnescapeDataString(x.Replace('+', ' '));
            d[Dec(kv[0])] = kv.Length > 1 ? Dec(kv[1]) : "";
        }
        return d;
    }

    static (int, JsonNode) Ok(JsonNode n) => (200, n);
    static (int, JsonNode) NotFound(string why) => (404, new JsonObject { ["error"] = why });

    (int, JsonNode) Api(string method, string path, Dictionary<string, string> f)
    {
        while (path.Contains("//")) path = path.Replace("//", "/");
        path = path.Trim().Trim('/');
        if (path.StartsWith("api/v1/")) path = path["api/v1/".Length..];
        if (path.EndsWith(".json")) path = path[..^5];
        var p = path.Split('/');
        string F(string k) => f.GetValueOrDefault(k);

        switch (p[0])
        {
            case "games":
                return Ok(new JsonObject { ["state"] = _maintenance ? "MAINTENANCE" : "RUNNING", ["update_required"] = UpdateRequired });
            case "fetch_country":
                return Ok(new JsonObject { ["country_name"] = Country });
            case "bingo_points":
                return Ok(_data["bingo_points"].DeepClone());
            case "scratch_card_rewards":
                return Ok(_data["scratch_card_rewards"].DeepClone());
            case "dynamic_iaps":
            {
                var rows = _data["iaps"]?[F("iap_type") == "special" ? "special" : "normal"]?.DeepClone().AsArray() ?? new JsonArray();
                foreach (var row in rows) { row["currency"] = F("currency") ?? "USD"; row["country"] = Country; }
                return Ok(rows);
            }
            case "client_bugs":
                Console.WriteLine($"[client_bug] type={F("bug_type")} test_mode={F("test_mode")} {F("exception")}");
                return Ok(new JsonObject { ["success"] = true });
            case "sessions":
            {
                string dev = F("device_id");
                var u = (string.IsNullOrEmpty(dev) ? null : _users.Find(x => x.DeviceId == dev && x.FbId == null)) ?? NewUser(dev, Country);
                return Ok(UserJson(u));
            }
            case "gift_requests":
                return Gifts(method, p.Length > 1 ? p[1] : null, f);
            case "rewards" when p.Length > 2:
            {
                var rw = _rewards.Find(x => x.Id.ToString() == p[1]);
                if (rw == null) return NotFound("unknown reward");
                rw.Collected = true;
                return Ok(new JsonObject { ["id"] = rw.Id, ["collected"] = true });
            }
            case "room_configs" when p.Length > 2:
            {
                int room = int.TryParse(p[1], out var r) ? r : 0;
                var me = UserBy(F("login_token"));
                var board = Board(room, F("for") == "Friends" && me != null ? me : null);
                return Ok(new JsonObject
                {
                    ["leader_board"] = Arr(board.Select((e, i) => (JsonNode)new JsonObject
                    {
                        ["rank"] = i + 1, ["full_name"] = UserBy(e.Token)?.Name ?? "Guest", ["score"] = e.Total,
                        ["image_url"] = Str(UserBy(e.Token)?.P["image_url"]) ?? "",
                    })),
                    ["my_rank"] = me == null ? 0 : board.FindIndex(e => e.Token == me.Token) + 1,
                });
            }
            case "users" when p.Length > 1:
                var user = UserBy(p[1]);
                if (user == null) return NotFound("unknown user");
                return p.Length == 2 ? Profile(method, user, f) : Ok(UserApi(p[2], user, f));
        }
        return NotFound("unknown path " + path);
    }

    (int, JsonNode) Profile(string method, User u, Dictionary<string, string> f)
    {
        if (method == "PUT")
            foreach (var (k, v) in f)
            {
                if (!k.StartsWith("user[") || !k.EndsWith("]")) continue;
                string key = k[5..^1];
                if (key == "is_daily_bonus_collected") { u.BonusAt = bool.TryParse(v, out var on) && on ? DateTime.UtcNow : null; continue; }
                var old = u.P[key] as JsonValue;
                bool num = long.TryParse(v, out var n), flag = bool.TryParse(v, out var b);
                u.P[key] = old != null && old.GetValueKind() == System.Text.Json.JsonValueKind.String ? v
                    : num ? n : flag ? b : v;
            }
        return Ok(UserJson(u));
    }

    JsonNode UserApi(string what, User u, Dictionary<string, string> f)
    {
        int room = int.TryParse(f.GetValueOrDefault("room_config_id"), out var r) ? r : 0;
        switch (what)
        {
            case "received_gift": // gifts sent to the user, to accept
                return GiftRows(_gifts.Where(g => g.Active && g.Confirmed && g.From == u.Token), g => g.To);
            case "ask_for_gift_by": // friends asking the user for a gift
                return GiftRows(_gifts.Where(g => g.Active && !g.Confirmed && g.To == u.Token), g => g.From);
            case "sent_gift":
                return GiftRows(_gifts.Where(g => g.Confirmed && g.To == u.Token), g => g.From);
            case "my_friends":
                return Arr(FriendsOf(u).Select(fr =>
                {
                    var last = _gifts.Where(g => g.From == u.Token && g.To == fr.Token).Select(g => (DateTime?)g.At).Max();
                    int left = last == null ? 0 : Math.Max(0, 86400 - (int)(DateTime.UtcNow - last.Value).TotalSeconds);
                    return (JsonNode)new JsonObject
                    {
                        ["login_token"] = fr.Token, ["online"] = fr.Conn != null, ["can_send_gift"] = left == 0,
                        ["time_remaining"] = left, ["full_name"] = fr.Name, ["image_url"] = Str(fr.P["image_url"]),
                    };
                }));
            case "tournament_fee_paid":
                return new JsonObject
                {
                    ["daily"] = Entry(u.Token, 26, false) != null, ["weekly"] = Entry(u.Token, 27, false) != null,
                    ["monthly"] = Entry(u.Token, 28, false) != null,
                };
            case "tournaments_remaining_time":
                return new JsonObject { ["26"] = RemainingTime(26), ["27"] = RemainingTime(27), ["28"] = RemainingTime(28) };
            case "player_rank":
                return new JsonObject { ["26"] = Rank(u.Token, 26), ["27"] = Rank(u.Token, 27), ["28"] = Rank(u.Token, 28) };
            case "my_rank_and_rewards":
            {
                Settle();
                var rw = OpenReward(u.Token, room);
                return rw == null ? new JsonObject()
                    : new JsonObject { ["id"] = rw.Id, ["coins"] = rw.Coins, ["tickets"] = rw.Tickets, ["rank"] = rw.Rank };
            }
            case "in_game_inapp":
                Retry(u.Token, room);
                return new JsonObject { ["success"] = true, ["room_config_id"] = room };
            case "get_online_players":
                return new JsonObject { ["onlinePlayer"] = OnlinePlayers(f.GetValueOrDefault("room_type")) };
        }
        return new JsonObject { ["error"] = "unknown " + what };
    }

    // A row names the other player, the one it shows, as user_login_token (the game keeps one row per such token)
    // and the player who reads it as send_to_token.
    JsonArray GiftRows(IEnumerable<Gift> gifts, Func<Gift, string> other) => Arr(gifts.Select(g =>
    {
        var o = UserBy(other(g));
        return (JsonNode)new JsonObject
        {
            ["id"] = g.Id, ["user_login_token"] = other(g), ["send_to_token"] = other(g) == g.From ? g.To : g.From, ["gift_type"] = g.Type,
            ["is_asked"] = true, ["confirmed"] = g.Confirmed, ["full_name"] = o?.Name ?? "Guest",
            ["image_url"] = Str(o?.P["image_url"]) ?? "", ["gift_value"] = g.Value,
        };
    }));

    (int, JsonNode) Gifts(string method, string id, Dictionary<string, string> f)
    {
        if (id == null && method == "POST")
        {
            string type = f.GetValueOrDefault("gift_type", "coins");
            var from = UserBy(f.GetValueOrDefault("login_token"));
            var to = UserBy(f.GetValueOrDefault("send_to_token"));
            if (from == null || to == null) return NotFound("unknown user");
            var g = new Gift { Id = _gifts.Count + 1, From = from.Token, To = to.Token, Type = type, Value = Int(_data["gift_values"]?[type]) };
            _gifts.Add(g);
            return Ok(GiftRows(new[] { g }, x => x.To)[0].DeepClone());
        }
        var gift = _gifts.Find(x => x.Id.ToString() == id && x.Active);
        if (gift == null) return NotFound("unknown gift request");
        if (method == "DELETE") gift.Active = false;                      // denied
        else if (f.GetValueOrDefault("gift_request[active]") == "false") gift.Active = false; // accepted by the one who asked
        else gift.Confirmed = true;                                        // sent by the one asked
        return Ok(GiftRows(new[] { gift }, x => x.To)[0].DeepClone());
    }
}
