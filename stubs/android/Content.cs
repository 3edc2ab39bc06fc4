// Stand-in for Android.Content (Context, Intent, broadcasts), Android.Content.PM (the package read
// from the app's manifest), Android.Content.Res (assets, resources, values) and the framework ids of
// Android.Resource. Resource names and ids come from the app's Resource class by reflection; files
// come from the app's output folder (Resources/, Assets/, Properties/AndroidManifest.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android
{
	public sealed class Resource
	{
		public sealed class Attribute
		{
			public const int TextAppearanceMedium = 16842817;
		}

		public sealed class Id
		{
			public const int Content = 16908290;
			public const int Home = 16908332;
			public const int List = 16908298;
			public const int Text1 = 16908308;
			public const int Text2 = 16908309;
		}

		public sealed class Layout
		{
			public const int SimpleListItem1 = 17367043;
			public const int SimpleListItem2 = 17367044;
		}
	}
}

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";

		public Context ApplicationContext { get { return Device.Application; } }
		public AssetManager Assets { get { return AssetManager.sInstance; } }
		public Java.IO.File FilesDir { get { return new Java.IO.File(Device.DataDir); } }
		public PackageManager PackageManager { get { return PackageManager.sInstance; } }
		public string PackageName { get { return PackageManager.sInstance.Manifest().Attribute("package")?.Value; } }
		/// <summary>
		/// Context.Resources here is the shared Resources.System, which also resolves the app's own
		/// ids through ResourceTable; on Android, Resources.System holds only framework resources
		/// and an app context has its own Resources.
		/// </summary>
		public Resources Resources { get { return Resources.System; } }
		public Resources.Theme Theme { get { return Resources.sTheme; } }

		public Java.Lang.Object GetSystemService(string name)
		{
			if (name == InputMethodService)
			{
				return new InputMethodManager();
			}
			return name == LayoutInflaterService ? new LayoutInflater(this) : null;
		}

		public Stream OpenFileInput(string name)
		{
			return File.OpenRead(Path.Combine(Device.DataDir, name));
		}

		/// <summary>
		/// The mode argument is ignored here, so the file is always created or truncated; on
		/// Android, FileCreationMode.Append would append to the existing file.
		/// </summary>
		public Stream OpenFileOutput(string name, FileCreationMode mode)
		{
			return File.Create(Path.Combine(Device.DataDir, name));
		}

		public virtual void StartActivity(Intent intent)
		{
			ActivityStack.Start(intent, null, null, -1);
		}
	}

	public class ContextWrapper : Context
	{
		private sealed class BaseContextImpl : Context
		{
		}

		private static readonly Context sBase = new BaseContextImpl();

		/// <summary>
		/// Every wrapper shares one fixed base context in this stub, whereas on Android BaseContext
		/// is the context the wrapper was constructed with.
		/// </summary>
		public Context BaseContext { get { return sBase; } }
	}

	[Flags]
	public enum ActivityFlags
	{
		ClearTop = 0x04000000,
		NewTask = 0x10000000,
		SingleTop = 0x20000000,
	}

	public enum FileCreationMode
	{
		WorldReadable = 1,
	}

	public class DialogClickEventArgs : EventArgs
	{
		internal DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";

		internal Type mComponent;
		internal string mAction;
		internal string mType;
		internal ActivityFlags mFlags;
		private Bundle mExtras;

		public Intent()
		{
		}

		public Intent(Context packageContext, Type type)
		{
			mComponent = type;
		}

		public Intent(string action)
		{
			mAction = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			mAction = action;
			Data = uri;
		}

		public Android.Net.Uri Data { get; private set; }

		public Bundle Extras { get { return mExtras; } }

		public static Intent CreateChooser(Intent target, string title)
		{
			// Only the target's type is copied and the target itself is not kept; Android's
			// CreateChooser stores the target intent under android.intent.extra.INTENT.
			return new Intent("android.intent.action.CHOOSER") { mType = target.mType }.Put("android.intent.extra.TITLE", title);
		}

		public Intent AddFlags(ActivityFlags flags)
		{
			mFlags |= flags;
			return this;
		}

		public Intent SetFlags(ActivityFlags flags)
		{
			mFlags = flags;
			return this;
		}

		public Intent SetAction(string action)
		{
			mAction = action;
			return this;
		}

		public Intent SetType(string type)
		{
			mType = type;
			return this;
		}

		public Intent PutExtra(string name, bool value) { return Put(name, value); }
		public Intent PutExtra(string name, int value) { return Put(name, value); }
		public Intent PutExtra(string name, string value) { return Put(name, value); }
		public Intent PutExtra(string name, string[] value) { return Put(name, value); }

		public string GetStringExtra(string name)
		{
			return mExtras?.GetString(name);
		}

		public bool GetBooleanExtra(string name, bool defaultValue)
		{
			return mExtras != null && mExtras.mMap.TryGetValue(name, out object v) && v is bool b ? b : defaultValue;
		}

		public int GetIntExtra(string name, int defaultValue)
		{
			return mExtras != null && mExtras.mMap.TryGetValue(name, out object v) && v is int i ? i : defaultValue;
		}

		private Intent Put(string name, object value)
		{
			(mExtras = mExtras ?? new Bundle()).mMap[name] = value;
			return this;
		}

		public override string ToString()
		{
			string extras = mExtras == null ? "" : " " + string.Join(" ", mExtras.mMap.Select(e =>
				e.Key + "=" + (e.Value is string[] a ? string.Join(",", a) : Convert.ToString(e.Value))));
			return (mComponent?.Name ?? mAction) + (Data != null ? " " + Data : "") + (mType != null ? " type=" + mType : "") + extras;
		}
	}

	public class IntentFilter : Java.Lang.Object
	{
		internal readonly string mAction;

		public IntentFilter(string action)
		{
			mAction = action;
		}
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum PackageInfoFlags
	{
	}

	public enum ScreenOrientation
	{
		Landscape = 0,
		Portrait = 1,
	}

	public class PackageInfo : Java.Lang.Object
	{
		internal PackageInfo()
		{
		}

		public int VersionCode { get; internal set; }
		public string VersionName { get; internal set; }
	}

	/// Reads the package name, versionCode and versionName from Properties/AndroidManifest.xml.
	public class PackageManager : Java.Lang.Object
	{
		internal static readonly PackageManager sInstance = new PackageManager();
		private XElement mManifest;

		internal XElement Manifest()
		{
			return mManifest ?? (mManifest = XDocument.Load(Path.Combine(Device.ResourceDir, "Properties", "AndroidManifest.xml")).Root);
		}

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			// The package name and flags are ignored and the local manifest is always read, so an
			// unknown name does not throw NameNotFoundException as it does on Android.
			XNamespace android = ResourceTable.cAndroidNs;
			return new PackageInfo
			{
				VersionCode = int.Parse(Manifest().Attribute(android + "versionCode")?.Value ?? "0"),
				VersionName = Manifest().Attribute(android + "versionName")?.Value,
			};
		}
	}
}

namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object
	{
	}

	public class AssetFileDescriptor : Java.Lang.Object
	{
		internal AssetFileDescriptor(string fileName)
		{
			Length = new FileInfo(AssetManager.PathOf(fileName)).Length;
			FileDescriptor = new Java.IO.FileDescriptor(fileName);
		}

		public Java.IO.FileDescriptor FileDescriptor { get; }
		public long Length { get; }
		/// <summary>
		/// StartOffset is always 0 here because each asset is a separate file, while on Android an
		/// asset packed in the APK usually starts at a nonzero offset.
		/// </summary>
		public long StartOffset { get { return 0; } }

		/// <summary>
		/// Close does nothing in this stub, unlike Android, where it closes the underlying
		/// descriptor.
		/// </summary>
		public void Close()
		{
		}
	}

	/// Serves the files under the app's Assets folder.
	public class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager sInstance = new AssetManager();

		internal static string PathOf(string fileName)
		{
			return Path.Combine(Device.ResourceDir, "Assets", fileName);
		}

		public Stream Open(string fileName)
		{
			return File.OpenRead(PathOf(fileName));
		}

		public AssetFileDescriptor OpenFd(string fileName)
		{
			return new AssetFileDescriptor(fileName);
		}
	}

	public class Resources : Java.Lang.Object
	{
		internal static readonly Theme sTheme = new Theme();

		public static Resources System { get; } = new Resources();

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

		public Color GetColor(int id)
		{
			return Color.Parse(ResourceTable.Value("color", ResourceTable.Name("Color", id)));
		}

		public Drawable GetDrawable(int id)
		{
			string name = ResourceTable.Name("Drawable", id);
			ResourceTable.File("drawable", name);
			return new Drawable(name);
		}

		internal sealed class NotFoundException : global::System.Exception
		{
			internal NotFoundException(string message) : base(message)
			{
			}
		}

		public class Theme : Java.Lang.Object
		{
			internal Theme()
			{
			}

			public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs)
			{
				// This always returns true and leaves outValue unfilled; Android fills outValue
				// and returns false when the attribute is not found in the theme.
				return true;
			}
		}
	}

	/// Names and ids of the app's resources (nested classes of its Resource class, by reflection),
	/// the framework's (Android.Resource), the values files and the resource files.
	internal static class ResourceTable
	{
		internal const string cAndroidNs = "http://schemas.android.com/apk/res/android";
		private static readonly Dictionary<string, Dictionary<string, int>> sIds = new Dictionary<string, Dictionary<string, int>>();
		private static Dictionary<string, string> sValues;

		private static Dictionary<string, int> Kind(string kind)
		{
			if (!sIds.TryGetValue(kind, out Dictionary<string, int> map))
			{
				map = new Dictionary<string, int>();
				foreach (FieldInfo f in Device.ResourceType?.GetNestedType(kind)?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0])
				{
					if (f.FieldType == typeof(int))
					{
						map[f.Name] = (int)f.GetValue(null);
					}
				}
				foreach (FieldInfo f in typeof(Android.Resource).GetNestedType(kind)?.GetFields() ?? new FieldInfo[0])
				{
					map["android:" + f.Name.ToLowerInvariant()] = (int)f.GetValue(null);
				}
				sIds[kind] = map;
			}
			return map;
		}

		/// The id of a resource name; "android:" names are the framework's (android:simple_list_item_1).
		internal static int Id(string kind, string name)
		{
			string key = name.StartsWith("android:") ? name.Replace("_", "").ToLowerInvariant() : name;
			if (!Kind(kind).TryGetValue(key, out int id))
			{
				throw new Resources.NotFoundException(kind + " resource not found: " + name);
			}
			return id;
		}

		/// The name of an id, or null.
		internal static string NameOrNull(string kind, int id)
		{
			return Kind(kind).Where(e => e.Value == id).Select(e => e.Key).FirstOrDefault();
		}

		internal static string Name(string kind, int id)
		{
			return NameOrNull(kind, id) ?? throw new Resources.NotFoundException(kind + " resource ID #0x" + id.ToString("x"));
		}

		/// A reference such as @+id/x, @id/x, @android:id/list, @layout/x: its id.
		internal static int Ref(string kind, string reference)
		{
			string name = reference.Substring(reference.IndexOf('/') + 1);
			return Id(kind, reference.StartsWith("@android:") ? "android:" + name : name);
		}

		/// The file of a resource, e.g. Resources/layout/Main.axml.
		internal static string File(string folder, string name)
		{
			string dir = Path.Combine(Device.ResourceDir, "Resources", folder);
			string path = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
			return path ?? throw new Resources.NotFoundException("no file for " + folder + "/" + name + " in " + dir);
		}

		/// A string or color from Resources/values/*.xml, keyed "string/name".
		internal static string Value(string type, string name)
		{
			if (sValues == null)
			{
				sValues = new Dictionary<string, string>();
				string dir = Path.Combine(Device.ResourceDir, "Resources", "values");
				foreach (string file in Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml") : new string[0])
				{
					foreach (XElement e in XDocument.Load(file).Root.Elements())
					{
						sValues[e.Name.LocalName + "/" + (string)e.Attribute("name")] = e.Value;
					}
				}
			}
			return sValues.TryGetValue(type + "/" + name, out string value) ? value : throw new Resources.NotFoundException(type + "/" + name);
		}

		/// An android:text or label: a literal, or @string/name.
		internal static string Text(string text)
		{
			if (text != null && text.StartsWith("@string/"))
			{
				Id("String", text.Substring(8));
				return Value("string", text.Substring(8));
			}
			return text;
		}
	}
}
