// Stand-in for the Facebook SDK for Unity (static FB, FBResult, the delegates, Facebook.HttpMethod).
// A plain sign-in service: Login signs in the one local identity that the start puts in
// FB.Identity (Error "cancelled" where none is set) and is remembered across starts in PlayerPrefs,
// as the SDK remembers its session. API answers "/me", "/me/friends" and picture queries from that
// identity; AppRequest prints its message. Every callback runs inside the player loop.
using System;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }
}

public class FBResult
{
    public FBResult(string text, string error, Texture2D texture = null)
    {
        Text = text;
        Error = error;
        Texture = texture;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
    public Texture2D Texture { get; private set; }
}

/// <summary>The local user that the stand-in signs in.</summary>
public class FBIdentity
{
    public string Id, FirstName, LastName, Email;
    public List<string> FriendIds = new List<string>();
}

public static class FB
{
    const string LoggedInKey = "FB.LoggedIn";

    /// <summary>The one identity Login signs in; set by the start. Null: every login is cancelled.</summary>
    public static FBIdentity Identity { get; set; }

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }

    public static string UserId
    {
        get { return IsLoggedIn && Identity != null ? Identity.Id : ""; }
    }

    /// <summary>Initialises; a login remembered from an earlier start is taken up again.</summary>
    public static void Init(InitDelegate onInitComplete)
    {
        IsInitialized = true;
        IsLoggedIn = Identity != null && PlayerPrefs.HasKey(LoggedInKey) && PlayerPrefs.GetInt(LoggedInKey) == 1;
        if (onInitComplete != null) PlayerLoop.Post(() => onInitComplete());
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        FBResult result;
        if (Identity == null)
        {
            result = new FBResult("{\"is_logged_in\":false,\"cancelled\":true}", "cancelled");
        }
        else
        {
            IsLoggedIn = true;
            Remember(true);
            JsonObject text = new JsonObject();
            text.Add("is_logged_in", true);
            text.Add("user_id", Identity.Id);
            result = new FBResult(text.ToString(), null);
        }
        Answer(callback, result);
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        Remember(false);
    }

    /// <summary>Graph queries about the signed-in identity: "/me...", "/me/friends...", ".../picture...".</summary>
    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
    {
        string path = (query ?? "").Trim();
        int q = path.IndexOf('?');
        if (q >= 0) path = path.Substring(0, q);
        path = path.Trim('/');

        FBResult result;
        if (!IsLoggedIn || Identity == null)
            result = new FBResult(null, "not logged in");
        else if (path.EndsWith("/picture", StringComparison.Ordinal) || path == "picture")
            result = new FBResult(null, null, new Texture2D(128, 128));
        else if (path == "me/friends")
            result = new FBResult(FriendsJson(), null);
        else if (path == "me")
            result = new FBResult(MeJson(), null);
        else
            result = new FBResult(null, "unsupported query: " + query);
        Answer(callback, result);
    }

    /// <summary>Prints the request; the answer names the recipients (the given ones, else the
    /// identity's friends less the excluded ones, up to maxRecipients).</summary>
    public static void AppRequest(string message, string[] to = null, List<object> filters = null,
        string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
        FacebookDelegate callback = null)
    {
        Console.WriteLine("[Facebook request] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + message);
        FBResult result;
        if (!IsLoggedIn || Identity == null)
        {
            result = new FBResult("{\"cancelled\":true}", "cancelled");
        }
        else
        {
            List<string> recipients = new List<string>();
            if (to != null) recipients.AddRange(to);
            else
                foreach (string id in Identity.FriendIds)
                    if (excludeIds == null || Array.IndexOf(excludeIds, id) < 0) recipients.Add(id);
            if (maxRecipients.HasValue && recipients.Count > maxRecipients.Value)
                recipients.RemoveRange(maxRecipients.Value, recipients.Count - maxRecipients.Value);
            JsonObject text = new JsonObject();
            text.Add("request", DateTime.UtcNow.Ticks.ToString());
            text.Add("to", recipients);
            result = new FBResult(text.ToString(), null);
        }
        Answer(callback, result);
    }

    static string MeJson()
    {
        JsonObject me = new JsonObject();
        me.Add("id", Identity.Id);
        me.Add("first_name", Identity.FirstName);
        me.Add("last_name", Identity.LastName);
        me.Add("email", Identity.Email);
        me.Add("name", ((Identity.FirstName ?? "") + " " + (Identity.LastName ?? "")).Trim());
        return me.ToString();
    }

    static string FriendsJson()
    {
        JsonArray data = new JsonArray();
        foreach (string id in Identity.FriendIds)
        {
            JsonObject friend = new JsonObject();
            friend.Add("id", id);
            data.Add(friend);
        }
        JsonObject answer = new JsonObject();
        answer.Add("data", data);
        return answer.ToString();
    }

    static void Remember(bool loggedIn)
    {
        PlayerPrefs.SetInt(LoggedInKey, loggedIn ? 1 : 0);
        PlayerPrefs.Save();
    }

    static void Answer(FacebookDelegate callback, FBResult result)
    {
        if (callback != null) PlayerLoop.Post(() => callback(result));
    }
}
