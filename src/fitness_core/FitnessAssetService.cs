/*
 * Downloads named assets from a base URL into a local directory one at a time, taking them from a
 * shared queue. PullAssets replaces the queue and callbacks and starts the chain. Each finished
 * file is reported on the main thread, announced with an ASSET_DOWNLOADED notification and
 * followed by the next download; once the queue is empty, the completion callback runs.
 * PrioritizeAsset moves a name to the front and starts the chain if nothing is in progress. A 404
 * counts as done and moves on, while any other failure or a cancelled token empties the queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;

namespace fitness_core
{
    public class FitnessAssetService : IAssetService
    {
        private List<string> mFileQueue;
        /// <summary>
        /// Name being downloaded, or null or empty when idle; PrioritizeAsset checks it to decide
        /// whether to start a download.
        /// </summary>
        private string mCurrentAsset;
        private string mBaseUrl;
        private string mLocalDir;
        private Action<string> mFileComplete;
        private Action mCompleteCallback;
        private Action<HttpStatusCode, string> mErrorCallback;

        public FitnessAssetService(string baseUrl, string localDir)
        {
            this.mBaseUrl = baseUrl;
            this.mLocalDir = localDir;
            this.mFileQueue = new List<string>();
        }

        public string LocalDirectory
        {
            get
            {
                return this.mLocalDir;
            }
        }

        public void PrioritizeAsset(string assetName)
        {
            // The asset already downloading is not queued again.
            if (this.mCurrentAsset == assetName)
            {
                return;
            }

            if (this.mFileQueue.Contains(assetName))
            {
                this.mFileQueue.Remove(assetName);
            }

            // E.g. queue [a, b, c] and PrioritizeAsset("c") gives [c, a, b].
            this.mFileQueue.Insert(0, assetName);

            if (string.IsNullOrEmpty(this.mCurrentAsset))
            {
                // No token is available here, so a chain started this way uses a default token,
                // which is never cancelled.
                this.DownloadNextFile(default(CancellationToken));
            }
        }

        public void PullAsset(string assetUrl, string localPath, Action completeCallback, Action<HttpStatusCode, string> errorCallback, CancellationToken cancellationToken)
        {
            // An existing file at the path counts as done without any request, so it is never
            // fetched again.
            if (File.Exists(localPath))
            {
                completeCallback();

                return;
            }

            FitnessRestClient.DownloadFile(assetUrl, localPath, (response) =>
            {
                if (response.IsSuccessStatusCode == false)
                {
                    errorCallback(response.StatusCode, response.ReasonPhrase);
                }
                else
                {
                    completeCallback();
                }
            }, (errorMessage) =>
            {
                // Transport errors carry no HTTP status and are reported as
                // default(HttpStatusCode), which is 0, so they never match NotFound.
                errorCallback(default(HttpStatusCode), errorMessage);
            }, cancellationToken);
        }

        private void OnDownloadComplete(CancellationToken cancellationToken)
        {
            // The queue and callbacks are handled on the main thread, so the chain of downloads
            // continues from there.
            Util.GetThreadDelegate().RunOnMainThread(() =>
            {
                if (this.mFileComplete != null)
                {
                    this.mFileComplete(this.mCurrentAsset);
                }

                Util.PostNotification("ASSET_DOWNLOADED", "ASSET_NAME", this.mCurrentAsset);

                // Cleared before DownloadNextFile takes the next name; the same cancellation token
                // is passed along the whole chain.
                this.mCurrentAsset = string.Empty;
                this.DownloadNextFile(cancellationToken);
            });
        }

        private void DownloadNextFile(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                this.mFileQueue.Clear();
                this.mCurrentAsset = string.Empty;
                return;
            }

            if (this.mFileQueue.Count == 0)
            {
                if (this.mCompleteCallback != null)
                {
                    this.mCompleteCallback();
                }
            }
            else
            {
                this.mCurrentAsset = this.mFileQueue[0];
                this.mFileQueue.RemoveAt(0);

                // Only the file name is kept locally, e.g. "img/a/run.png" is fetched from
                // baseUrl/img/a/run.png and saved as localDir/run.png.
                string fileName = Path.GetFileName(this.mCurrentAsset);
                string localPath = this.mLocalDir + "/" + fileName;

                PullAsset(this.mBaseUrl + "/" + this.mCurrentAsset, localPath, () =>
                {
                    this.OnDownloadComplete(cancellationToken);
                },
                    (statusCode, errorMsg) =>
                    {
                        // A file missing on the server is treated like a success, so one absent
                        // asset does not stop the rest.
                        if (statusCode == HttpStatusCode.NotFound)
                        {
                            this.OnDownloadComplete(cancellationToken);
                        }
                        else
                        {
                            Console.WriteLine("Failed to download file: " + this.mCurrentAsset);

                            // Any other failure drops the remaining names, and the completion
                            // callback is not called for this batch.
                            this.mFileQueue.Clear();
                            this.mCurrentAsset = string.Empty;

                            if (this.mErrorCallback != null)
                            {
                                this.mErrorCallback(statusCode, errorMsg);
                            }
                        }
                    }, cancellationToken);
            }
        }

        public void PullAssets(List<string> assetNames, Action<string> fileComplete, Action complete, Action<HttpStatusCode, string> errorCallback, CancellationToken cancellationToken)
        {
            // Copies the given names, so later changes to the caller's list do not affect the
            // queue; any queue already in progress is replaced.
            this.mFileQueue = new List<string>(assetNames);
            this.mFileComplete = fileComplete;
            this.mCompleteCallback = complete;
            this.mErrorCallback = errorCallback;

            this.DownloadNextFile(cancellationToken);
        }
    }
}
