// Stand-in for the ModernHttpClient library: its OkHttp-backed message handler.
using System.Net.Http;

namespace ModernHttpClient
{
	public class OkHttpNetworkHandler : HttpClientHandler
	{
	}
}
