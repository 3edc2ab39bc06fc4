// Stands in for the app's server: the REST API, the asset host (files under assets/) and the S3
// bucket (seeded from bucket/) on one HttpListener on 127.0.0.1, all held in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace fitness_server
{
	public class FitnessServer
	{
		private HttpListener mListener;
		private FitnessApi mApi;
		private S3Bucket mBucket;
		private Dictionary<string, byte[]> mAssets;

		public static void Main(string[] args)
		{
			int port = 8085;
			int requiredVersion = 0;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port")
				{
					port = int.Parse(args[i + 1]);
				}
				else if (args[i] == "--required-version")
				{
					requiredVersion = int.Parse(args[i + 1]);
				}
			}
			Start(port, requiredVersion);
			Console.WriteLine("[SERVER] Listening on http://127.0.0.1:" + port + "/");
			Thread.Sleep(Timeout.Infinite);
		}

		public static FitnessServer Start(int port, int requiredVersion)
		{
			string dir = Path.GetDirectoryName(typeof(FitnessServer).Assembly.Location);
			var server = new FitnessServer();
			server.mApi = new FitnessApi(new Catalogue(Path.Combine(dir, "catalogue.json")), requiredVersion);
			server.mBucket = new S3Bucket(LoadFiles(Path.Combine(dir, "bucket")));
			server.mAssets = LoadFiles(Path.Combine(dir, "assets"));
			server.mListener = new HttpListener();
			server.mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.mListener.Start();
			Task.Run(server.Listen);
			return server;
		}

		public void Stop()
		{
			mListener.Close();
		}

		private async Task Listen()
		{
			while (mListener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await mListener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				Task.Run(() => Serve(context));
			}
		}

		private void Serve(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
			int status;
			try
			{
				if (path == "/" + S3Bucket.cName || path.StartsWith("/" + S3Bucket.cName + "/"))
				{
					status = mBucket.Serve(request, context.Response, path.Substring(S3Bucket.cName.Length + 1).TrimStart('/'));
				}
				else
				{
					status = mApi.Serve(request, context.Response);
				}
				if (status < 0)
				{
					byte[] asset;
					status = mAssets.TryGetValue(path.TrimStart('/'), out asset) && request.HttpMethod == "GET"
						? Send(context.Response, 200, asset, "application/octet-stream")
						: Send(context.Response, 404, "Not Found", "text/plain");
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[SERVER] " + e);
				status = Send(context.Response, 500, e.Message, "text/plain");
			}
			Console.WriteLine("[SERVER] " + request.HttpMethod + " " + request.RawUrl + " " + status);
		}

		internal static int Send(HttpListenerResponse response, int status, string body, string contentType = "application/json")
		{
			return Send(response, status, Encoding.UTF8.GetBytes(body), contentType);
		}

		internal static int Send(HttpListenerResponse response, int status, byte[] body, string contentType)
		{
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
			return status;
		}

		private static Dictionary<string, byte[]> LoadFiles(string dir)
		{
			var files = new Dictionary<string, byte[]>();
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
			{
				files[file.Substring(dir.Length + 1).Replace('\\', '/')] = File.ReadAllBytes(file);
			}
			return files;
		}
	}
}
