// Stand-in for the ModernHttpClient library: its OkHttp-backed message handler. Here it is a plain
// HttpClientHandler that honours the device's hosts file, which points the addresses the app names
// at the stand-in server on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace ModernHttpClient
{
	public class OkHttpNetworkHandler : HttpClientHandler
	{
		/// host -> "127.0.0.1:port"; a request to https://host/path?query goes to http://127.0.0.1:port/path?query.
		public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// Reads lines of "host address:port" (blank lines and # comments skipped) into Hosts.
		public static void LoadHosts(string path)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length >= 2 && !parts[0].StartsWith("#"))
				{
					Hosts[parts[0]] = parts[1];
				}
			}
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			if (Hosts.TryGetValue(request.RequestUri.Host, out string target))
			{
				request.RequestUri = new Uri("http://" + target + request.RequestUri.PathAndQuery);
			}
			// A request sent on the main thread is answered on a later turn of its looper: a phone's
			// network never answers before the call that sent the request has returned, though this
			// machine's server on loopback can.
			Android.OS.Looper looper = Android.OS.Looper.MainLooper;
			bool onMain = looper != null && Thread.CurrentThread == looper.mThread;
			HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
			// The answer to a process that is gone (an earlier boot's) reaches nobody.
			if (Android.OS.Looper.Gone)
			{
				throw new TaskCanceledException();
			}
			if (onMain)
			{
				var answered = new TaskCompletionSource<HttpResponseMessage>();
				looper.Post(() => answered.SetResult(response), 0);
				response = await answered.Task.ConfigureAwait(false);
			}
			return response;
		}
	}
}
