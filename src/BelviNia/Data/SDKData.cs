namespace BelviNia.Data
{
	/// <summary>
	/// SDKData 中包含SDK中所需要用到的各种参数，更换APK包和App时，该文件需要修改 
	/// </summary>
	public static class SDKData
	{
		/// <summary>
		/// 游戏名
		/// </summary>
		public const string AppName = "我爱猜诗词";

		/// <summary>
		/// 渠道ID
		/// </summary>
		public const string ChannelId = "jiuyou";

	}
}
