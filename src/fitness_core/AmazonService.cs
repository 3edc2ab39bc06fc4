/*
 * Wraps an Amazon S3 client for a single fixed bucket: listing by prefix, uploading, downloading
 * and presigned URLs. Each public operation logs, then hands off to a private Internal method that
 * runs the blocking SDK call inside Task.Run and packs the outcome into an S3Response.
 * Util.GetThreadDelegate().RunOnMainThread then moves the completion to the main thread, where the
 * public method picks the success or error callback; either may be null. GetFileUrl alone is
 * synchronous.
 */
using System;
using System.Collections.Generic;

using Amazon.S3;
using Amazon.S3.Model;


namespace fitness_core
{
	public class AmazonService
	{
		/// <summary>
		/// Every request in this class targets this one bucket; keys and prefixes are relative to
		/// it.
		/// </summary>
		private const string cBaseBucket = "example-fitness-bucket";

		private AmazonS3Client mS3Client;

		public AmazonService ()
		{
			// The keys come from the AWS settings (AWS_ACCESS_KEY_ID, AWS_SECRET_ACCESS_KEY), not
			// from the app.
			mS3Client = new AmazonS3Client ();
		}

		/// <summary>
		/// Success receives every object under the prefix, gathered across all pages; both
		/// callbacks run on the main thread.
		/// </summary>
		public void ListBucketFiles(string prefix, Action<List<S3Object>> successCallback, Action<int, string> errorCallback)
		{
			Console.WriteLine ("[AMAZON] Listing bucket with prefix: " + prefix);

			ListBucketFilesInternal (prefix, (response) => {
				Console.WriteLine ("[AMAZON] Bucket list complete with status: " + (response.Success == false ? "failure" : "success"));

				if (response.Success)
				{
					if (successCallback != null)
					{
						successCallback(response.Content);
					}
				}
				else
				{
					if (errorCallback != null)
					{
						errorCallback(response.ErrorCode, response.ErrorMessage);
					}
				}
			});
		}

		public void UploadFile(string localFileName, string remoteKey, Action successCallback, Action<int, string> errorCallback)
		{
			Console.WriteLine ("[AMAZON] Uploading file: " + remoteKey);
		
			UploadFileInternal(localFileName, remoteKey, (response) => {
				Console.WriteLine ("[AMAZON] Upload complete with status: " + (response.Success == false ? "failure" : "success"));

				if (response.Success)
				{
					if (successCallback != null)
					{
						successCallback();
					}
				}
				else
				{
					if (errorCallback != null)
					{
						errorCallback(response.ErrorCode, response.ErrorMessage);
					}
				}
			});
		}

		public void DownloadFile(string remoteKey, string localFilename, Action successCallback, Action<int, string> errorCallback)
		{
			Console.WriteLine ("[AMAZON] Downloading file: " + remoteKey);
			
			DownloadFileInternal(remoteKey, localFilename, (response) => {
				Console.WriteLine ("[AMAZON] Download complete with status: " + (response.Success == false ? "failure" : "success"));

				if (response.Success)
				{
					if (successCallback != null)
					{
						successCallback();
					}
				}
				else
				{
					if (errorCallback != null)
					{
						errorCallback(response.ErrorCode, response.ErrorMessage);
					}
				}
			});
		}

		/// <summary>
		/// Builds a presigned GET URL by signing locally, with no network round trip; it stays
		/// valid for one day from now.
		/// </summary>
		public string GetFileUrl(string remoteKey)
		{
			var request = new GetPreSignedUrlRequest { BucketName = cBaseBucket, Key = remoteKey, Expires = DateTime.Now.AddDays(1) };
			// An endpoint set by the SDK's settings keeps its scheme; the request defaults to https.
			if (mS3Client.Config.ServiceURL != null && mS3Client.Config.ServiceURL.StartsWith("http:"))
			{
				request.Protocol = Protocol.HTTP;
			}
			return mS3Client.GetPreSignedURL(request);
		}

		#region private methods

		private void DownloadFileInternal(string remoteKey, string localFilename, Action<S3Response<Object>> completeCallback)
		{
			// Created outside the task and filled inside it; both the success path and the
			// AmazonS3Exception path return this same object.
			S3Response<Object> bucketResponse = new S3Response<Object>();
			string localFileCopy = String.Copy (localFilename);
			string remoteKeyCopy = String.Copy (remoteKey);

			System.Threading.Tasks.Task.Run<S3Response<Object>>(() =>
				{
					try
					{
						GetObjectRequest request = new GetObjectRequest
						{
							BucketName = cBaseBucket,
							Key = remoteKeyCopy
						};

						using (GetObjectResponse response = mS3Client.GetObject(request))
						{
							// Writes the body stream to the local path; the using block disposes
							// the response and its stream afterwards.
							response.WriteResponseStreamToFile(localFileCopy);
							bucketResponse.Success = true;
							bucketResponse.ErrorCode = 0;
							bucketResponse.ErrorMessage = String.Empty;
						}

						return bucketResponse;
					}
					catch (AmazonS3Exception e)
					{
						Console.WriteLine(e.Message);
						bucketResponse.Content = null;
						bucketResponse.Success = false;
						bucketResponse.ErrorCode = 0;
						bucketResponse.ErrorMessage = e.Message;

						return bucketResponse;
					}
					catch
					{
						// Any other exception yields the generic default message, so its own text
						// does not reach the caller.
						return S3Response<object>.GetDefaultFailResponse(String.Empty);	
					}
				}).ContinueWith((task) =>
				{
					// The continuation can run on a pool thread, and RunOnMainThread moves the
					// callback to the main thread so callers can touch UI. IsFaulted is checked
					// first because task.Result would rethrow if the task had faulted.
					Util.GetThreadDelegate().RunOnMainThread(() =>
					{
						if (!task.IsFaulted)
						{
							completeCallback (task.Result);
						}
						else
						{
							completeCallback(S3Response<object>.GetDefaultFailResponse(String.Empty));
						}
					});
				});
		}


		private void UploadFileInternal(string localFilename, string remoteKey, Action<S3Response<Object>> completeCallback)
		{
			S3Response<Object> bucketResponse = new S3Response<Object>();
			string localFileCopy = String.Copy (localFilename);
			string remoteKeyCopy = String.Copy (remoteKey);

			System.Threading.Tasks.Task.Run<S3Response<Object>>(() => {
				try
				{
					PutObjectRequest request = new PutObjectRequest
					{
						BucketName = cBaseBucket,
						FilePath   = localFileCopy,
						Key        = remoteKeyCopy
					};
					
					// The PutObject response is discarded; reaching the next statement without an
					// exception counts as success.
					mS3Client.PutObject(request);
					{
						bucketResponse.Success = true;
						bucketResponse.ErrorCode = 0;
						bucketResponse.ErrorMessage = String.Empty;
					
						return bucketResponse;
					}
				}
				catch (AmazonS3Exception e)
				{
					Console.WriteLine(e.Message);
					bucketResponse.Content = null;
					bucketResponse.Success = false;
					bucketResponse.ErrorCode = 0;
					bucketResponse.ErrorMessage = e.Message;

					return bucketResponse;
				}
				catch (Exception e2)
				{
					// Unlike the download and list paths, other exceptions keep their message
					// here; an empty message still falls back to the default text.
					return S3Response<object>.GetDefaultFailResponse(e2.Message);
				}
			}).ContinueWith((task) =>
			{
				Util.GetThreadDelegate().RunOnMainThread(() =>
				{
					if (!task.IsFaulted)
					{
						completeCallback (task.Result);
					}
					else
					{
						completeCallback(S3Response<object>.GetDefaultFailResponse(String.Empty));
					}
				});
			});
		}

		private void ListBucketFilesInternal(string prefix, Action<S3Response<List<S3Object>>> completeCallback)
		{
			S3Response<List<S3Object>> bucketResponse = new S3Response<List<S3Object>>();
			string prefixCopy = String.Copy (prefix);

			System.Threading.Tasks.Task.Run<S3Response<List<S3Object>>>(() => {
				try
				{
					ListObjectsRequest request = new ListObjectsRequest
					{
						BucketName = cBaseBucket,
						MaxKeys = 20,
						Prefix = prefixCopy
					};

					bucketResponse.Content = new List<S3Object>();

					do {
						ListObjectsResponse response = mS3Client.ListObjects (request); {
							foreach (S3Object fileObj in response.S3Objects) {
								bucketResponse.Content.Add (fileObj);
							}

							if (response.IsTruncated) {
								// The marker makes the next call resume where this page ended, and
								// setting request to null is the loop's stop signal.
								request.Marker = response.NextMarker;
							} else {
								request = null;
							}
						}
					} while (request != null);


					bucketResponse.Success = true;
					bucketResponse.ErrorCode = 0;
					bucketResponse.ErrorMessage = String.Empty;

					return bucketResponse;
				}
				catch (AmazonS3Exception e)
				{
					Console.WriteLine(e.Message);
					// A failed listing drops any pages already gathered, and Content is null on
					// every failure path.
					bucketResponse.Content = null;
					bucketResponse.Success = false;
					bucketResponse.ErrorCode = 0;
					bucketResponse.ErrorMessage = e.Message;

					return bucketResponse;
				}
				catch
				{
					return S3Response<List<S3Object>>.GetDefaultFailResponse(String.Empty);	
				}
			}).ContinueWith((task) =>
			{
				Util.GetThreadDelegate().RunOnMainThread(() =>
				{
					if (!task.IsFaulted)
					{
						completeCallback (task.Result);
					}
					else
					{
						completeCallback(S3Response<List<S3Object>>.GetDefaultFailResponse(String.Empty));
					}
				});
			});
		}

		#endregion

		#region helper classes

		/// <summary>
		/// The result envelope handed to the completion callbacks. Only listing sets Content;
		/// upload and download leave it at its default.
		/// </summary>
		public class S3Response<T>
		{
			public S3Response() { }
			public T Content { get; set; }
			public bool Success { get; set; }
			public int ErrorCode { get; set; }
			public string ErrorMessage { get; set; }

			public static S3Response<T> GetDefaultFailResponse(string errorMessage = "")
			{
				S3Response<T> response = new S3Response<T> ();
				response.Content = default (T);
				response.Success = false;
				response.ErrorCode = 0;
				// A null or empty message is replaced with a fixed generic text, so ErrorMessage
				// is never empty on this path.
				response.ErrorMessage = string.IsNullOrEmpty (errorMessage) ? "An unknown error occured while processing the response." : errorMessage;

				return response;
			}
		}

		#endregion
	}
}
