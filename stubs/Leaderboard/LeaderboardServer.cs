// Stand-in for the game's score server, not the server: an HTTP listener on 127.0.0.1 that keeps
// the posted scores of each mode in memory. GET add?name=&score=&mode= stores one; GET list?mode=
// answers a line "name<TAB>score" for each, best first.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Leaderboard
{
	public sealed class LeaderboardServer
	{
		private readonly HttpListener m_Listener = new HttpListener();
		private readonly Dictionary<string, List<KeyValuePair<string, int>>> m_Scores = new Dictionary<string, List<KeyValuePair<string, int>>>();

		public string Url { get; private set; }

		public void Start()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			Task.Run(Serve);
		}

		public void Stop()
		{
			m_Listener.Close();
		}

		private async Task Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await m_Listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				Answer(context);
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string mode = context.Request.QueryString["mode"] ?? string.Empty;
			StringBuilder body = new StringBuilder();
			lock (m_Scores)
			{
				if (!m_Scores.ContainsKey(mode))
					m_Scores[mode] = new List<KeyValuePair<string, int>>();
				List<KeyValuePair<string, int>> scores = m_Scores[mode];
				int score;
				if (context.Request.Url.AbsolutePath == "/add" && int.TryParse(context.Request.QueryString["score"], out score))
				{
					scores.Add(new KeyValuePair<string, int>(context.Request.QueryString["name"] ?? string.Empty, score));
					scores.Sort((a, b) => b.Value.CompareTo(a.Value));
				}
				else if (context.Request.Url.AbsolutePath == "/list")
				{
					foreach (KeyValuePair<string, int> entry in scores)
						body.Append(entry.Key).Append('\t').Append(entry.Value).Append('\n');
				}
				else
					context.Response.StatusCode = 400;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
