/*
 * Declares a plain data class with one string-typed property per trace event column, such as
 * database, application, login names, resource counters, process ids and start and end times.
 * Every value, counters and times included, is typed as text, and the class has only a
 * parameterless constructor.
 */
namespace MyCode
{
	public class TraceData
	{
		private string _DatabaseName;

		public string DatabaseName
		{
			get { return null; }
			set { }
		}
		private string _EventClass;
		public string EventClass
		{
			get { return null; }
			set { }
		}
		private string _TextData;
		public string TextData
		{
			get { return null; }
			set { }
		}
		private string _ApplicationName;
		public string ApplicationName
		{
			get { return null; }
			set { }
		}
		private string _NTUserName;
		public string NTUserName
		{
			get { return null; }
			set { }
		}
		private string _LoginName;
		public string LoginName
		{
			get { return null; }
			set { }
		}
		/// <summary>
		/// CPU, Reads, Writes and Duration are strings rather than numbers, so any arithmetic or
		/// comparison by size needs parsing first.
		/// </summary>
		private string _CPU;
		public string CPU
		{
			get { return null; }
			set { }
		}
		private string _Reads;
		public string Reads
		{
			get { return null; }
			set { }
		}
		private string _Writes;
		public string Writes
		{
			get { return null; }
			set { }
		}
		private string _Duration;
		public string Duration
		{
			get { return null; }
			set { }
		}
		private string _ClientProcessID;
		public string ClientProcessID
		{
			get { return null; }
			set { }
		}
		private string _SPID;
		public string SPID
		{
			get { return null; }
			set { }
		}
		/// <summary>
		/// StartTime and EndTime are strings too, so sorting on them compares text, not times.
		/// </summary>
		private string _StartTime;
		public string StartTime
		{
			get { return null; }
			set { }
		}
		private string _EndTime;
		public string EndTime
		{
			get { return null; }
			set { }
		}

		public TraceData()
		{
		}
	}
}
