using BelraRio.Documents;
using System.Windows.Media.Animation;

namespace BelraRio.Framework
{
	#region Core 的管理、创建相关
	/// <summary>
	/// 动画内核生成器接口
	/// </summary>
	public interface IAnimationCoreCreator
	{
		/// <summary>
		/// 判断此动画内核生成器是否支持生成一个动画内核
		/// </summary>
		/// <param name="animation"></param>
		/// <returns></returns>
		bool IsSupport(Animation animation);

		/// <summary>
		/// 创建一个动画
		/// </summary>
		/// <param name="animation"></param>
		/// <returns></returns>
		IAnimationCore Create(Animation animation);
	}
	#endregion
}
