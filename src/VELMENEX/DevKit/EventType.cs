namespace VELMENEX.DevKit
{

	/// <summary>
	/// 事件类型
	/// </summary>
	/// @version 1.18
	public enum EventType
	{
		/// <summary>
		/// 点击
		/// </summary>
		/// @version 1.18
		点击,

		/// <summary>
		/// 关闭
		/// </summary>
		/// @version 1.18
		关闭,

		/// <summary>
		/// 曝光
		/// </summary>
		/// @version 1.18
		曝光,

		/// <summary>
		/// 没有广告
		/// </summary>
		/// @version 1.18
		没有广告,

		/// <summary>
		/// 发放奖励
		/// </summary>
		/// @version 1.18
		发放奖励,

		/// <summary>
		/// 不发奖励
		/// </summary>
		/// @version 1.18
		不发奖励,

		/// <summary>
		/// 成功
		/// </summary>
		/// @version 1.18
		成功,

		/// <summary>
		/// 失败
		/// </summary>
		/// @version 1.18
		失败,

		/// <summary>
		/// 错误
		/// </summary>
		/// @version 1.18
		错误,

		/// <summary>
		/// 取消
		/// </summary>
		/// @version 1.18
		取消, 

		/// <summary>
		/// 结束
		/// </summary>
		/// @version 1.18
		结束,

		/// <summary>
		/// 统计
		/// </summary>
		/// @version 1.18
		统计,

	}

}
