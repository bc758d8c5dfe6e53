// Stand-in of the game's servers: the bingo rooms of the game server. Each room runs rounds while
// someone is in it: a waiting time, a shuffled deck, gameStarted, playTime each second, gameProgress
// on each bingo, gameOver when the deck is spent or no bingo is left, then the next round.
using System.Text.Json.Nodes;

namespace GameServer;

public sealed partial class StandInServer
{
    const string Waiting = "WAITING", Progress = "PROGRESS", Idle = "IDLE";

    sealed class Room
    {
        public int Id;
        public string Name;
        public string Status = Idle;
        public int[] Deck = Array.Empty<int>();
        public int WaitLeft, PlayTime, TotalBingos, BingosLeft, Positions;
        public readonly List<Conn> Members = new();
        public Dictionary<Conn, int> Seats = new();     // cards of the players of the current (or next, while waiting) round
        public Dictionary<Conn, int> Pending = new();   // sat too late: cards for the next round
        public readonly List<JsonObject> Board = new(); // bingos of the round, in order
        public int DeckSize => Id == 16 ? 30 : 75;      // Speed_Bingo
        public int LateLimit => Id == 16 ? 3 : 5;
        public int Balls => Status == Progress ? PlayTime / 5 : 0;
        public int Cards => Seats.Values.Sum();
        public bool Tournament => Id >= 26;
    }

    // Bingos a round can give: one for every two cards, at least one.
    static int BingosFor(int cards) => cards <= 0 ? 0 : Math.Max(1, (cards + 1) / 2);

    int Players(Room r) => r.Status == Progress ? r.Seats.Count : 0;
    int ToAdd(Room r) => r.Status == Progress ? r.Pending.Count : r.Seats.Count;
    int BingosLeft(Room r) => r.Status == Progress ? r.BingosLeft : BingosFor(r.Cards);
    int StartsIn(Room r) => r.Status == Waiting ? r.WaitLeft : 0;
    int EndsIn(Room r) => r.Status == Progress ? Math.Max(0, 5 * (r.Deck.Length + 1) - r.PlayTime)
        : r.Status == Waiting ? r.WaitLeft + 5 * (r.Deck.Length + 1) : 0;
    static string StatusOf(Room r) => r.Status == Progress ? Progress : Waiting;
    static JsonArray DeckJson(Room r) => Arr(r.Deck.Select(x => (JsonNode)x));

    JsonObject RoundBody(Room r) => new()
    {
        ["gameStatus"] = StatusOf(r), ["deck"] = DeckJson(r), ["players"] = Players(r), ["playersToAdd"] = ToAdd(r),
        ["totalBingosLeft"] = BingosLeft(r), ["totalCards"] = r.Cards, ["gameEndsIn"] = EndsIn(r),
    };

    JsonObject PlayerUpdate(Room r) => new()
    {
        ["players"] = Players(r), ["playersToAdd"] = ToAdd(r), ["totalCards"] = r.Cards, ["totalBingo"] = BingosLeft(r),
        ["gameStartsIn"] = StartsIn(r), ["gameStatus"] = StatusOf(r), ["ballsPassed"] = r.Balls, ["gameEndsIn"] = EndsIn(r),
    };

    void NewWait(Room r)
    {
        var deck = Enumerable.Range(1, r.DeckSize).ToArray();
        _rnd.Shuffle(deck);
        r.Deck = deck;
        r.Status = Waiting;
        r.WaitLeft = WaitSeconds;
        r.PlayTime = 0;
        r.Positions = r.TotalBingos = r.BingosLeft = 0;
        r.Board.Clear();
    }

    void Join(Conn c, Room r, int tournamentRound)
    {
        Leave(c);
        c.Room = r;
        c.TRound = r.Tournament ? tournamentRound : 0;
        c.Bingos = c.Score = 0;
        r.Members.Add(c);
        if (r.Tournament) Entry(c.User.Token, r.Id, true); // the entry of this period: the fee is taken
        if (r.Status == Idle) NewWait(r);
        PushRoom(r, "playerUpdate", () => PlayerUpdate(r), c);
    }

    void Leave(Conn c)
    {
        var r = c.Room;
        if (r == null) return;
        if (r.Status == Progress && r.Seats.ContainsKey(c)) RecordRound(c);
        r.Members.Remove(c);
        r.Seats.Remove(c);
        r.Pending.Remove(c);
        c.Room = null;
        if (r.Members.Count == 0)
        {
            r.Status = Idle;
            r.Seats.Clear();
            r.Pending.Clear();
        }
        else PushRoom(r, "playerUpdate", () => PlayerUpdate(r));
    }

    JsonObject RoomJson(Conn c)
    {
        var r = c.Room;
        var t = r.Tournament ? TDetails(c.User, r.Id) : null;
        var e = r.Tournament ? Entry(c.User.Token, r.Id, false) : null;
        return new JsonObject
        {
            ["roomId"] = r.Id, ["round"] = c.TRound, ["attempt"] = e?.Attempt ?? 0, ["valid"] = t == null || (bool)t["valid"],
            ["gameStatus"] = StatusOf(r), ["scores"] = t?["scores"]?.DeepClone() ?? new JsonArray(),
            ["punchBoard"] = Arr(r.Board.Select(x => x.DeepClone())),
            ["gameStartsIn"] = StartsIn(r), ["gameEndsIn"] = EndsIn(r), ["currentBallIndex"] = r.Balls,
            ["totalScore"] = t == null ? 0 : Int(t["totalScore"]), ["playerRank"] = t == null ? 0 : Int(t["playerRank"]),
            ["remainingTime"] = t == null ? 0 : Int(t["remainingTime"]),
            ["totalBingosLeft"] = BingosLeft(r), ["playerBingoCounts"] = c.Bingos, ["deck"] = DeckJson(r),
            ["totalCards"] = r.Cards, ["players"] = Players(r), ["playersToAdd"] = ToAdd(r),
            ["gamePlayTime"] = r.Status == Progress ? r.PlayTime : 0, ["success"] = true,
        };
    }

    JsonObject Sit(Conn c, Room r, int cards)
    {
        bool before = r.Status != Progress;
        if (before && r.Seats.Count == 0 && r.WaitLeft <= 0) r.WaitLeft = WaitSeconds; // first buyer after the wait ran out
        if (before) r.Seats[c] = cards;
        else if (!r.Seats.ContainsKey(c))
        {
            if (r.Balls <= r.LateLimit)
            {
                r.Seats[c] = cards;
                c.Bingos = c.Score = 0;
                int total = BingosFor(r.Cards);
                r.BingosLeft += total - r.TotalBingos;
                r.TotalBingos = total;
            }
            else r.Pending[c] = cards;
        }
        var answer = new JsonObject { ["beforeStart"] = before, ["ballsPassed"] = r.Balls, ["success"] = true, ["body"] = RoundBody(r) };
        PushRoom(r, "playerUpdate", () => PlayerUpdate(r));
        return answer;
    }

    JsonObject Punch(Conn c, Room r)
    {
        bool ok = r != null && r.Status == Progress && r.Seats.TryGetValue(c, out int cards) && r.BingosLeft > 0 && c.Bingos < cards;
        if (!ok) return new() { ["success"] = false };
        c.Bingos++;
        int pos = ++r.Positions;
        r.BingosLeft--;
        if (r.Tournament)
        {
            var pts = _data["tournament_bingo_points"].AsArray();
            c.Score += Int(pts[Math.Min(pos, pts.Count) - 1]);
        }
        string name = c.User.Name, image = Str(c.User.P["image_url"]) ?? "";
        r.Board.Add(new JsonObject { ["player_name"] = name, ["player_image"] = image });
        PushRoom(r, "gameProgress", () => new()
        {
            ["totalBingosLeft"] = r.BingosLeft, ["playerId"] = c.User.Token, ["bingoPosition"] = pos,
            ["PlayerImage"] = image, ["playerName"] = name,
        });
        if (r.BingosLeft == 0) GameOver(r);
        return new() { ["success"] = true };
    }

    void Tick()
    {
        lock (_lock)
        {
            foreach (var r in _rooms)
            {
                if (r == null) continue;
                if (r.Status == Waiting)
                {
                    if (r.WaitLeft > 0) r.WaitLeft--;
                    if (r.WaitLeft <= 0 && r.Seats.Count > 0) StartRound(r); // with nobody seated the room waits for a buyer
                }
                else if (r.Status == Progress)
                {
                    r.PlayTime++;
                    PushRoom(r, "playTime", () => new() { ["playTime"] = r.PlayTime, ["ballIndex"] = r.PlayTime / 5 });
                    if (r.PlayTime >= 5 * (r.Deck.Length + 1)) GameOver(r);
                }
            }
        }
    }

    void StartRound(Room r)
    {
        r.Status = Progress;
        r.PlayTime = 0;
        r.TotalBingos = r.BingosLeft = BingosFor(r.Cards);
        foreach (var c in r.Seats.Keys) c.Bingos = c.Score = 0;
        PushRoom(r, "gameStarted", () => RoundBody(r));
    }

    void GameOver(Room r)
    {
        PushRoom(r, "gameOver", () => new() { ["totalBingosLeft"] = r.BingosLeft, ["totalCards"] = r.Cards, ["totalPlayers"] = r.Seats.Count });
        foreach (var c in r.Seats.Keys) RecordRound(c);
        r.Seats = r.Pending;
        r.Pending = new();
        NewWait(r);
        PushRoom(r, "playerUpdate", () => PlayerUpdate(r));
    }
}
