using System;
using Microsoft.SqlServer.Management.Trace;
using Microsoft.SqlServer.Management.Common;
using System.ComponentModel;

namespace MyCode
{
	/// <summary>
	/// This the main class used for tracing a server.
	/// It connects to the server and starts tracing.
	/// It builds a BackgroundWorker thread to do the tracing.
	/// </summary>
	public class Tracer
	{
		/// <summary>
		/// Subscribers receive the details of each traced statement through this event.
		/// </summary>
		public event TraceEventHandler TraceUpdated;

		/// <summary>
		/// Signals failures that happen on the background worker rather than on the caller's
		/// thread.
		/// </summary>
		public event System.EventHandler BackgroundError;

		public string TRACEFILE;

		/// <summary>
		/// Tracing runs on this worker so the caller is not blocked while the server is watched.
		/// </summary>
		private System.ComponentModel.BackgroundWorker	bw				= null;
		private Microsoft.SqlServer.Management.Trace.TraceServer server	= null;

		private bool		_usesNTUserName;
		private string		_NTUserName;
		private bool		_usesDatabaseName;
		private string		_DatabaseName;
		private bool		_usesBatch;
		/// <summary>
		/// With integrated security the Windows login is used, so the user name and password apply
		/// only to password login.
		/// </summary>
		private bool		_usesIntegratedSecurity;
		private string		_UserName;
		private string		_Password;

		public Tracer(string Servername)
		{
		}

		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}

		private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
		}

		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
		}

		private bool Connect()
		{
			return false;
		}

		private void ConfigureTracing()
		{
		}

		///<Summary>
		///Connects to the server and starts monitoring.
		///</Summary>
		public void Start()
		{
		}

		public void Stop()
		{
		}

		public bool UsesNTUserName
		{
			get { return true; }
			set { }
		}

		public string NTUserName
		{
			get { return null; }
			set { }
		}
		public bool UsesBatch
		{
			get { return true; }
			set { }
		}
		public bool UsesIntegratedSecurity
		{
			get { return true; }
			set { }
		}
		public string UserName
		{
			get { return null; }
			set { }
		}
		public string Password
		{
			get { return null; }
			set { }
		}
	}
}
