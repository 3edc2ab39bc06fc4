// Stands in for the S3 bucket that AmazonService lists, reads and writes: path-style ListObjects
// (v1), GetObject and PutObject (plain or aws-chunked bodies); signatures are not checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace fitness_server
{
	public class S3Bucket
	{
		public const string cName = "example-fitness-bucket";
		private static readonly XNamespace sNs = "http://s3.amazonaws.com/doc/2006-03-01/";
		private readonly Dictionary<string, byte[]> mObjects;
		private readonly Dictionary<string, DateTime> mModified = new Dictionary<string, DateTime>();

		public S3Bucket(Dictionary<string, byte[]> seed)
		{
			mObjects = seed;
			foreach (string key in seed.Keys)
			{
				mModified[key] = DateTime.UtcNow;
			}
		}

		public int Serve(HttpListenerRequest request, HttpListenerResponse response, string key)
		{
			lock (mObjects)
			{
				if (request.HttpMethod == "PUT" && key.Length > 0)
				{
					mObjects[key] = ReadBody(request);
					mModified[key] = DateTime.UtcNow;
					response.AddHeader("ETag", ETag(mObjects[key]));
					return FitnessServer.Send(response, 200, "", "text/plain");
				}
				// HEAD, DELETE and any other method get 405 here, while S3 answers HEAD with the
				// object's headers and DELETE by removing the object.
				if (request.HttpMethod != "GET")
				{
					return Error(response, 405, "MethodNotAllowed");
				}
				if (key.Length == 0)
				{
					return List(request, response);
				}
				if (!mObjects.ContainsKey(key))
				{
					return Error(response, 404, "NoSuchKey");
				}
				response.AddHeader("ETag", ETag(mObjects[key]));
				response.AddHeader("Last-Modified", mModified[key].ToString("r"));
				return FitnessServer.Send(response, 200, mObjects[key], "application/octet-stream");
			}
		}

		private int List(HttpListenerRequest request, HttpListenerResponse response)
		{
			string prefix = request.QueryString["prefix"] ?? "";
			string marker = request.QueryString["marker"] ?? "";
			// Any max-keys is honoured here, while S3 lists at most 1000 keys per response
			// whatever is asked.
			int maxKeys = int.Parse(request.QueryString["max-keys"] ?? "1000");
			var keys = mObjects.Keys.Where(k => k.StartsWith(prefix) && string.CompareOrdinal(k, marker) > 0)
				.OrderBy(k => k, StringComparer.Ordinal).ToList();
			var result = new XElement(sNs + "ListBucketResult",
				new XElement(sNs + "Name", cName),
				new XElement(sNs + "Prefix", prefix),
				new XElement(sNs + "Marker", marker),
				new XElement(sNs + "MaxKeys", maxKeys),
				new XElement(sNs + "IsTruncated", keys.Count > maxKeys ? "true" : "false"));
			foreach (string key in keys.Take(maxKeys))
			{
				result.Add(new XElement(sNs + "Contents",
					new XElement(sNs + "Key", key),
					new XElement(sNs + "LastModified", mModified[key].ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),
					new XElement(sNs + "ETag", ETag(mObjects[key])),
					new XElement(sNs + "Size", mObjects[key].Length),
					new XElement(sNs + "StorageClass", "STANDARD")));
			}
			if (keys.Count > maxKeys)
			{
				// S3 returns NextMarker only when a delimiter was sent; this stub ignores
				// delimiter and adds NextMarker to every truncated list.
				result.Add(new XElement(sNs + "NextMarker", keys[maxKeys - 1]));
			}
			return FitnessServer.Send(response, 200, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + result, "application/xml");
		}

		private static int Error(HttpListenerResponse response, int status, string code)
		{
			return FitnessServer.Send(response, status, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Error><Code>" + code + "</Code><Message>" + code + "</Message></Error>", "application/xml");
		}

		private static string ETag(byte[] data)
		{
			using (var md5 = MD5.Create())
			{
				return "\"" + BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLowerInvariant() + "\"";
			}
		}

		// aws-chunked bodies are "hex-size[;chunk-signature=...]\r\n" + data + "\r\n" chunks, ending
		// with a 0-size chunk and optional trailers.
		private static byte[] ReadBody(HttpListenerRequest request)
		{
			var buffer = new MemoryStream();
			request.InputStream.CopyTo(buffer);
			byte[] raw = buffer.ToArray();
			if (!(request.Headers["x-amz-content-sha256"] ?? "").StartsWith("STREAMING-"))
			{
				return raw;
			}
			var data = new MemoryStream();
			int pos = 0;
			while (true)
			{
				int eol = pos;
				while (raw[eol] != '\r')
				{
					eol++;
				}
				int size = Convert.ToInt32(Encoding.ASCII.GetString(raw, pos, eol - pos).Split(';')[0].Trim(), 16);
				if (size == 0)
				{
					return data.ToArray();
				}
				data.Write(raw, eol + 2, size);
				pos = eol + 2 + size + 2;
			}
		}
	}
}
