using System;
using System.Net.Http;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace  fitness_core
{
	public static class HttpContentExtensions
	{
		/// <summary>
		/// The returned task finishes after the stream is closed, and fails as the copy fails; a
		/// partly written file is then deleted.
		/// </summary>
		public static Task ReadAsFileAsync(this HttpContent content, string filePath, bool overwrite)
		{
			string fullPath = Path.GetFullPath(filePath);
			// The existence check uses filePath as given, and the full path appears only in the
			// error message.
			if (!overwrite && File.Exists(filePath))
			{
				throw new InvalidOperationException(string.Format("File {0} already exists.", fullPath));
			}

			Stream fileStream = null;
			try
			{
				fileStream = Util.GetWriteStream(filePath);
				return content.CopyToAsync(fileStream).ContinueWith(
					copyTask =>
					{
						fileStream.Close();
						if (copyTask.IsFaulted)
						{
							File.Delete(filePath);
						}
						return copyTask;
					}).Unwrap();
			}
			catch
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}

				throw;
			}
		}
	}
}
