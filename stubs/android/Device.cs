// The stand-in's own entry point for the device (stubs/device) and tests: it boots the app on this
// machine's "phone", runs the main looper, drives the screen and prints it as text. Not an Android
// type. Everything below runs on the thread that called Boot (the main thread).
//
//   Device.DataDir, Device.ResourceDir     phone storage (FilesDir; start the process with HOME set to
//                                          it, as Mono reads HOME once); folder with Resources/,
//                                          Assets/, Properties/AndroidManifest.xml (default: the
//                                          app assembly's folder)
//   Boot(appAssembly) / Boot(applicationType, launcherType)
//                                          [Application] class's OnCreate, then the MainLauncher
//   RunPending(), RunFor(seconds), RunUntil(condition, seconds)   the main looper
//   TopActivity, Activities, TopDialog, Application
//   Gone                                   on a thread of an earlier boot, whose process is gone:
//                                          what it posts to the looper is dropped
//   Find("idName" | "parent/idName" | "\"text\"")
//                                          a view on screen (top dialog, else the top activity's
//                                          action bar and content); throws if there is none
//   Tap, Type, ClickItem, SetChecked, SetProgress, PickItem, PressDialogButton(-1 | -2), SetDate,
//   Back, SelectMenuItem("idName" | "home"), SetPage, Navigate(url), TouchScreen
//                                          what a finger does; each ends with RunPending()
//   DumpScreen()                           the screen as an indented tree: type #id "text" [x]
//                                          state; Gone and Invisible views left out; list rows
//                                          [n] from their adapters
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;

namespace Android.App
{
	public static class Device
	{
		// The boot's own looper, so an await of an earlier boot comes back to that boot's queue.
		private sealed class MainThreadContext : SynchronizationContext
		{
			private readonly Looper mLooper = Looper.MainLooper;

			public override void Post(SendOrPostCallback d, object state)
			{
				mLooper.Post(() => d(state), 0);
			}

			public override void Send(SendOrPostCallback d, object state)
			{
				if (Thread.CurrentThread == mLooper.mThread)
				{
					d(state);
					return;
				}
				using (var done = new ManualResetEventSlim())
				{
					mLooper.Post(() =>
					{
						try
						{
							d(state);
						}
						finally
						{
							done.Set();
						}
					}, 0);
					done.Wait();
				}
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}

		private static TextView sFocused;

		public static string DataDir { get; set; }
		public static string ResourceDir { get; set; }
		public static Assembly AppAssembly { get; private set; }
		public static Type ResourceType { get; private set; }
		public static Application Application { get; private set; }
		public static Activity TopActivity { get { return ActivityStack.Top; } }
		public static IReadOnlyList<Activity> Activities { get { return ActivityStack.sStack; } }
		public static Dialog TopDialog { get { return ActivityStack.sDialogs.LastOrDefault(d => d.mOwner == ActivityStack.Top); } }
		public static bool Gone { get { return Looper.Gone; } }

		/// Boots the app in the assembly: its [Application] class (or a plain Application) and its
		/// [Activity(MainLauncher = true)].
		public static void Boot(Assembly appAssembly)
		{
			Type[] types = appAssembly.GetTypes();
			Boot(types.FirstOrDefault(t => t.IsDefined(typeof(ApplicationAttribute), false)),
				types.Single(t => t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true));
		}

		public static void Boot(Type applicationType, Type launcherType)
		{
			AppAssembly = launcherType.Assembly;
			ResourceType = AppAssembly.GetType(AppAssembly.GetName().Name + ".Resource");
			ResourceDir = ResourceDir ?? Path.GetDirectoryName(AppAssembly.Location);
			Directory.CreateDirectory(DataDir);
			// Mono reads HOME once, so the process must start with HOME set to the data folder.
			if (Path.GetFullPath(Environment.GetFolderPath(Environment.SpecialFolder.Personal)) != Path.GetFullPath(DataDir))
			{
				Console.WriteLine("[DEVICE] warning: HOME is not the data folder " + DataDir + "; the app's own files go elsewhere");
			}
			ActivityStack.sStack.Clear();
			ActivityStack.sDialogs.Clear();
			Looper.Prepare();
			SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
			Post(() =>
			{
				Type type = applicationType ?? typeof(Application);
				ConstructorInfo bound = type.GetConstructor(new[] { typeof(IntPtr), typeof(JniHandleOwnership) });
				Application = (Application)(bound != null ? bound.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }) : Activator.CreateInstance(type));
				Application.OnCreate();
				Application.StartActivity(new Intent(Application, launcherType));
			});
			RunPending();
		}

		internal static void Post(Action action, long delayMillis = 0)
		{
			Looper.MainLooper.Post(action, delayMillis);
		}

		/// Runs what is due on the main looper now (and what that posts for now), then returns.
		public static void RunPending()
		{
			Looper.MainLooper.Run(DateTime.UtcNow, null);
		}

		public static void RunFor(double seconds)
		{
			Looper.MainLooper.Run(DateTime.UtcNow.AddSeconds(seconds), null);
		}

		/// Runs the looper until the condition holds (true) or the time is up (false).
		public static bool RunUntil(Func<bool> condition, double timeoutSeconds)
		{
			Looper.MainLooper.Run(DateTime.UtcNow.AddSeconds(timeoutSeconds), condition);
			return condition();
		}

		// The views on screen, depth first, with their depth.
		private static IEnumerable<KeyValuePair<View, int>> Walk(View view, int depth)
		{
			if (view.Visibility != ViewStates.Visible)
			{
				yield break;
			}
			yield return new KeyValuePair<View, int>(view, depth);
			foreach (View child in view.Shown)
			{
				foreach (KeyValuePair<View, int> e in Walk(child, depth + 1))
				{
					yield return e;
				}
			}
		}

		private static IEnumerable<View> Roots()
		{
			if (TopDialog != null)
			{
				return new View[] { TopDialog.mRoot };
			}
			Activity activity = TopActivity ?? throw new InvalidOperationException("no activity on screen");
			ActionBar bar = activity.ActionBar;
			return bar.IsShowing && bar.mShowCustom && bar.mCustomView != null ? new[] { bar.mCustomView, activity.mContent } : new View[] { activity.mContent };
		}

		private static string IdName(int id)
		{
			return id == -1 ? null : ResourceTable.NameOrNull("Id", id) ?? id.ToString();
		}

		private static T Shown<T>() where T : View
		{
			return Roots().SelectMany(r => Walk(r, 0)).Select(e => e.Key).OfType<T>().FirstOrDefault()
				?? throw new InvalidOperationException("no " + typeof(T).Name + " on screen");
		}

		/// A view on screen by id name (pager, android:list), by a parent's and its id name
		/// (LoginEmailFragPasswordLayout/EditSectionData) or by its text in quotes ("\"OK\"").
		public static View Find(string target)
		{
			bool byText = target.Length > 1 && target.StartsWith("\"") && target.EndsWith("\"");
			string text = byText ? target.Substring(1, target.Length - 2) : null;
			// "parent/idName": a view inside another, for an id that repeats on the screen.
			int slash = byText ? -1 : target.IndexOf('/');
			string id = target.Substring(slash + 1);
			return (slash > 0 ? new[] { Find(target.Substring(0, slash)) } : Roots()).SelectMany(r => Walk(r, 0)).Select(e => e.Key)
				.FirstOrDefault(v => byText ? (v as TextView)?.Text == text : IdName(v.Id) == id)
				?? throw new InvalidOperationException("no view " + target + " on screen");
		}

		/// A tap: a check box or radio button toggles, a Touch handler gets down and up, a clickable
		/// view is clicked, a list row is an item click; else the tap goes to the parent.
		public static void Tap(View view)
		{
			for (View v = view; v != null && v.Enabled; v = v.mParent)
			{
				if (v is CompoundButton button)
				{
					button.Checked = !(button is RadioButton) || !button.Checked;
					if (button is RadioButton)
					{
						v.mParent?.mChildren.OfType<RadioButton>().Where(r => r != button).ToList().ForEach(r => r.Checked = false);
					}
				}
				if (v.HasTouch)
				{
					v.PerformTouch();
					v.PerformTouch();
					break;
				}
				if (v is Button || v.HasClick)
				{
					v.PerformClick();
					break;
				}
				if (v.mParent is AdapterView list)
				{
					list.RaiseItemClick(list.mChildren.IndexOf(v));
					break;
				}
			}
			RunPending();
		}

		/// Focuses the field, types the text and presses the keyboard's Done.
		public static void Type(View view, string text)
		{
			var field = (TextView)view;
			if (sFocused != field)
			{
				sFocused?.SetFocus(false);
				sFocused = field;
				field.SetFocus(true);
			}
			field.Text = text;
			field.RaiseEditorAction(ImeAction.Done);
			RunPending();
		}

		/// An item click at the list position (header views count, as on Android).
		public static void ClickItem(View list, int position)
		{
			((AdapterView)list).RaiseItemClick(position);
			RunPending();
		}

		public static void SetChecked(View view, bool on)
		{
			if (((CompoundButton)view).Checked != on)
			{
				Tap(view);
			}
		}

		public static void SetProgress(View seekBar, int progress)
		{
			((SeekBar)seekBar).SetProgress(progress, true);
			RunPending();
		}

		/// Taps item n of the top list dialog.
		public static void PickItem(int n)
		{
			((AlertDialog)TopDialog).mItems.RaiseItemClick(n);
			RunPending();
		}

		/// Taps a button of the top dialog: -1 positive, -2 negative.
		public static void PressDialogButton(int which)
		{
			((AlertDialog)TopDialog).GetButton(which).PerformClick();
			RunPending();
		}

		public static void SetDate(DateTime date)
		{
			((DatePickerDialog)TopDialog).SetDate(date);
		}

		/// Back cancels a cancelable dialog; else the top activity handles it.
		public static void Back()
		{
			if (TopDialog != null)
			{
				if (TopDialog.mCancelable)
				{
					TopDialog.Dismiss();
				}
			}
			else
			{
				TopActivity.OnBackPressed();
			}
			RunPending();
		}

		/// Selects an options menu item by id name; "home" is the action bar's home button.
		public static void SelectMenuItem(string idName)
		{
			Activity activity = TopActivity;
			IMenuItem item = idName == "home" ? new Android.Views.MenuItem(Android.Resource.Id.Home, null)
				: activity.mMenu?.mItems.FirstOrDefault(i => i.mVisible && i.mEnabled && IdName(i.ItemId) == idName)
				?? throw new InvalidOperationException("no menu item " + idName);
			activity.OnMenuItemSelected(0, item);
			RunPending();
		}

		/// Swipes the pager on screen to a page.
		public static void SetPage(int page)
		{
			Shown<ViewPager>().SetCurrentItem(page);
			RunPending();
		}

		/// The web view on screen navigates to the URL.
		public static void Navigate(string url)
		{
			Shown<WebView>().LoadUrl(url);
			RunPending();
		}

		/// A touch on the screen outside any view: the top activity's OnTouchEvent.
		public static void TouchScreen()
		{
			TopActivity.OnTouchEvent(new MotionEvent(MotionEventActions.Down));
			TopActivity.OnTouchEvent(new MotionEvent(MotionEventActions.Up));
			RunPending();
		}

		public static string DumpScreen()
		{
			var text = new StringBuilder();
			Activity activity = TopActivity;
			if (activity == null)
			{
				return "(no activity)\n";
			}
			ActionBar bar = activity.ActionBar;
			text.Append("== " + activity.GetType().Name + (bar.IsShowing && bar.mShowTitle && bar.Title != null ? ": " + bar.Title : "") + "\n");
			List<Android.Views.MenuItem> items = activity.mMenu?.mItems.Where(i => i.mVisible).ToList();
			if (items?.Count > 0)
			{
				text.Append("  menu: " + string.Join(", ", items.Select(i => IdName(i.ItemId) + " \"" + i.mTitle + "\"" + (i.mEnabled ? "" : " (disabled)"))) + "\n");
			}
			if (TopDialog != null)
			{
				text.Append("== " + TopDialog.GetType().Name + "\n");
			}
			foreach (KeyValuePair<View, int> e in Roots().SelectMany(r => Walk(r, 1)))
			{
				View v = e.Key;
				int row = v.mParent is ListView list ? list.mChildren.IndexOf(v) : -1;
				text.Append(new string(' ', e.Value * 2) + (row >= 0 ? "[" + row + "] " : "") + v.GetType().Name
					+ (IdName(v.Id) != null ? " #" + IdName(v.Id) : "") + v.Describe() + (v.Enabled ? "" : " (disabled)") + "\n");
			}
			return text.ToString();
		}
	}
}
