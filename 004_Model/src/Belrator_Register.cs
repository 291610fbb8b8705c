using System;

namespace Model
{
	/// <summary>
	/// 注册信息 (Belrator_Data 的注册字段; Pchardware 为本机的 PCHardWareInfo)
	/// </summary>
	public class Belrator_Register
	{
		/// <summary>
		/// RegisterTime and RegisterEndTime are text. Parse them before comparing them with the
		/// current date.
		/// </summary>
		public string RegisterTime { get; set; }

		public string RegisterEndTime { get; set; }

		public string RegisterUsercount { get; set; }

		public string RegisterHardWareInfo { get; set; }

		public string Type { get; set; }

		public string IsStop { get; set; }

		public string Pchardware { get; set; }

		public string VirtualNAME { get; set; }
	}
}
