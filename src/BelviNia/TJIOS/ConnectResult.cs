namespace BelviNia.TJIOS {
	/// <summary>
	/// 连接结果码
	/// </summary>
	public enum ConnectResult {
		/// <summary>
		/// 连接事件正常
		/// </summary>
		SUCCESS,
		/// <summary>
		/// 连接事件异常
		/// </summary>
		FAIL
	}
}
