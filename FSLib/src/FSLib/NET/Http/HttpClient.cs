using System.Net;

namespace FSLib.NET.Http
{
	/// <summary> HTTP 客户端 </summary>
	public class HttpClient
	{
		/// <summary> 下载文件到本地, 失败时抛出异常 </summary>
		public void DownloadFile(string url, string fileName)
		{
			using (WebClient wc = new WebClient())
			{
				wc.DownloadFile(url, fileName);
			}
		}
	}
}
