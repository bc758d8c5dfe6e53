// Stand-in of the game's servers: the Pomelo-style game server (gate, connector and bingo handlers
// and their pushes). TCP, one JSON text per line: request {"id","route","body"}, reply {"id","body"},
// push {"route","body"}. The gate and the connector share one listener.
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer;

public sealed partial class StandInServer
{
    sealed class Conn
    {
        readonly TcpClient _tcp;
        readonly Stream _s;
        readonly object _w = new();
        public User User;
        public Room Room;
        public int TRound, Bingos, Score;   // tournament round joined; bingos and tournament score of the round

        public Conn(TcpClient tcp) { _tcp = tcp; _tcp.SendTimeout = 5000; _s = tcp.GetStream(); }
        public Stream Stream => _s;

        public void Send(JsonObject o)
        {
            var b = Encoding.UTF8.GetBytes(o.ToJsonString(JsonOpt) + "\n");
            lock (_w) try { _s.Write(b); } catch (Exception) { Close(); } // a client that stops reading is dropped
        }

        public void Close() { try { _tcp.Close(); } catch (Exception) { } }
    }

    void ServeGame(Conn c)
    {
        lock (_lock) _conns.Add(c);
        try
        {
            // Pomelo's hybrid connector frames every package with a type and length header, opens
            // with a handshake and keeps heartbeats; this stub reads and writes bare UTF-8 JSON
            // lines and has no handshake or heartbeat, so a client that expects Pomelo framing
            // will not understand it.
            using var reader = new StreamReader(c.Stream, new UTF8Encoding(false));
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                JsonObject msg;
                try { msg = JsonNode.Parse(line) as JsonObject; } catch (Exception) { continue; }
                if (msg == null) continue;
                string route = Str(msg["route"]);
                var body = msg["body"] as JsonObject ?? new JsonObject();
                lock (_lock)
                {
                    _defer = new();
                    var reply = Handle(c, route, body);
                    if (msg["id"] != null) c.Send(new JsonObject { ["id"] = msg["id"].DeepClone(), ["body"] = reply });
                    var pushes = _defer;
                    _defer = null;
                    foreach (var (to, m) in pushes) to.Send(m);
                }
            }
        }
        catch (Exception) { }
        finally
        {
            lock (_lock)
            {
                Detach(c);
                _conns.Remove(c);
            }
            c.Close();
        }
    }

    void Push(Conn to, string route, JsonObject body)
    {
        var m = new JsonObject { ["route"] = route, ["body"] = body };
        if (_defer != null) _defer.Add((to, m)); else to.Send(m);
    }

    void PushRoom(Room r, string route, Func<JsonObject> body, Conn except = null)
    {
        foreach (var c in r.Members) if (c != except) Push(c, route, body());
    }

    static JsonObject Fail(string why) => new() { ["code"] = 500, ["success"] = false, ["error"] = why };

    JsonObject Handle(Conn c, string route, JsonObject b)
    {
        if (route == "gate.gateHandler.getConnector") return Login(b);
        if (route == "connector.entryHandler.enter") return Enter(c, Str(b["login_token"]));
        if (c.User == null) return Fail("not entered");
        Room r = c.Room;
        switch (route)
        {
            case "bingo.bingoHandler.getRooms":
                return new() { ["rooms"] = Arr(_rooms.Skip(1).Select(x => (JsonNode)new JsonObject { ["id"] = x.Id, ["name"] = x.Name })) };
            case "bingo.bingoHandler.myFriends":
                return new()
                {
                    ["friendList"] = Arr(FriendsOf(c.User).Select(f => (JsonNode)new JsonObject
                    {
                        ["id"] = f.Token, ["name"] = f.Name, ["imageUrl"] = Str(f.P["image_url"]),
                        ["online"] = f.Conn != null,
                        ["cards"] = f.Conn?.Room == null ? 0 : f.Conn.Room.Seats.GetValueOrDefault(f.Conn, f.Conn.Room.Pending.GetValueOrDefault(f.Conn)),
                        ["roomName"] = f.Conn?.Room?.Name ?? "",
                    })),
                };
            case "bingo.bingoHandler.getOnlinePlayers":
                return new() { ["onlinePlayer"] = OnlinePlayers(Str(b["room_type"])) };
            case "bingo.bingoHandler.getMyTournamentDetails":
                return TDetails(c.User, Int(b["roomConfigId"]));
            case "connector.entryHandler.joinRoom":
            {
                int id = Int(b["roomConfigId"]);
                if (id < 1 || id >= _rooms.Length) return Fail("unknown room");
                Join(c, _rooms[id], Int(b["roundNumber"]));
                return RoomJson(c);
            }
            case "connector.entryHandler.joinFriendsRoom":
            {
                var f = UserBy(Str(b["token"]));
                if (f?.Conn?.Room == null) return Fail("friend not in a room");
                Join(c, f.Conn.Room, 0);
                return RoomJson(c);
            }
            case "connector.entryHandler.standUp":
                Leave(c);
                return new() { ["success"] = true };
            case "bingo.bingoHandler.sit":
                return r == null ? Fail("not in a room") : Sit(c, r, Math.Max(1, Int(b["cardsCount"])));
            case "bingo.bingoHandler.punch":
                return Punch(c, r);
            case "bingo.bingoHandler.dob":
                return new() { ["success"] = r != null };
            case "bingo.bingoHandler.chat":
                if (r != null)
                    PushRoom(r, "chatProgress", () => new() { ["playerName"] = c.User.Name, ["chatMessage"] = Str(b["message"]) ?? "" });
                return new() { ["success"] = r != null };
            case "bingo.bingoHandler.getPlayTime":
                return new() { ["playTime"] = r?.PlayTime ?? 0, ["ballIndex"] = (r?.PlayTime ?? 0) / 5 };
        }
        return Fail("unknown route " + route);
    }

    // ---------- gate and connector ----------

    JsonObject Login(JsonObject b)
    {
        string dev = Str(b["device_id"]), fb = Str(b["fb_id"]), country = Str(b["country"]);
        bool login = Str(b["loginType"]) == "login" && !string.IsNullOrEmpty(dev);
        User u;
        if (string.IsNullOrEmpty(fb))
        {
            u = (login ? _users.Find(x => x.DeviceId == dev && x.FbId == null) : null) ?? NewUser(login ? dev : null, country);
            u.DeviceChanged = false;
        }
        else
        {
            u = _users.Find(x => x.FbId == fb)
                ?? (login ? _users.Find(x => x.DeviceId == dev && x.FbId == null) : null) // a guest connecting Facebook
                ?? NewUser(login ? dev : null, country);
            u.FirstFbSync = u.FbId == null;
            u.FbId = fb;
            u.DeviceChanged = login && dev != u.DeviceId;
            if (login) u.DeviceId = dev;
            u.P["first_name"] = Str(b["first_name"]) ?? "";
            u.P["last_name"] = Str(b["last_name"]) ?? "";
            u.P["email"] = Str(b["email"]) ?? "";
            u.FbFriends = FriendIds(b["fb_friend_list"]);
        }
        if (!string.IsNullOrEmpty(country)) u.P["country"] = country;
        var answer = new JsonObject { ["loginSuccess"] = true, ["host"] = "127.0.0.1", ["port"] = GamePort, ["user"] = UserJson(u) };
        u.FirstFbSync = false;
        return answer;
    }

    static HashSet<string> FriendIds(JsonNode n)
    {
        if (n is JsonValue && Str(n) is string s && s.TrimStart().StartsWith('['))
            try { n = JsonNode.Parse(s); } catch (Exception) { }
        if (n is JsonArray a) return a.Select(x => Str(x is JsonObject o ? o["id"] : x)).Where(x => !string.IsNullOrEmpty(x)).ToHashSet();
        return (Str(n) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToHashSet();
    }

    JsonObject Enter(Conn c, string token)
    {
        var u = UserBy(token);
        if (u == null) return new() { ["code"] = 500, ["error"] = "unknown login_token" };
        if (u.Conn != null && u.Conn != c)
        {
            var old = u.Conn;
            Push(old, "multipleLogin", new JsonObject());
            Detach(old);
        }
        if (c.User != null && c.User != u) Detach(c);
        c.User = u;
        u.Conn = c;
        return new() { ["code"] = 200 };
    }

    void Detach(Conn c)
    {
        Leave(c);
        if (c.User?.Conn == c) c.User.Conn = null;
        c.User = null;
    }

    JsonArray OnlinePlayers(string type)
    {
        var t = (type ?? "").ToLowerInvariant();
        var ids = t == "special" ? Enumerable.Range(16, 10) : t == "tournament" ? Enumerable.Range(26, 3) : Enumerable.Range(1, 15);
        return Arr(ids.Select(i => (JsonNode)new JsonObject { ["roomConfigid"] = i, ["players"] = _rooms[i].Members.Count }));
    }
}
