/*
 * Holds one record of UserCode, FullName, Comment, ETypeId, Date, xiwamaxtime and Num as strings,
 * stored and returned unchanged.
 */
namespace Model
{
	public class Belrator_BtypeLode
	{
		private string _UserCode = "";

		private string _FullName = "";

		private string _Comment = "";

		private string _ETypeId = "";

		private string _Date = "";

		private string _xiwamaxtime = "";

		/// <summary>
		/// Has no initializer, so unlike its neighbours Num is null until assigned.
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
		public string FullName
		{
			get
			{
				return this._FullName;
			}
			set
			{
				this._FullName = value;
			}
		}

		public string Comment
		{
			get
			{
				return this._Comment;
			}
			set
			{
				this._Comment = value;
			}
		}

		public string ETypeId
		{
			get
			{
				return this._ETypeId;
			}
			set
			{
				this._ETypeId = value;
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

		public string UserCode
		{
			get
			{
				return this._UserCode;
			}
			set
			{
				this._UserCode = value;
			}
		}
	}
}
