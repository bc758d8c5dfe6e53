// Stand-in for the Pomelo game-server client (pomeloUnityClient.PomeloClient). It talks to the
// stand-in server over TCP, one JSON text a line:
//   request  {"id":n,"route":r,"body":{...}}  ->  reply {"id":n,"body":{...}}: the callback gets body
//   push     {"route":r,"body":{...}}         ->  the On(route) handler gets the whole object
// A reader thread receives; every callback runs inside the player loop (PlayerLoop.Post).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;
using UnityEngine;

namespace pomeloUnityClient
{
    public class PomeloClient
    {
        const int ConnectTimeoutMs = 5000;

        readonly object sync = new object();
        readonly Dictionary<int, Action<JsonObject>> pending = new Dictionary<int, Action<JsonObject>>();
        readonly Dictionary<string, Action<JsonObject>> handlers = new Dictionary<string, Action<JsonObject>>();
        readonly string address;
        TcpClient tcp;
        StreamWriter writer;
        int lastId;
        volatile bool closed;

        /// <summary>Connects at once to "host:port" (an "http://" prefix is allowed).</summary>
        public PomeloClient(string url)
        {
            address = url ?? "";
            string hostPort = address.Trim();
            int scheme = hostPort.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) hostPort = hostPort.Substring(scheme + 3);
            hostPort = hostPort.TrimEnd('/');
            int colon = hostPort.LastIndexOf(':');
            int port;
            if (colon <= 0 || !int.TryParse(hostPort.Substring(colon + 1), out port))
            {
                Debug.LogError("PomeloClient: no host:port in \"" + address + "\"");
                closed = true;
                return;
            }
            string host = hostPort.Substring(0, colon);
            try
            {
                tcp = new TcpClient();
                tcp.NoDelay = true;
                if (!tcp.ConnectAsync(host, port).Wait(ConnectTimeoutMs))
                    throw new TimeoutException("connection timed out");
                NetworkStream stream = tcp.GetStream();
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                Thread thread = new Thread(() => Receive(reader)) { IsBackground = true, Name = "PomeloClient " + address };
                thread.Start();
            }
            catch (Exception e)
            {
                Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
                Debug.LogError("PomeloClient: cannot connect to " + address + ": " + inner.Message);
                Close();
            }
        }

        /// <summary>Sends a request; the callback gets the body of the reply.</summary>
        public void request(string route, JsonObject msg, Action<JsonObject> action)
        {
            int id;
            lock (sync)
            {
                id = ++lastId;
                if (action != null) pending[id] = action;
            }
            JsonObject frame = new JsonObject();
            frame.Add("id", id);
            frame.Add("route", route);
            frame.Add("body", msg ?? new JsonObject());
            if (!Send(frame.ToString()))
                lock (sync) pending.Remove(id);
        }

        /// <summary>Sets the handler of the pushes with this route; it gets the whole pushed object.</summary>
        public void On(string eventName, Action<JsonObject> action)
        {
            // Each route keeps a single handler here: a new one replaces the old, and null removes
            // it. The Pomelo Unity client's event manager keeps a list of callbacks per route and
            // adds to it.
            lock (sync)
            {
                if (action == null) handlers.Remove(eventName);
                else handlers[eventName] = action;
            }
        }

        public void disconnect()
        {
            Close();
        }

        bool Send(string line)
        {
            if (closed || writer == null)
            {
                Debug.LogError("PomeloClient: not connected to " + address);
                return false;
            }
            try
            {
                lock (writer) writer.WriteLine(line);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("PomeloClient: send to " + address + " failed: " + e.Message);
                Close();
                return false;
            }
        }

        void Close()
        {
            closed = true;
            TcpClient t = tcp;
            tcp = null;
            if (t != null) t.Close();
        }

        void Receive(StreamReader reader)
        {
            try
            {
                string line;
                while (!closed && (line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0) continue;
                    JsonObject message = null;
                    try
                    {
                        message = JsonText.Parse(line) as JsonObject;
                    }
                    catch (System.Text.Json.JsonException e)
                    {
                        string error = e.Message;
                        PlayerLoop.Post(() => Debug.LogError("PomeloClient: not JSON from " + address + ": " + error));
                    }
                    if (message != null) Dispatch(message);
                }
                if (!closed) PlayerLoop.Post(() => Debug.LogWarning("PomeloClient: " + address + " closed the connection"));
            }
            catch (Exception e)
            {
                if (!closed) PlayerLoop.Post(() => Debug.LogError("PomeloClient: connection to " + address + " lost: " + e.Message));
            }
            closed = true;
        }

        void Dispatch(JsonObject message)
        {
            object idValue;
            if (message.TryGetValue("id", out idValue) && idValue is long)
            {
                Action<JsonObject> callback;
                lock (sync)
                {
                    int id = (int)(long)idValue;
                    if (pending.TryGetValue(id, out callback)) pending.Remove(id);
                }
                if (callback == null) return;
                object body;
                message.TryGetValue("body", out body);
                JsonObject reply = body as JsonObject ?? new JsonObject();
                // This stub runs reply callbacks and push handlers inside the player loop. The
                // Pomelo Unity client calls them from its network thread.
                PlayerLoop.Post(() => callback(reply));
                return;
            }
            object routeValue;
            if (message.TryGetValue("route", out routeValue) && routeValue is string route)
            {
                PlayerLoop.Post(() =>
                {
                    Action<JsonObject> handler;
                    lock (sync) handlers.TryGetValue(route, out handler);
                    if (handler != null) handler(message);
                });
            }
        }
    }
}
