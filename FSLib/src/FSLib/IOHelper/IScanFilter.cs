namespace FSLib.IOHelper
{
	/// <summary>
	/// 遍历器使用的文件名过滤器接口
	/// </summary>
	public interface IScanFilter
	{
		/// <summary>
		/// 判断指定的文件名、文件夹名是否符合过滤器规则
		/// </summary>
		/// <param name="name">要判断的文件名、文件夹名</param>
		/// <returns>真：符合规则；假：不符合规则</returns>
		bool IsMatch(string name);
	}
}
