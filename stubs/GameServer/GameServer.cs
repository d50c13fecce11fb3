// Stand-in for the game's server: a tiny HTTP server in place of the game's HTTP server, serving files/ by the request path's file name.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
	TcpListener listener;
	string filesDir;
	volatile bool running;

	public int Port { get; private set; }

	public static GameServer Start(int port, string filesDir)
	{
		GameServer server = new GameServer();
		server.filesDir = Path.GetFullPath(filesDir);
		server.listener = new TcpListener(IPAddress.Loopback, port);
		server.listener.Start();
		server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
		server.running = true;
		Task.Run(server.AcceptLoop);
		return server;
	}

	public void Stop()
	{
		running = false;
		listener.Stop();
	}

	void AcceptLoop()
	{
		while (running) {
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception) { if (running) continue; return; }
			try { using (client) Handle(client); }
			catch (Exception) { } // a broken connection must not stop the server
		}
	}

	void Handle(TcpClient client)
	{
		client.ReceiveTimeout = 5000;
		NetworkStream stream = client.GetStream();
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string requestLine = reader.ReadLine() ?? "";
		// read the headers up to the blank line
		string line;
		while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }

		string[] parts = requestLine.Split(' ');
		string path = FindFile(parts.Length >= 2 ? parts[1] : "");
		byte[] body = path != null ? File.ReadAllBytes(path) : new byte[0];
		string status = path != null ? "200 OK" : "404 Not Found";
		string head = "HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
		byte[] headBytes = Encoding.ASCII.GetBytes(head);
		stream.Write(headBytes, 0, headBytes.Length);
		stream.Write(body, 0, body.Length);
		stream.Flush();
	}

	// The file of files/ named by the request path's last segment, in proxy or origin form, or null
	string FindFile(string target)
	{
		int q = target.IndexOfAny(new char[] { '?', '#' });
		if (q >= 0) target = target.Substring(0, q);
		string name = Uri.UnescapeDataString(target.Substring(target.LastIndexOf('/') + 1));
		if (name == "" || name == "." || name == ".." || name.IndexOfAny(new char[] { '/', '\\', '\0' }) >= 0) return null;
		string full = Path.Combine(filesDir, name);
		return File.Exists(full) ? full : null;
	}

	static void Main(string[] args)
	{
		int port = 8080;
		string dir = Path.Combine(AppContext.BaseDirectory, "files");
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--files") dir = args[++i];
		}
		GameServer server = Start(port, dir);
		Console.WriteLine("GameServer listening on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
