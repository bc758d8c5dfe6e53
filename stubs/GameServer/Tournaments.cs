// Stand-in of the game's servers: the tournaments (rooms 26 Daily_Free, 27 Weekly, 28 Monthly).
// A period is the UTC day, the week from Monday, or the month. A player's entry of a period holds
// the scores of the rounds of the current attempt; when a period is over, its players get their
// rank and prize as a reward to collect.
using System.Text.Json.Nodes;

namespace GameServer;

public sealed partial class StandInServer
{
    sealed class TEntry
    {
        public string Token, Period;
        public int Room, Attempt = 1, Best;
        public bool Rewarded;
        public readonly List<(int round, int score)> Rounds = new();
        public int Total => Math.Max(Best, Rounds.Sum(x => x.score));
    }

    sealed class Reward
    {
        public int Id, Room, Coins, Tickets, Rank;
        public string Token;
        public bool Collected;
    }

    static (string key, DateTime end) Period(int room, DateTime now)
    {
        var day = now.Date;
        var start = room == 26 ? day : room == 27 ? day.AddDays(-(((int)day.DayOfWeek + 6) % 7)) : new DateTime(day.Year, day.Month, 1);
        var end = room == 26 ? start.AddDays(1) : room == 27 ? start.AddDays(7) : start.AddMonths(1);
        return (start.ToString("yyyy-MM-dd"), end);
    }

    static int RemainingTime(int room)
    {
        var now = DateTime.UtcNow;
        return (int)(Period(room, now).end - now).TotalSeconds;
    }

    int Limit(int room) => Int(_data["tournament_rounds"]?[room.ToString()]);

    TEntry Entry(string token, int room, bool create)
    {
        Settle();
        string key = Period(room, DateTime.UtcNow).key;
        var e = _entries.Find(x => x.Token == token && x.Room == room && x.Period == key);
        if (e == null && create) _entries.Add(e = new TEntry { Token = token, Room = room, Period = key });
        return e;
    }

    /// <summary>Gives the players of the periods that are over their rank and prize.</summary>
    void Settle()
    {
        var now = DateTime.UtcNow;
        var prizes = _data["tournament_prizes"].AsArray();
        foreach (var g in _entries.Where(e => !e.Rewarded && e.Period != Period(e.Room, now).key).GroupBy(e => (e.Room, e.Period)).ToList())
        {
            int rank = 0;
            foreach (var e in g.OrderByDescending(e => e.Total))
            {
                var p = prizes[Math.Min(rank, prizes.Count - 1)];
                _rewards.Add(new Reward
                {
                    Id = _rewards.Count + 1, Room = e.Room, Token = e.Token, Rank = ++rank,
                    Coins = Int(p["coins"]), Tickets = Int(p["tickets"]),
                });
                e.Rewarded = true;
            }
        }
    }

    /// <summary>Board of the current period, best first; for Friends only the user and their friends.</summary>
    List<TEntry> Board(int room, User only)
    {
        Settle();
        string key = Period(room, DateTime.UtcNow).key;
        var friends = only == null ? null : FriendsOf(only).Select(f => f.Token).Append(only.Token).ToHashSet();
        return _entries.Where(e => e.Room == room && e.Period == key && (friends == null || friends.Contains(e.Token)))
            .OrderByDescending(e => e.Total).ToList();
    }

    int Rank(string token, int room) => Board(room, null).FindIndex(e => e.Token == token) + 1;

    Reward OpenReward(string token, int room) => _rewards.Find(x => x.Token == token && x.Room == room && !x.Collected);

    JsonObject TDetails(User u, int room)
    {
        var e = Entry(u.Token, room, false);
        var rw = OpenReward(u.Token, room);
        return new JsonObject
        {
            ["valid"] = e == null || e.Rounds.Count < Limit(room),
            ["roundDetails"] = e == null || e.Rounds.Count == 0 ? null
                : new JsonObject { ["attempt_number"] = e.Attempt, ["round_number"] = e.Rounds.Max(x => x.round) },
            ["scores"] = Arr((e?.Rounds ?? new()).Select(x => (JsonNode)new JsonObject { ["round"] = x.round, ["score"] = x.score })),
            ["totalScore"] = e?.Total ?? 0,
            ["playerRank"] = Rank(u.Token, room),
            ["remainingTime"] = RemainingTime(room),
            ["rewardId"] = rw?.Id ?? 0,
            ["nextRoundBeginsIn"] = 0,
            ["rewardCollected"] = rw == null,
        };
    }

    /// <summary>Keeps the score of a tournament round the player sat in, once per round number.</summary>
    void RecordRound(Conn c)
    {
        if (c.Room == null || !c.Room.Tournament || c.User == null) return;
        var e = Entry(c.User.Token, c.Room.Id, true);
        int round = c.TRound > 0 ? c.TRound : e.Rounds.Count + 1;
        if (e.Rounds.Count < Limit(c.Room.Id) && !e.Rounds.Any(x => x.round == round)) e.Rounds.Add((round, c.Score));
        c.Score = 0;
    }

    /// <summary>in_game_inapp: a new attempt of the tournament once all its rounds are played.</summary>
    void Retry(string token, int room)
    {
        var e = Entry(token, room, false);
        if (e == null || e.Rounds.Count < Limit(room)) return;
        e.Best = e.Total;
        e.Attempt++;
        e.Rounds.Clear();
    }
}
