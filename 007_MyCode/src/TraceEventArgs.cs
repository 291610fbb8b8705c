using System;

namespace MyCode
{
	public class TraceEventArgs : EventArgs
	{
		private TraceData _EventTraceData;
	
		/// <summary>
		/// Trace data for the event that occurred.
		/// </summary>
		public TraceData EventTraceData
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Carries one statement's TraceData to TraceUpdated subscribers.
		/// </summary>
		public TraceEventArgs(TraceData td)
		{
		}
	}
}
