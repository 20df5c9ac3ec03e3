/*
 * Stand-in for the conference portal's REST API (the asseapi calls that PCLServiceLib's RESTEngine
 * makes): the framework's HTTP listener on 127.0.0.1, paths under /WebApp/.
 * SyncUsers answers the users of its data file changed after lastSyncedDateTime (all when it is
 * empty) and the time now; RegisterOrUpdateDeviceToken keeps the device and answers true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
	public static class ApiServer
	{
		public const string DateFormat = "MM/dd/yyyy HH:mm:ss";

		/// <summary>Users, each with the time it last changed in "Changed"; read at each request.</summary>
		public static string DataFile = Path.Combine(AppContext.BaseDirectory, "users.json");

		/// <summary>What each request asked for, path and query, in order.</summary>
		public static readonly List<string> Requests = new List<string>();

		/// <summary>Registered devices: deviceId to its token, type and personId.</summary>
		public static readonly Dictionary<string, string[]> Devices = new Dictionary<string, string[]>();

		public static string BaseUrl { get; private set; }

		/// <summary>Starts listening on a free loopback port, once; answers the base url ("http://127.0.0.1:port/WebApp/").</summary>
		public static string Start()
		{
			if (BaseUrl != null)
				return BaseUrl;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/WebApp/");
			listener.Start();
			new Thread(() => {
				while (true)
					Answer(listener.GetContext());
			}) { IsBackground = true }.Start();
			return BaseUrl = "http://127.0.0.1:" + port + "/WebApp/";
		}

		static void Answer(HttpListenerContext context)
		{
			var query = context.Request.QueryString;
			string path = context.Request.Url.AbsolutePath, body = null;
			int status = 200;
			lock (Requests)
				Requests.Add(context.Request.Url.PathAndQuery);
			try {
				if (path == "/WebApp/api/asseapi/SyncUsers")
					body = SyncUsers(query["lastSyncedDateTime"]);
				else if (path == "/WebApp/api/asseapi/RegisterOrUpdateDeviceToken") {
					if (string.IsNullOrEmpty(query["deviceId"]) || string.IsNullOrEmpty(query["deviceToken"]))
						status = 400;
					else {
						lock (Devices)
							Devices[query["deviceId"]] = new[] { query["deviceToken"], query["deviceType"], query["personId"] };
						body = "true";
					}
				}
				else
					status = 404;
			} catch (FormatException) {
				status = 400;
			}
			Console.Error.WriteLine("api: " + context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + status);
			context.Response.StatusCode = status;
			byte[] bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static string SyncUsers(string lastSyncedDateTime)
		{
			DateTime since = string.IsNullOrEmpty(lastSyncedDateTime) ? DateTime.MinValue
				: DateTime.ParseExact(lastSyncedDateTime, DateFormat, CultureInfo.InvariantCulture);
			var users = JArray.Parse(File.ReadAllText(DataFile))
				.Where(u => DateTime.ParseExact((string)u["Changed"], DateFormat, CultureInfo.InvariantCulture) > since);
			return JsonConvert.SerializeObject(new {
				AllUsers = users,
				LastSyncedDateTime = DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture)
			});
		}
	}
}
