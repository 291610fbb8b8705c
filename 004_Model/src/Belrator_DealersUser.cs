/*
 * Holds one user record as plain data: sixteen string properties, each backed by a field that
 * starts as "". No property returns null until a caller assigns null. Getters and setters store
 * and return values unchanged. Values such as Deleted, IsStop and loginset are plain text, and the
 * code here gives them no meaning or allowed range.
 */
namespace Model
{
	public class Belrator_DealersUser
	{
		private string _num = "";

		private string _stypeid_ = "";

		private string _loginid = "";

		private string _loginname = "";

		private string _typeid_ = "";

		/// <summary>
		/// Held exactly as given; PassWord returns whatever was last assigned, with no change on
		/// the way in or out.
		/// </summary>
		private string _password = "";

		private string _etypeid_ = "";

		private string _efullname = "";

		private string _deleted = "";

		private string _loginset = "";

		private string _IsStop = "";

		private string _sysid = "";

		/// <summary>
		/// Btypeid, Btypename and BTypePriceType are separate fields; setting one does not update
		/// the others.
		/// </summary>
		private string _Btypeid = "";

		private string _Btypename = "";

		private string _BTypePriceType = "";

		private string _xiwamaxtime = "";


		public string BTypePriceType
		{
			get
			{
				return this._BTypePriceType;
			}
			set
			{
				this._BTypePriceType = value;
			}
		}

		public string Btypename
		{
			get
			{
				return this._Btypename;
			}
			set
			{
				this._Btypename = value;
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

		public string IsStop
		{
			get
			{
				return this._IsStop;
			}
			set
			{
				this._IsStop = value;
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

		public string loginset
		{
			get
			{
				return this._loginset;
			}
			set
			{
				this._loginset = value;
			}
		}

		public string Deleted
		{
			get
			{
				return this._deleted;
			}
			set
			{
				this._deleted = value;
			}
		}

		/// <summary>
		/// Num is a string here and starts as "", while the detail-line types use an int Num.
		/// </summary>
		public string Num
		{
			get
			{
				return this._num;
			}
			set
			{
				this._num = value;
			}
		}

		public string SysID
		{
			get
			{
				return this._sysid;
			}
			set
			{
				this._sysid = value;
			}
		}

		public string STypeID_
		{
			get
			{
				return this._stypeid_;
			}
			set
			{
				this._stypeid_ = value;
			}
		}

		public string LoginId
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

		public string LoginName
		{
			get
			{
				return this._loginname;
			}
			set
			{
				this._loginname = value;
			}
		}

		public string TypeID_
		{
			get
			{
				return this._typeid_;
			}
			set
			{
				this._typeid_ = value;
			}
		}

		public string PassWord
		{
			get
			{
				return this._password;
			}
			set
			{
				this._password = value;
			}
		}

		public string ETypeID_
		{
			get
			{
				return this._etypeid_;
			}
			set
			{
				this._etypeid_ = value;
			}
		}

		public string EFullName
		{
			get
			{
				return this._efullname;
			}
			set
			{
				this._efullname = value;
			}
		}
	}
}
