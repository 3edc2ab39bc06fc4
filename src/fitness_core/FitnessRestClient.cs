using System;
using System.Net.Http;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using Newtonsoft.Json;
using fitness_core.Datacontracts;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;

namespace fitness_core
{
	/// <summary>
	/// All requests share one HttpClient and its base address; each request carries its own auth
	/// cookie.
	/// </summary>
	public static class FitnessRestClient
	{
		public static string sActiveServerURL = AppHarborServerURL;

		public static string AppHarborStagingURL
		{
			get{ return "https://staging-server.example/api";}
		}
		public static string AppHarborServerURL
		{
			get{ return "https://server.example/api";}
		}

		private static HttpClient sSharedClient = null;
		public static HttpClient SharedClient
		{
			get{ 
				// The client is created on first use and takes whatever sActiveServerURL holds at
				// that moment; ActiveServerURL drops it, so the next use makes one for the new
				// address.
				if (sSharedClient == null)
				{
					sSharedClient = Util.GetHttpClient ();
					sSharedClient.BaseAddress = new Uri (sActiveServerURL);
					// Three minutes, so a slow request fails with TaskCanceledException and
					// reaches the exception callback instead of hanging.
					sSharedClient.Timeout = new System.TimeSpan(0,3,0);
				}
				return sSharedClient;
			}
		}

		public static string ActiveServerURL
		{
			get{ return sActiveServerURL; }
			set
			{
				// Null or an unchanged URL is ignored, so setting the same value again does not
				// log the user out.
				if(value != null && sActiveServerURL != value)
				{
					var mainModel = ServiceContainer.Resolve<MainViewModel>();
					var oldURL = sActiveServerURL;
					try
					{
						// The Uri constructor throws on a malformed string before sActiveServerURL
						// changes; the catch then restores the old value and shows a popup. A client
						// that has sent a request can't change its address, so a new one is made.
						new Uri (value);
						sSharedClient = null;
						sActiveServerURL = value;
						// The login cookie belongs to the old server, so the user is logged out
						// once the new address is accepted.
						mainModel.LogOut();
					}
					catch(Exception e)
					{
						Console.WriteLine(e.Message);
						sActiveServerURL = oldURL;
						mainModel.ShowNoticePopup("Oops!","Looks like that wasn't a valid URL","Doh!");
					}
				}	
			}
		}

		/// <summary>
		/// async void: the caller cannot await this, and results arrive only through the two
		/// callbacks.
		/// </summary>
		public static async void Post<T>(string uri, T dataObject, Action<HttpResponseMessage> completeCallback, Action<string> exceptionCallback, string authToken = null)
		{
			// Every Push here is matched by the Pop in the finally block, whether the request
			// succeeds or throws.
			MessageDelegatingHandler.ActiveHandler.PushActivity ();
			try{
				// The cookie goes on this request alone, so requests sent meanwhile don't carry it.
				var request = new HttpRequestMessage(HttpMethod.Post, uri) { Content = new ObjectContent<T>(dataObject, new JsonMediaTypeFormatter()) };
				if(authToken != null){ request.Headers.Add("Cookie", authToken); }
				var response = await SharedClient.SendAsync(request);

				completeCallback.Invoke(response);

			}
			catch(HttpRequestException e)
			{
				exceptionCallback.Invoke("Http Exception:" + e.Message);
			}
			catch(TaskCanceledException e)
			{
				exceptionCallback.Invoke ("Request Canceled Exception: " + e.Message);
			}
			catch(Exception e) { 
				exceptionCallback.Invoke (e.Message);
			}
			finally{
				MessageDelegatingHandler.ActiveHandler.PopActivity ();
			}
		}

		public static async void Put<T>(string uri, T dataObject, Action<HttpResponseMessage> completeCallback, Action<string> exceptionCallback, string authToken = null)
		{
			MessageDelegatingHandler.ActiveHandler.PushActivity ();

			try{
				var request = new HttpRequestMessage(HttpMethod.Put, uri) { Content = new ObjectContent<T>(dataObject, new JsonMediaTypeFormatter()) };
				if(authToken != null){ request.Headers.Add("Cookie", authToken); }

				var response = await SharedClient.SendAsync(request);

				completeCallback.Invoke(response);
			}
			catch(HttpRequestException e)
			{
				exceptionCallback.Invoke("Http Exception:" + e.Message);
			}
			catch(TaskCanceledException e)
			{
				exceptionCallback.Invoke ("Request Canceled Exception: " + e.Message);
			}
			catch(Exception e) { 
				exceptionCallback.Invoke (e.Message);
			}
			finally{ 
				MessageDelegatingHandler.ActiveHandler.PopActivity ();
			}
		}

		public static async void Get(string uri, Action<HttpResponseMessage> completeCallback, Action<string> exceptionCallback, string authToken = null)
		{
			MessageDelegatingHandler.ActiveHandler.PushActivity ();

			try{
				var request = new HttpRequestMessage(HttpMethod.Get, uri);
				if(authToken != null){ request.Headers.Add("Cookie", authToken); }
				var response = await SharedClient.SendAsync(request);

				completeCallback.Invoke(response);

			}
			catch(HttpRequestException e)
			{
				exceptionCallback.Invoke("Http Exception:" + e.Message);
			}
			catch(TaskCanceledException e)
			{
				exceptionCallback.Invoke ("Request Canceled Exception: " + e.Message);
			}
			catch(Exception e) { 
				exceptionCallback.Invoke (e.Message);
			}
			finally{ 
				MessageDelegatingHandler.ActiveHandler.PopActivity();
			}
		}

		/// <summary>
		/// Returns as soon as the request starts; completion or failure is reported from
		/// continuations on another thread, and nothing once the caller cancels.
		/// </summary>
		public static void DownloadFile(string url, string localPath,  Action<HttpResponseMessage> completeCallback, Action<string> exceptionCallback, CancellationToken cancellationToken)
		{
			Console.WriteLine ("[NETWORK]: Downloading " + url + "...");

			try
			{
				var getTask = SharedClient.GetAsync(url, cancellationToken);
				getTask.ContinueWith(reqTask=>
					{
						try
						{
							var response = reqTask.Result;
							Console.WriteLine("[NETWORK] Download " + url + " completed with response: " + response.StatusCode.ToString() + " message: " + response.ReasonPhrase);

							if(response.IsSuccessStatusCode)
							{
								// The file is always overwritten. A failed copy reaches the
								// exception callback.
								response.Content.ReadAsFileAsync(localPath, true ).ContinueWith(readTask=>
									{
										if(readTask.IsFaulted)
										{
											exceptionCallback.Invoke(readTask.Exception.GetBaseException().Message);
										}
										else
										{
											completeCallback.Invoke(response);
										}
									});
							}
							else{
								// On a non-success status nothing is written, and the same callback
								// receives the response so the caller can check the status code.
								completeCallback.Invoke(response);	
							}
						}
						catch(Exception e) when (!cancellationToken.IsCancellationRequested)
						{
							// A failed request, or a file that can't be opened, reaches the
							// exception callback.
							exceptionCallback.Invoke(e.GetBaseException().Message);
						}
					});
			}
			catch(HttpRequestException e)
			{
				exceptionCallback.Invoke("Http Exception:" + e.Message);
			}
			catch(TaskCanceledException e)
			{
				exceptionCallback.Invoke ("Request Canceled Exception: " + e.Message);
			}
			catch(Exception e) { 
				exceptionCallback.Invoke (e.Message);
			}
		}

		/// <summary>
		/// Returns the whole Set-Cookie value, attributes included, which Post, Put and Get then
		/// send back as the Cookie header. Returns null if no auth cookie is present.
		/// </summary>
		public static string GetAuthTokenFromHeaders(HttpResponseMessage response)
		{
			IEnumerable<string> cookies;
			if (!response.Headers.TryGetValues ("Set-Cookie", out cookies))
			{
				return null;
			}
			foreach(var cookie in cookies)
			{
				if(cookie.StartsWith(".ASPXAUTH"))
				{
					return cookie;
				}
			}
			return null;
		}

    }

}
