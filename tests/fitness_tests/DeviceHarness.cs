// The phone for the job tests: the app booted fresh on the stand-in device, its static state as in a
// new process and its storage (HOME, fitness_tests.runsettings) wiped, against the server stand-in
// running in this process. Commands go through the device's own command path (stubs/device). Once
// disposed, the phone's process is gone: what its threads still post reaches nothing (Device.Gone).
//   using (Phone phone = Phone.Boot())      Boot(requiredVersion) restarts the server with that version;
//                                           (-1: no server); Boot(v, false) keeps the phone's storage
//   phone.Screen(), Do("any device command"), Tap("id" | "\"text\""), Type(id, text), Wait(seconds),
//   Until("text on screen"), Until(condition)      each returns the screen; Until fails the test on timeout
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

using Android.App;
using fitness_core;
using fitness_device;
using fitness_server;
using ModernHttpClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fitness_tests
{
	public sealed class Phone : IDisposable
	{
		private static readonly int sPort = FreePort();
		private static FitnessServer sServer;
		private static int sRequiredVersion;
		private readonly Dictionary<FieldInfo, object> mSaved;

		private Phone(bool wipe)
		{
			// A restart of the app's process: every static of the core, the app and the stand-in
			// back to its initial value; the core tests' values come back in Dispose.
			FieldInfo[] fields = new[] { typeof(User).Assembly, typeof(fitness_android.FitnessApp).Assembly, typeof(Device).Assembly }
				.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral).ToArray();
			mSaved = fields.ToDictionary(f => f, f => f.GetValue(null));
			foreach (FieldInfo field in fields)
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			foreach (Type type in fields.Select(f => f.DeclaringType).Distinct())
			{
				type.TypeInitializer?.Invoke(null, null);
			}
			string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			if (wipe && Directory.Exists(home))
			{
				Directory.Delete(home, true);
			}
			foreach (string host in new[] { "server.example", "fitness-assets.example", "staging-server.example" })
			{
				OkHttpNetworkHandler.Hosts[host] = "127.0.0.1:" + sPort;
			}
			// On every start, as a core test may have pointed the S3 client elsewhere.
			Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_S3", "http://127.0.0.1:" + sPort);
			Environment.SetEnvironmentVariable("AWS_REGION", "us-east-1");
			Environment.SetEnvironmentVariable("AWS_ACCESS_KEY_ID", "YOUR_AWS_ACCESS_KEY");
			Environment.SetEnvironmentVariable("AWS_SECRET_ACCESS_KEY", "YOUR_AWS_SECRET_KEY");
			Device.DataDir = home;
			Device.Boot(typeof(fitness_android.FitnessApp).Assembly);
			// The start's requests (the version check) answered, so a test's first request does not race them.
			Device.RunUntil(() => MessageDelegatingHandler.ActiveHandler.ActivityCount == 0, 10);
		}

		public static Phone Boot(int requiredVersion = 0, bool wipe = true)
		{
			if (sServer == null || sRequiredVersion != requiredVersion)
			{
				sServer?.Stop();
				sServer = requiredVersion < 0 ? null : FitnessServer.Start(sPort, requiredVersion);
				sRequiredVersion = requiredVersion;
			}
			return new Phone(wipe);
		}

		private static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public string Screen()
		{
			return Device.DumpScreen();
		}

		public string Do(string command)
		{
			Program.Execute(command);
			return Device.DumpScreen();
		}

		public string Tap(string target)
		{
			return Do("tap " + target);
		}

		public string Type(string id, string text)
		{
			return Do("type " + id + " " + text);
		}

		public string Wait(double seconds)
		{
			return Do("wait " + seconds.ToString(CultureInfo.InvariantCulture));
		}

		public string Until(string text, double seconds = 30)
		{
			Until(() => Device.DumpScreen().Contains(text), seconds);
			return Device.DumpScreen();
		}

		public void Until(Func<bool> condition, double seconds = 30)
		{
			Assert.True(Device.RunUntil(condition, seconds), "timed out; the screen:\n" + Device.DumpScreen());
		}

		public void Dispose()
		{
			foreach (KeyValuePair<FieldInfo, object> saved in mSaved)
			{
				saved.Key.SetValue(null, saved.Value);
			}
		}
	}
}
