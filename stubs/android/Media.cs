// Stand-in for the media and web views (Android.Media.MediaPlayer, Android.Widget.VideoView,
// Android.Webkit.WebView) and OxyPlot's Android PlotView. Nothing plays or renders: they record what
// they were given, print it ("[DEVICE] plays ...", "[DEVICE] loads ...") and raise their events on
// the main looper.
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Views;

using OxyPlot;

namespace Android.Media
{
	public class MediaPlayer : Java.Lang.Object
	{
		internal string mSource;
		private bool mReleased;

		public event EventHandler Completion;
		public event EventHandler Prepared;

		public bool Looping { get; set; }
		public int VideoHeight { get { return 0; } }
		public int VideoWidth { get { return 0; } }

		public void SetDataSource(Java.IO.FileDescriptor fd)
		{
			mSource = fd.mPath;
		}

		public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
		{
			mSource = fd.mPath;
		}

		public void Prepare()
		{
			if (mSource == null)
			{
				throw new InvalidOperationException("prepare called in state 1");
			}
			Raise(() => Prepared);
		}

		public void Start()
		{
			Console.WriteLine("[DEVICE] plays " + mSource);
			if (!Looping)
			{
				Raise(() => Completion);
			}
		}

		public void SetVolume(float leftVolume, float rightVolume)
		{
		}

		public void Release()
		{
			mReleased = true;
		}

		private void Raise(Func<EventHandler> handler)
		{
			Device.Post(() =>
			{
				if (!mReleased)
				{
					handler()?.Invoke(this, EventArgs.Empty);
				}
			});
		}
	}
}

namespace Android.Widget
{
	/// Prepared is raised with the view's MediaPlayer as sender, as on a phone.
	public class VideoView : View
	{
		private string mSource;

		internal VideoView()
		{
		}

		public VideoView(Context context) : base(context)
		{
		}

		public event EventHandler Prepared;

		public void SetVideoPath(string path)
		{
			Open(path);
		}

		public void SetVideoURI(Android.Net.Uri uri)
		{
			Open(uri.ToString());
		}

		public void Start()
		{
			Console.WriteLine("[DEVICE] plays video " + mSource);
		}

		public void Pause()
		{
		}

		public void StopPlayback()
		{
		}

		private void Open(string source)
		{
			mSource = source;
			var player = new MediaPlayer { mSource = source };
			Device.Post(() => Prepared?.Invoke(player, EventArgs.Empty));
		}

		internal override string Describe()
		{
			return mSource == null ? "" : " video=" + mSource;
		}
	}
}

namespace Android.Webkit
{
	public class WebSettings : Java.Lang.Object
	{
		internal WebSettings()
		{
		}

		public bool JavaScriptEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
		{
		}

		public virtual void OnPageFinished(WebView view, string url)
		{
		}
	}

	/// Records the URL it loads and tells its client the page started and finished.
	public class WebView : View
	{
		private WebViewClient mClient;
		private string mUrl;

		public WebSettings Settings { get; } = new WebSettings();

		public void SetWebViewClient(WebViewClient client)
		{
			mClient = client;
		}

		public void LoadUrl(string url)
		{
			mUrl = url;
			Console.WriteLine("[DEVICE] loads " + url);
			Device.Post(() =>
			{
				mClient?.OnPageStarted(this, url, null);
				mClient?.OnPageFinished(this, url);
			});
		}

		internal override string Describe()
		{
			return mUrl == null ? "" : " url=" + mUrl;
		}
	}
}

namespace OxyPlot.XamarinAndroid
{
	/// Holds its PlotModel; InvalidatePlot updates the model as the real view does before drawing.
	public class PlotView : View
	{
		public PlotModel Model { get; set; }

		public void InvalidatePlot(bool updateData)
		{
			((IPlotModel)Model)?.Update(updateData);
		}

		internal override string Describe()
		{
			return Model == null ? "" : " \"" + Model.Title + "\" axes=" + Model.Axes.Count + " series=" + Model.Series.Count;
		}
	}
}
