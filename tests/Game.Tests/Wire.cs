// Test-side wires for the start-up, login and connection tests: the stand-in server's stored profile (its HTTP
// answer), a scripted game server that gives the answers a test chooses, and a
// tap on standard output (where native alerts, opened URLs and the server's bug log are printed).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace Game.Tests
{
	static class Wire
	{
		static readonly HttpClient Http = new HttpClient();

		/// <summary>What the stand-in server answers on GET users/{token}.json.</summary>
		public static JsonObject Profile(Play play, string token)
		{
			string url = "http://127.0.0.1:" + play.Server.HttpPort + "/api/v1/users/" + token + ".json";
			return JsonNode.Parse(Http.GetStringAsync(url).Result).AsObject();
		}
	}

	/// <summary>A game server that answers each route with the JSON text a test put in Answers (no answer where none),
	/// and keeps the routes it was asked.</summary>
	sealed class ScriptedServer : IDisposable
	{
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		public readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
		readonly List<string> routes = new List<string>();

		public ScriptedServer()
		{
			listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public List<string> Routes { get { lock (routes) return routes.ToList(); } }

		void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient tcp = listener.AcceptTcpClient();
					new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
		}

		void Serve(TcpClient tcp)
		{
			try
			{
				using (tcp)
				{
					StreamReader reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
					StreamWriter writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						JsonObject request = JsonNode.Parse(line).AsObject();
						string route = request["route"].GetValue<string>(), answer;
						lock (routes) routes.Add(route);
						lock (Answers) if (!Answers.TryGetValue(route, out answer)) continue;
						writer.WriteLine("{\"id\":" + request["id"].ToJsonString() + ",\"body\":" + answer + "}");
					}
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}

		public void Dispose() { listener.Stop(); }
	}

	/// <summary>Copies standard output while it lives.</summary>
	sealed class Tap : TextWriter
	{
		readonly TextWriter was = Console.Out;
		readonly StringBuilder seen = new StringBuilder("\n");

		public Tap() { Console.SetOut(this); }

		public override Encoding Encoding { get { return Encoding.UTF8; } }

		public override void Write(char value) { lock (seen) seen.Append(value); was.Write(value); }

		public override void Write(string value) { lock (seen) seen.Append(value); was.Write(value); }

		public override void WriteLine(string value) { Write(value + "\n"); }

		/// <summary>The text printed from the first line starting with the marker on; null while there is none.</summary>
		public string From(string marker)
		{
			string text;
			lock (seen) text = seen.ToString();
			int i = text.IndexOf("\n" + marker, StringComparison.Ordinal);
			return i < 0 ? null : text.Substring(i + 1);
		}

		public void Clear() { lock (seen) seen.Clear().Append('\n'); }

		public int Count(string marker)
		{
			string text;
			lock (seen) text = seen.ToString();
			return text.Split("\n" + marker).Length - 1;
		}

		protected override void Dispose(bool disposing)
		{
			Console.SetOut(was);
			base.Dispose(disposing);
		}
	}
}
