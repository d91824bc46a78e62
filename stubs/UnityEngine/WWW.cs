// Stand-in for UnityEngine's WWW: a real HTTP GET (System.Net.Http), yielded by a coroutine until
// it is done, with its text or error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task<string> m_Request;

		public WWW(string url)
		{
			m_Request = s_Client.GetStringAsync(url);
		}

		public string text { get { return m_Request.IsCompletedSuccessfully ? m_Request.Result : string.Empty; } }

		public string error { get { return m_Request.IsFaulted ? m_Request.Exception.InnerException.Message : null; } }

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}

		internal void Wait()
		{
			((IAsyncResult)m_Request).AsyncWaitHandle.WaitOne();
		}
	}
}
