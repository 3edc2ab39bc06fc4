// Stands in for the phone: it starts the app as Android does (its Application, then the MainLauncher
// activity) with its storage in the data folder and the hosts file as its DNS, then takes a person's
// taps and typing from stdin, one command a line, and prints the screen after each.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

using Android.App;
using ModernHttpClient;

namespace fitness_device
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = Path.GetFullPath(Arg(args, "--data")).TrimEnd('/');
			Directory.CreateDirectory(data);
			if (Environment.GetFolderPath(Environment.SpecialFolder.Personal) != data)
			{
				// Mono reads HOME once at start-up, so the phone's storage needs a process of its own.
				var start = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
					string.Join(" ", new[] { Assembly.GetEntryAssembly().Location }.Concat(args).Select(a => "\"" + a + "\""))) { UseShellExecute = false };
				start.EnvironmentVariables["HOME"] = data;
				using (Process phone = Process.Start(start))
				{
					phone.WaitForExit();
					return phone.ExitCode;
				}
			}
			OkHttpNetworkHandler.LoadHosts(Arg(args, "--hosts"));
			Device.DataDir = data;
			Device.Boot(typeof(fitness_android.FitnessApp).Assembly);
			Console.Write(Device.DumpScreen());
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				try
				{
					Execute(line);
				}
				catch (Exception e)
				{
					Console.WriteLine("! " + e.Message);
				}
				Console.Write(Device.DumpScreen());
			}
			return 0;
		}

		private static string Arg(string[] args, string name)
		{
			int i = Array.IndexOf(args, name);
			return i >= 0 && i + 1 < args.Length ? args[i + 1] : throw new ArgumentException("usage: device.exe --data DIR --hosts FILE");
		}

		/// Runs one command line: what a finger does on the screen.
		public static void Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string verb = words.Length > 0 ? words[0] : "screen";
			string rest = words.Length > 1 ? words[1].Trim() : "";
			string[] args = rest.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			switch (verb)
			{
				case "screen":
					break;
				case "tap":
					Device.Tap(Device.Find(rest));
					break;
				case "type":
					Device.Type(Device.Find(args[0]), args.Length > 1 ? args[1] : "");
					break;
				case "item":
					Device.ClickItem(Device.Find(args[0]), int.Parse(args[1]));
					break;
				case "check":
					Device.SetChecked(Device.Find(args[0]), args[1] == "on");
					break;
				case "menu":
					Device.SelectMenuItem(rest);
					break;
				case "pick":
					Device.PickItem(int.Parse(rest));
					break;
				case "date":
					Device.SetDate(DateTime.ParseExact(rest, "yyyy-MM-dd", CultureInfo.InvariantCulture));
					break;
				case "page":
					Device.SetPage(int.Parse(rest));
					break;
				case "back":
					Device.Back();
					break;
				case "web":
					Device.Navigate(rest);
					break;
				case "touch":
					Device.TouchScreen();
					break;
				case "wait":
					Device.RunFor(double.Parse(rest, CultureInfo.InvariantCulture));
					break;
				default:
					throw new ArgumentException("commands: screen, tap ID|\"text\", type ID text, item ID n, check ID on|off, menu ID, pick n, date yyyy-mm-dd, page n, back, touch, web URL, wait SECONDS, quit");
			}
		}
	}
}
