/*
 * Holds one record of Btypeid, Lodeid, MonSignNum, loginid, Date, Deleted, xiwamaxtime and Num
 * values, all strings that are stored and returned unchanged.
 */
namespace Model
{
	public class Belrator_BtypeCusLode
	{
		private string _Btypeid = "";

		private string _Lodeid = "";

		private string _MonSignNum = "";

		private string _loginid = "";

		private string _Date = "";

		private string _xiwamaxtime = "";

		private string _Deleted = "";

		/// <summary>
		/// The only field with no initializer, so Num reads null on a new object while every other
		/// property reads "". A caller using Num as a count must check for null first.
		/// </summary>
		private string _num;

		public string Num
		{
			get
			{
				return _num;
			}
			set
			{
				_num=value;
			}
		}
		public string Btypeid
		{
			get
			{
				return this._Btypeid;
			}
			set
			{
				this._Btypeid = value;
			}
		}

		public string Lodeid
		{
			get
			{
				return this._Lodeid;
			}
			set
			{
				this._Lodeid = value;
			}
		}

		public string Deleted
		{
			get
			{
				return this._Deleted;
			}
			set
			{
				this._Deleted = value;
			}
		}

		public string loginid
		{
			get
			{
				return this._loginid;
			}
			set
			{
				this._loginid = value;
			}
		}

		public string MonSignNum
		{
			get
			{
				return this._MonSignNum;
			}
			set
			{
				this._MonSignNum = value;
			}
		}

		public string Date
		{
			get
			{
				return this._Date;
			}
			set
			{
				this._Date = value;
			}
		}

		public string xiwamaxtime
		{
			get
			{
				return _xiwamaxtime;
			}
			set
			{
				_xiwamaxtime=value;
			}
		}
	}
}
