using System;
using System.Net;
using System.Threading;
using System.Collections.Generic;

namespace fitness_core
{
	/// <summary>
	/// A service that fetches remote files and writes them to the disk and provides information on where
	/// the locally stored files live.
	/// </summary>
	public interface IAssetService 
	{
		/// <summary>
		/// Downloads one file to localPath. Completion and errors arrive through the callbacks.
		/// </summary>
		void PullAsset (string assetUrl, 
			string localPath,
			Action complete, 
			Action<HttpStatusCode, string> errorCallback,
			CancellationToken cancellationToken);

		/// <summary>
		/// fileComplete fires per file, complete fires once at the end.
		/// </summary>
		void PullAssets (List<string> assetNames,
			Action<string> fileComplete, 	
			Action complete,
			Action<HttpStatusCode, string> errorCallback,
			CancellationToken cancellationToken);

		/// <summary>
		/// Moves the named asset ahead in the download order.
		/// </summary>
		void PrioritizeAsset(string assetName);

		string LocalDirectory { get; }
	}
}
