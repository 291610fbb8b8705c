/*
 * Holds one entry of named string values (SysID, TypeClass, TypeName, FullName, TypeValues,
 * Comment, xiwamaxtime) plus an int SysValues, all stored and returned unchanged.
 */
namespace Model
{
	public class Belrator_DealersSysData
	{
		private string _sysid = "";

		private string _typeclass = "";

		/// <summary>
		/// SysValues is the only int field and starts at 0. A new entry therefore cannot be told
		/// apart from one whose SysValues was set to 0, while the text fields start as "".
		/// </summary>
		private int _sysvalues;

		private string _typename = "";

		private string _fullname = "";

		private string _typevalues = "";

		private string _comment = "";

		private string _xiwamaxtime = "";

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

		public string TypeClass
		{
			get
			{
				return this._typeclass;
			}
			set
			{
				this._typeclass = value;
			}
		}

		public int SysValues
		{
			get
			{
				return this._sysvalues;
			}
			set
			{
				this._sysvalues = value;
			}
		}

		public string TypeName
		{
			get
			{
				return this._typename;
			}
			set
			{
				this._typename = value;
			}
		}

		public string FullName
		{
			get
			{
				return this._fullname;
			}
			set
			{
				this._fullname = value;
			}
		}

		public string TypeValues
		{
			get
			{
				return this._typevalues;
			}
			set
			{
				this._typevalues = value;
			}
		}

		public string Comment
		{
			get
			{
				return this._comment;
			}
			set
			{
				this._comment = value;
			}
		}
	}
}
