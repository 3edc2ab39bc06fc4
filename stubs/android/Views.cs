// Stand-in for Android.Views: views and view groups without drawing, the layout inflater reading the
// app's Resources/layout files, menus from Resources/menu, and the soft keyboard (InputMethods).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	[Flags]
	public enum GravityFlags
	{
		Center = 17,
		Start = 8388611,
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
	}

	public enum WindowFeatures
	{
		NoTitle = 1,
		ActionBarOverlay = 9,
	}

	[Flags]
	public enum WindowManagerFlags
	{
		KeepScreenOn = 128,
		Fullscreen = 1024,
	}

	public class MotionEvent : Java.Lang.Object
	{
		internal MotionEvent(MotionEventActions action)
		{
			Action = action;
		}

		public MotionEventActions Action { get; }
	}

	public class Window : Java.Lang.Object
	{
		internal Window()
		{
		}

		/// <summary>
		/// This and the two methods below store nothing and change nothing; Android's Window
		/// applies the flags and the background to the window.
		/// </summary>
		public void AddFlags(WindowManagerFlags flags)
		{
		}

		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
		{
		}

		public void SetBackgroundDrawable(Drawable drawable)
		{
		}
	}

	public class View : Java.Lang.Object
	{
		internal Context mContext;
		internal ViewGroup mParent;
		// What a tap does when the app has set no Click handler (dialog buttons and rows).
		internal Action mDefaultClick;
		internal int mFixedWidth;
		internal int mFixedHeight;
		private float mX;
		private float mY;

		internal View()
		{
		}

		public View(Context context)
		{
			mContext = context;
		}

		public event EventHandler Click;
		public event EventHandler<FocusChangeEventArgs> FocusChange;
		public event EventHandler<TouchEventArgs> Touch;

		public int Id { get; set; } = -1;
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Focusable { get; set; }
		public float Alpha { get; set; } = 1f;
		/// <summary>
		/// Every view starts with wrap-content parameters; Android gives null until the view is
		/// placed in a layout.
		/// </summary>
		public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(-2, -2);
		public int Width { get; private set; }
		public int Height { get; private set; }
		public int MeasuredWidth { get; internal set; }
		public int MeasuredHeight { get; internal set; }
		/// <summary>
		/// Always null; Android gives the window's token once the view is attached.
		/// </summary>
		public IBinder WindowToken { get { return null; } }

		public static View Inflate(Context context, int resource, ViewGroup root)
		{
			return new LayoutInflater(context).Inflate(resource, root);
		}

		public View FindViewById(int id)
		{
			return Find(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)Find(id);
		}

		public float GetX() { return mX; }
		public float GetY() { return mY; }
		public void SetX(float x) { mX = x; }
		public void SetY(float y) { mY = y; }

		public void Layout(int l, int t, int r, int b)
		{
			mX = l;
			mY = t;
			Width = r - l;
			Height = b - t;
		}

		/// Unspecified specs only (the app passes 0, 0): the size the view asks for.
		public virtual void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
			MeasuredWidth = mFixedWidth > 0 ? mFixedWidth : Math.Max(0, LayoutParameters?.Width ?? 0);
			MeasuredHeight = mFixedHeight;
		}

		public void RefreshDrawableState()
		{
		}

		public void SetBackgroundColor(Color color)
		{
		}

		public void SetBackgroundResource(int resid)
		{
			Resources.System.GetDrawable(resid);
		}

		internal virtual View Find(int id)
		{
			return Id == id ? this : null;
		}

		internal bool HasClick { get { return Click != null || mDefaultClick != null; } }
		internal bool HasTouch { get { return Touch != null; } }

		internal void PerformClick()
		{
			if (Click != null)
			{
				Click(this, EventArgs.Empty);
			}
			else
			{
				mDefaultClick?.Invoke();
			}
		}

		internal void PerformTouch()
		{
			Touch?.Invoke(this, new TouchEventArgs());
		}

		internal void SetFocus(bool hasFocus)
		{
			FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
		}

		/// The children drawn on screen, and what the screen dump shows after the type and id.
		internal virtual IEnumerable<View> Shown { get { return Enumerable.Empty<View>(); } }
		internal virtual string Describe() { return ""; }

		public class FocusChangeEventArgs : EventArgs
		{
			internal FocusChangeEventArgs(bool hasFocus)
			{
				HasFocus = hasFocus;
			}

			public bool HasFocus { get; }
		}

		public class TouchEventArgs : EventArgs
		{
			internal TouchEventArgs()
			{
			}
		}
	}

	public abstract class ViewGroup : View
	{
		internal readonly List<View> mChildren = new List<View>();

		internal ViewGroup()
		{
		}

		public void AddView(View child)
		{
			if (child.mParent != null)
			{
				throw new InvalidOperationException("The specified child already has a parent.");
			}
			mChildren.Add(child);
			child.mParent = this;
		}

		public void RemoveView(View view)
		{
			if (mChildren.Remove(view))
			{
				view.mParent = null;
			}
		}

		public void RemoveAllViews()
		{
			mChildren.ForEach(c => c.mParent = null);
			mChildren.Clear();
		}

		public override void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
			// Every group measures as one row, adding the children's widths and taking the tallest
			// height; Android leaves this to each layout, so a vertical LinearLayout or a
			// FrameLayout measures otherwise.
			mChildren.ForEach(c => c.Measure(widthMeasureSpec, heightMeasureSpec));
			MeasuredWidth = mChildren.Sum(c => c.MeasuredWidth);
			MeasuredHeight = mChildren.Select(c => c.MeasuredHeight).DefaultIfEmpty().Max();
		}

		internal override View Find(int id)
		{
			return Id == id ? this : mChildren.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
		}

		internal override IEnumerable<View> Shown { get { return mChildren; } }

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;

			public LayoutParams(int width, int height)
			{
				// height is ignored; Android's LayoutParams keeps it in Height.
				Width = width;
			}

			public int Width { get; set; }
		}
	}

	/// Builds views from Resources/layout/<name>.axml: element names are view types (short names from
	/// Android.Widget/Views/Webkit, dotted names matched case-insensitively against the stand-in's and
	/// the app's types), android:id, android:text, android:visibility, android:layout_width,
	/// android:enabled, android:checked, android:inputType="textPassword"; include and merge.
	public class LayoutInflater : Java.Lang.Object
	{
		private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
		private static readonly Dictionary<int, XElement> sLayouts = new Dictionary<int, XElement>();
		private static readonly XNamespace sAndroid = ResourceTable.cAndroidNs;
		private readonly Context mContext;

		internal LayoutInflater(Context context)
		{
			mContext = context;
		}

		public static LayoutInflater From(Context context)
		{
			return new LayoutInflater(context);
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			View view;
			if (resource == Android.Resource.Layout.SimpleListItem1 || resource == Android.Resource.Layout.SimpleListItem2)
			{
				view = Create("TextView");
				view.Id = Android.Resource.Id.Text1;
				if (resource == Android.Resource.Layout.SimpleListItem2)
				{
					var twoLine = (ViewGroup)Create("LinearLayout");
					twoLine.AddView(view);
					twoLine.AddView(view = Create("TextView"));
					view.Id = Android.Resource.Id.Text2;
					view = twoLine;
				}
			}
			else if (Load(resource).Name.LocalName == "merge")
			{
				// The children of a merge go into root even when attachToRoot is false; Android's
				// inflater throws an InflateException unless root is given and attachToRoot is
				// true.
				foreach (XElement e in Load(resource).Elements())
				{
					root.AddView(Build(e));
				}
				return root;
			}
			else
			{
				view = Build(Load(resource));
			}
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}

		private static XElement Load(int resource)
		{
			lock (sLayouts)
			{
				if (!sLayouts.TryGetValue(resource, out XElement layout))
				{
					sLayouts[resource] = layout = XDocument.Load(ResourceTable.File("layout", ResourceTable.Name("Layout", resource))).Root;
				}
				return layout;
			}
		}

		private View Build(XElement e)
		{
			View view;
			if (e.Name.LocalName == "include")
			{
				view = Build(Load(ResourceTable.Ref("Layout", (string)e.Attribute("layout"))));
			}
			else
			{
				view = Create(e.Name.LocalName);
				if (view is ViewGroup group)
				{
					foreach (XElement child in e.Elements())
					{
						group.AddView(Build(child));
					}
				}
				string width = (string)e.Attribute(sAndroid + "layout_width") ?? "";
				int size = int.TryParse(new string(width.TakeWhile(char.IsDigit).ToArray()), out int n) ? n : 0;
				// dp sizes use a fixed density of 3, so "48dp" reads digits 48 and becomes 144
				// pixels; Android uses the device's own density.
				view.LayoutParameters.Width = width.EndsWith("_parent") ? -1 : width.EndsWith("dp") || width.EndsWith("dip") ? size * 3 : size > 0 ? size : -2;
				view.Enabled = (string)e.Attribute(sAndroid + "enabled") != "false";
				if (view is TextView text)
				{
					text.Text = ResourceTable.Text((string)e.Attribute(sAndroid + "text"));
					if ((string)e.Attribute(sAndroid + "inputType") == "textPassword")
					{
						text.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
					}
				}
				if (view is CompoundButton button)
				{
					button.Checked = (string)e.Attribute(sAndroid + "checked") == "true";
				}
			}
			string id = (string)e.Attribute(sAndroid + "id");
			if (id != null)
			{
				view.Id = ResourceTable.Ref("Id", id);
			}
			string visibility = (string)e.Attribute(sAndroid + "visibility");
			if (visibility != null)
			{
				view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			}
			return view;
		}

		private View Create(string name)
		{
			Type type;
			lock (sTypes)
			{
				if (!sTypes.TryGetValue(name, out type))
				{
					IEnumerable<Type> types = name.Contains(".")
						? new[] { typeof(View).Assembly, Android.App.Device.AppAssembly }.Where(a => a != null).SelectMany(a => a.GetTypes())
							.Where(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
						: new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(p => typeof(View).Assembly.GetType(p + name));
					sTypes[name] = type = types.FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t) && !t.IsAbstract)
						?? throw new InvalidOperationException("Binary XML file: Error inflating class " + name);
				}
			}
			var withContext = type.GetConstructor(new[] { typeof(Context) });
			View view = withContext != null ? (View)withContext.Invoke(new object[] { mContext }) : (View)Activator.CreateInstance(type, true);
			view.mContext = mContext;
			return view;
		}
	}

	public interface IMenu
	{
		IMenuItem FindItem(int id);
		void Clear();
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		IMenuItem SetEnabled(bool enabled);
		IMenuItem SetVisible(bool visible);
	}

	internal sealed class Menu : Java.Lang.Object, IMenu
	{
		internal readonly List<MenuItem> mItems = new List<MenuItem>();

		public IMenuItem FindItem(int id)
		{
			return mItems.Find(i => i.ItemId == id);
		}

		public void Clear()
		{
			mItems.Clear();
		}
	}

	internal sealed class MenuItem : Java.Lang.Object, IMenuItem
	{
		internal string mTitle;
		internal bool mEnabled = true;
		internal bool mVisible = true;

		internal MenuItem(int id, string title)
		{
			ItemId = id;
			mTitle = title;
		}

		public int ItemId { get; }

		public IMenuItem SetEnabled(bool enabled)
		{
			mEnabled = enabled;
			return this;
		}

		public IMenuItem SetVisible(bool visible)
		{
			mVisible = visible;
			return this;
		}
	}

	/// Reads the items (android:id, android:title, android:visible, android:enabled) of
	/// Resources/menu/<name>.xml into a menu.
	public class MenuInflater : Java.Lang.Object
	{
		internal MenuInflater()
		{
		}

		public void Inflate(int menuRes, IMenu menu)
		{
			XNamespace android = ResourceTable.cAndroidNs;
			string file = ResourceTable.File("menu", ResourceTable.Name("Menu", menuRes));
			foreach (XElement item in XDocument.Load(file).Root.Descendants("item"))
			{
				// Items of a submenu land in this same flat list; Android's MenuInflater builds a
				// SubMenu for them.
				string id = (string)item.Attribute(android + "id");
				((Menu)menu).mItems.Add(new MenuItem(id == null ? 0 : ResourceTable.Ref("Id", id), ResourceTable.Text((string)item.Attribute(android + "title")))
				{
					mVisible = (string)item.Attribute(android + "visible") != "false",
					mEnabled = (string)item.Attribute(android + "enabled") != "false",
				});
			}
		}
	}
}

namespace Android.Views.InputMethods
{
	[Flags]
	public enum HideSoftInputFlags
	{
	}

	public enum ImeAction
	{
		Done = 6,
	}

	public class InputMethodManager : Java.Lang.Object
	{
		internal InputMethodManager()
		{
		}

		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			// Always true, whatever the token; Android returns false when the token does not
			// belong to the view the keyboard is serving.
			return true;
		}
	}
}
