// Stand-in for the small platform pieces of Mono.Android: Java.Lang/IO/Net, Android.OS (main looper,
// Handler, Bundle), Android.Net.Uri, Android.Runtime, Android.Util, Android.Text, Android.Graphics.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Threading;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public void Dispose()
		{
		}
	}

	public interface ICharSequence
	{
	}

	public sealed class String : Object, ICharSequence
	{
		private readonly string mValue;

		public String(string value)
		{
			mValue = value;
		}

		public override string ToString()
		{
			return mValue;
		}
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		internal File(string path)
		{
			AbsolutePath = path;
		}

		public string AbsolutePath { get; }
	}

	public sealed class FileDescriptor : Java.Lang.Object
	{
		internal readonly string mPath;

		internal FileDescriptor(string path)
		{
			mPath = path;
		}
	}

	public class FileInputStream : Java.Lang.Object
	{
		public FileInputStream(string name)
		{
			FD = new FileDescriptor(name);
		}

		public FileDescriptor FD { get; }

		public void Close()
		{
		}
	}
}

namespace Java.Net
{
	// Placeholder: the app imports Java.Net and takes nothing from it.
	public sealed class URL : Java.Lang.Object
	{
	}
}

namespace Android.Hardware.Display
{
	// Placeholder: the app imports Android.Hardware(.Display) and takes nothing from it.
	public sealed class DisplayManager : Java.Lang.Object
	{
	}
}

namespace Android.Views.Animations
{
	// Placeholder: the app imports Android.Views.Animations and takes nothing from it.
	public class Animation : Java.Lang.Object
	{
	}
}

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
	}

	public static class ResourceIdManager
	{
		// The library Resource fields it would refresh are not read by anything here.
		public static void UpdateIdValues()
		{
		}
	}
}

namespace Android.OS
{
	public interface IBinder
	{
	}

	public class Bundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> mMap = new Dictionary<string, object>();

		public int GetInt(string key)
		{
			return mMap.TryGetValue(key, out object value) && value is int i ? i : 0;
		}

		public string GetString(string key)
		{
			return mMap.TryGetValue(key, out object value) ? value as string : null;
		}

		public void PutInt(string key, int value)
		{
			mMap[key] = value;
		}

		public void PutString(string key, string value)
		{
			mMap[key] = value;
		}
	}

	/// The device's main message queue: timed actions run one at a time on the thread that booted
	/// the device. Any thread may post, but one of an earlier boot's (its process gone) posts nothing.
	public sealed class Looper
	{
		private const string cBoot = "Android.OS.Looper";
		private static Looper sMainLooper;
		private readonly List<KeyValuePair<DateTime, Action>> mQueue = new List<KeyValuePair<DateTime, Action>>();
		internal readonly Thread mThread;

		private Looper(Thread thread)
		{
			mThread = thread;
		}

		public static Looper MainLooper
		{
			get { return sMainLooper; }
		}

		// The boot a thread works for rides in its logical call context into its tasks and
		// continuations (Mono's timers don't carry it).
		internal static bool Gone
		{
			get { return CallContext.LogicalGetData(cBoot) is Looper boot && boot != sMainLooper; }
		}

		internal static void Prepare()
		{
			sMainLooper = new Looper(Thread.CurrentThread);
			CallContext.LogicalSetData(cBoot, sMainLooper);
		}

		internal void Post(Action action, long delayMillis)
		{
			if (Gone)
			{
				return;
			}
			DateTime due = DateTime.UtcNow.AddMilliseconds(delayMillis);
			lock (mQueue)
			{
				int i = mQueue.FindIndex(m => m.Key > due);
				mQueue.Insert(i < 0 ? mQueue.Count : i, new KeyValuePair<DateTime, Action>(due, action));
				Monitor.PulseAll(mQueue);
			}
		}

		/// Runs the due actions, waiting for more until `until` (UTC) or until `done` is true.
		internal void Run(DateTime until, Func<bool> done)
		{
			while (done == null || !done())
			{
				Action next = null;
				lock (mQueue)
				{
					DateTime now = DateTime.UtcNow;
					if (mQueue.Count > 0 && mQueue[0].Key <= now)
					{
						next = mQueue[0].Value;
						mQueue.RemoveAt(0);
					}
					else if (now >= until)
					{
						return;
					}
					else
					{
						DateTime wake = mQueue.Count > 0 && mQueue[0].Key < until ? mQueue[0].Key : until;
						Monitor.Wait(mQueue, wake - now);
						continue;
					}
				}
				next();
			}
		}
	}

	public class Handler : Java.Lang.Object
	{
		private readonly Looper mLooper;

		public Handler(Looper looper)
		{
			mLooper = looper;
		}

		public bool Post(Action action)
		{
			mLooper.Post(action, 0);
			return true;
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		private readonly string mText;

		internal Uri(string text)
		{
			mText = text;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return mText;
		}
	}
}

namespace Android.Util
{
	public enum ComplexUnitType
	{
		Dip = 1,
	}

	/// A fixed phone screen: 1080 x 1920 pixels at density 3.
	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; } = 3f;
		public int WidthPixels { get; } = 1080;
		public int HeightPixels { get; } = 1920;
	}

	public class TypedValue : Java.Lang.Object
	{
	}
}

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		ClassText = 1,
		TextVariationPassword = 128,
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		private readonly uint mArgb;

		internal Color(uint argb)
		{
			mArgb = argb;
		}

		public byte A { get { return (byte)(mArgb >> 24); } }
		public byte R { get { return (byte)(mArgb >> 16); } }
		public byte G { get { return (byte)(mArgb >> 8); } }
		public byte B { get { return (byte)mArgb; } }

		public static Color Blue { get { return new Color(0xFF0000FF); } }
		public static Color Brown { get { return new Color(0xFFA52A2A); } }
		public static Color Cyan { get { return new Color(0xFF00FFFF); } }
		public static Color Green { get { return new Color(0xFF008000); } }
		public static Color Orange { get { return new Color(0xFFFFA500); } }
		public static Color Purple { get { return new Color(0xFF800080); } }
		public static Color Red { get { return new Color(0xFFFF0000); } }
		public static Color White { get { return new Color(0xFFFFFFFF); } }
		public static Color Yellow { get { return new Color(0xFFFFFF00); } }

		/// #RGB, #RRGGBB or #AARRGGBB, as in a values file.
		internal static Color Parse(string text)
		{
			string hex = text.Trim().TrimStart('#');
			if (hex.Length == 3)
			{
				hex = string.Concat(hex[0], hex[0], hex[1], hex[1], hex[2], hex[2]);
			}
			uint value = Convert.ToUInt32(hex, 16);
			return new Color(hex.Length <= 6 ? value | 0xFF000000 : value);
		}
	}
}

namespace Android.Graphics
{
	public sealed class Bitmap : Java.Lang.Object
	{
		private Bitmap()
		{
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		internal readonly string mName;

		internal Drawable(string name)
		{
			mName = name;
		}
	}
}
