/*
 * Holds the header of one card bill as a plain data object whose properties store and return
 * values unchanged. All defaults come from field initializers, which run for each new object
 * before any caller code; there is no constructor. Every string field has an initializer, so reads
 * return "" or a fixed default until a caller assigns something else. The login date is the one
 * computed value, taken from the local clock when the object is created.
 */
using System;

namespace Model
{
	/// <summary>
	/// Card bill header. It has the same defaults as Belrator_BillIndex, but LoginDate is a
	/// DateTime rather than a string, and sumQty and sumTotal use lower-case names, so mapping
	/// between the two needs care. It also has BillTypeID, which the bill header lacks.
	/// </summary>
	public class Belrator_CusCard
	{
		/// <summary>
		/// Num is a string here, as on Belrator_BillIndex, while both detail-line types use an int
		/// Num.
		/// </summary>
		private string _num = "";

		private string _billnumberid = "";

		private string _loginid = "";

		private string _billCode = "";

		private string _loginname = "";

		private string _usertypeid = "";

		private string _userfullname = "";

		/// <summary>
		/// ToShortDateString drops the time, and Convert.ToDateTime parses the text back with the
		/// same current culture. The stored value is therefore midnight of the creation day; for
		/// example, a reading of 15:42 gives that day at 00:00. The value is fixed at creation and
		/// does not follow the clock afterwards.
		/// </summary>
		private DateTime _logindate = Convert.ToDateTime(DateTime.Now.ToShortDateString().ToString());

		private string _billdate = "";

		private string _billtype = "";

		/// <summary>
		/// Independent of _billtype; nothing here keeps BillType and BillTypeID in step.
		/// </summary>
		private string _billtypeid = "";

		private string _btypeid_ = "";

		private string _sumQty = "";

		private string _sumTotal = "";

		private string _ktypeid_ = "";

		private string _ktypeid2_ = "";

		private string _etypeid_ = "";

		private string _dtypeid_ = "";

		private string _preferencemoney = "";

		private string _payatypeid_ = "";

		private string _payatypename = "";

		private string _paymoney = "";

		/// <summary>
		/// PriceTrack starts at "0", State at "1" and VipCardID at "-1", the same defaults as
		/// Belrator_BillIndex.
		/// </summary>
		private string _pricetrack = "0";

		private string _comment = "";

		private string _BarterType = "";

		private string _state = "1";

		private string _vipCardID = "-1";

		private string _stypeid = "";

		private string _stypeid2 = "";

		private string _BillCheckID = "";

		private string _BillCheckCode = "";

		/// <summary>
		/// OrderCode is the last field. Unlike Belrator_BillIndex, there are no Explain, PHID,
		/// OrderLink, SourceBillType, PosID, EditBillID, BillImage, IfEditBill or cargo members, so
		/// those values cannot be carried on a card header.
		/// </summary>
		private string _orderCode = string.Empty;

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

		public string BillCheckCode
		{
			get
			{
				return _BillCheckCode;
			}
			set
			{
				_BillCheckCode=value;
			}
		}

		public string BillCheckID
		{
			get
			{
				return _BillCheckID;
			}
			set
			{
				_BillCheckID=value;
			}
		}

		/// <summary>
		/// The lower-case name differs from SumQty on Belrator_BillIndex, so reflection or
		/// name-based mapping will not match the two.
		/// </summary>
		public string sumQty
		{
			get
			{
				return this._sumQty;
			}
			set
			{
				this._sumQty = value;
			}
		}

		public string sumTotal
		{
			get
			{
				return this._sumTotal;
			}
			set
			{
				this._sumTotal = value;
			}
		}

		public string BarterType
		{
			get
			{
				return this._BarterType;
			}
			set
			{
				this._BarterType = value;
			}
		}

		public string Stypeid
		{
			get
			{
				return this._stypeid;
			}
			set
			{
				this._stypeid = value;
			}
		}

		public string Stypeid2
		{
			get
			{
				return this._stypeid2;
			}
			set
			{
				this._stypeid2 = value;
			}
		}

		public string BillNumberID
		{
			get
			{
				return this._billnumberid;
			}
			set
			{
				this._billnumberid = value;
			}
		}

		public string BillCode
		{
			get
			{
				return this._billCode;
			}
			set
			{
				this._billCode = value;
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

		public string UserTypeID
		{
			get
			{
				return this._usertypeid;
			}
			set
			{
				this._usertypeid = value;
			}
		}

		public string UserFullName
		{
			get
			{
				return this._userfullname;
			}
			set
			{
				this._userfullname = value;
			}
		}

		/// <summary>
		/// Returns a DateTime struct, so callers get a copy. The setter keeps any time of day it is
		/// given, because only the default is truncated to midnight.
		/// </summary>
		public DateTime LoginDate
		{
			get
			{
				return this._logindate;
			}
			set
			{
				this._logindate = value;
			}
		}

		public string BillDate
		{
			get
			{
				return this._billdate;
			}
			set
			{
				this._billdate = value;
			}
		}

		public string BillType
		{
			get
			{
				return this._billtype;
			}
			set
			{
				this._billtype = value;
			}
		}

		public string BillTypeID
		{
			get
			{
				return this._billtypeid;
			}
			set
			{
				this._billtypeid = value;
			}
		}

		public string BTypeID_
		{
			get
			{
				return this._btypeid_;
			}
			set
			{
				this._btypeid_ = value;
			}
		}

		public string KTypeID_
		{
			get
			{
				return this._ktypeid_;
			}
			set
			{
				this._ktypeid_ = value;
			}
		}

		public string KTypeID2_
		{
			get
			{
				return this._ktypeid2_;
			}
			set
			{
				this._ktypeid2_ = value;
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

		public string DTypeID_
		{
			get
			{
				return this._dtypeid_;
			}
			set
			{
				this._dtypeid_ = value;
			}
		}

		public string PreferenceMoney
		{
			get
			{
				return this._preferencemoney;
			}
			set
			{
				this._preferencemoney = value;
			}
		}

		public string PayATypeID_
		{
			get
			{
				return this._payatypeid_;
			}
			set
			{
				this._payatypeid_ = value;
			}
		}

		public string PayATypeName
		{
			get
			{
				return this._payatypename;
			}
			set
			{
				this._payatypename = value;
			}
		}

		public string PayMoney
		{
			get
			{
				return this._paymoney;
			}
			set
			{
				this._paymoney = value;
			}
		}

		public string PriceTrack
		{
			get
			{
				return this._pricetrack;
			}
			set
			{
				this._pricetrack = value;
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

		public string State
		{
			get
			{
				return this._state;
			}
			set
			{
				this._state = value;
			}
		}

		public string OrderCode
		{
			get
			{
				return this._orderCode;
			}
			set
			{
				this._orderCode = value;
			}
		}

		public string VipCardID
		{
			get
			{
				return this._vipCardID;
			}
			set
			{
				this._vipCardID = value;
			}
		}
	}
}
