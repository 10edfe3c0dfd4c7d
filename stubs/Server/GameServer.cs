// Stand-in for the game's servers (the IP look-ups, the game portal's api.php, the ad settings service): one small HTTP server bound to 127.0.0.1.
// Runs and tests point the standard proxy setting (http_proxy) at it, so the addresses in the game stay as written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIns
{
	public class GameServer : IDisposable
	{
		/// <summary>A request as the server saw it: host, path, query and form fields, and the caller's address.</summary>
		public class Request
		{
			public string Method, Host, Path, ClientAddress;
			public Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			public string Field(string name) { string v; return Fields.TryGetValue(name, out v) ? v : string.Empty; }
		}

		readonly TcpListener listener;
		readonly Thread thread;
		readonly List<Func<Request, string>> handlers = new List<Func<Request, string>>();
		/// <summary>Where the server keeps what it must remember (accounts).</summary>
		public string DataFolder { get; private set; }
		public int Port { get; private set; }
		public string ProxyAddress { get { return "http://127.0.0.1:" + Port; } }

		/// <summary>Starts on the given loopback port (0 picks a free one).</summary>
		public GameServer(string dataFolder, int port)
		{
			DataFolder = dataFolder;
			Directory.CreateDirectory(dataFolder);
			handlers.Add(IpLookup);
			handlers.Add(r => AdService.Answer(r, DataFolder));
			handlers.Add(r => AccountService.Answer(r, DataFolder));
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		/// <summary>Adds a service: it answers a request with a body, or null when the request is not its own.</summary>
		public void AddHandler(Func<Request, string> handler) { lock (handlers) handlers.Add(handler); }

		/// <summary>icanhazip.com, ifconfig.me/ip and the portal's ip2details: the caller's own address, as seen here.</summary>
		static string IpLookup(Request r)
		{
			if (r.Host == "icanhazip.com") return r.ClientAddress + "\n";
			if (r.Host == "ifconfig.me" && r.Path == "/ip") return r.ClientAddress;
			if (r.Path.EndsWith("/api.php") && r.Field("Action") == "ip2details")
				return "{\"ip\":\"" + r.ClientAddress + "\",\"country\":\"\"}";
			return null;
		}

		void Serve()
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				ThreadPool.QueueUserWorkItem(_ => Handle(client));
			}
		}

		void Handle(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					stream.ReadTimeout = 10000;
					Request request = Read(stream, ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString());
					string body = null;
					Func<Request, string>[] all;
					lock (handlers) all = handlers.ToArray();
					foreach (var handler in all) if ((body = handler(request)) != null) break;
					Write(stream, body == null ? 404 : 200, body ?? "Not Found");
				}
				catch (Exception e) when (e is IOException || e is FormatException)
				{
				}
			}
		}

		static Request Read(Stream stream, string clientAddress)
		{
			var head = new StringBuilder();
			while (!head.ToString().EndsWith("\r\n\r\n"))
			{
				int b = stream.ReadByte();
				if (b < 0) throw new IOException("closed");
				head.Append((char)b);
			}
			string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			string[] start = lines[0].Split(' ');
			var headers = lines.Skip(1).Select(l => l.Split(new[] { ':' }, 2)).Where(p => p.Length == 2)
				.ToDictionary(p => p[0].Trim().ToLowerInvariant(), p => p[1].Trim(), StringComparer.OrdinalIgnoreCase);
			string host;
			headers.TryGetValue("host", out host);
			Uri uri = start[1].StartsWith("http") ? new Uri(start[1]) : new Uri("http://" + host + start[1]);
			var request = new Request { Method = start[0], Host = uri.Host, Path = uri.AbsolutePath, ClientAddress = clientAddress };
			Parse(uri.Query.TrimStart('?'), request.Fields);
			string length;
			if (headers.TryGetValue("content-length", out length) && int.Parse(length) > 0)
			{
				var body = new byte[int.Parse(length)];
				for (int read = 0; read < body.Length;)
				{
					int n = stream.Read(body, read, body.Length - read);
					if (n <= 0) throw new IOException("closed");
					read += n;
				}
				Parse(Encoding.UTF8.GetString(body), request.Fields);
			}
			return request;
		}

		static void Parse(string form, Dictionary<string, string> fields)
		{
			foreach (string pair in form.Split('&'))
			{
				if (pair.Length == 0) continue;
				string[] kv = pair.Split(new[] { '=' }, 2);
				fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
			}
		}

		static void Write(Stream stream, int status, string body)
		{
			byte[] data = Encoding.UTF8.GetBytes(body);
			string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
				+ data.Length + "\r\nConnection: close\r\n\r\n";
			byte[] h = Encoding.ASCII.GetBytes(head);
			stream.Write(h, 0, h.Length);
			stream.Write(data, 0, data.Length);
		}

		public void Dispose() { listener.Stop(); }
	}
}
