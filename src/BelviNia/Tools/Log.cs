using System;
using UnityEngine;

namespace BelviNia.Tools
{
	/// <summary>
	/// 保存单条debug日志
	/// </summary> 
	public struct LogData {
		/// <summary>
		/// 时间
		/// </summary>
		public string time;
		/// <summary>
		/// 日志类型
		/// </summary>
		public string type;
		/// <summary>
		/// 日志内容
		/// </summary>
		public string message;
		/// <summary>
		/// 调用堆栈
		/// </summary>
		public string stackTrace;
	}

	/// <summary>
	/// Values are explicit, so reordering members keeps each number unchanged.
	/// </summary>
	public enum DebugType
	{
		Debugger = 0, // 调试
		Testing = 1, // 测试
		Environment = 2, // 运行环境
		Memory = 3, // 手机内存
		System = 4, // 操作系统类型
		Screen = 5, // 手机屏幕尺寸
		Quality = 6, // 图像质量级别
	}
}
