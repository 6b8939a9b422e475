using System;

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// 扫描失败事件参数
	/// </summary>
	public class ScanFailureEventArgs
	{
		private string name_;
		private Exception exception_;
		private bool continueRunning_;

		/// <summary>
		/// 初始化 ICSharpCode.SharpZipLib.Core.ScanFailureEventArgs 的新实例
		/// </summary>
		/// <param name="name">出错的名称</param>
		/// <param name="e">发生的异常</param>
		public ScanFailureEventArgs(string name, Exception e)
		{
			name_ = name;
			exception_ = e;
			continueRunning_ = true;
		}

		/// <summary>
		/// 出错的名称
		/// </summary>
		public string Name
		{
			get { return name_; }
		}

		/// <summary>
		/// 发生的异常
		/// </summary>
		public Exception Exception
		{
			get { return exception_; }
		}

		/// <summary>
		/// 是否继续执行
		/// </summary>
		public bool ContinueRunning
		{
			get { return continueRunning_; }
			set { continueRunning_ = value; }
		}
	}
}
