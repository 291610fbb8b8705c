/*
 * Holds the header of one bill as a plain data object, and every property stores and returns its
 * value unchanged. Most backing fields have no initializer, so their defaults come from the
 * constructor. It sets nearly all of them to the empty string, gives three of them fixed non-empty
 * text, and stamps the login date from the local clock. Callers fill the properties after
 * construction and read them back. Nothing here ties one property to another, so sums, codes and
 * IDs agree only if the caller keeps them so.
 */
using System;

namespace Model
{
	/// <summary>
	/// Money and quantity values such as SumQty, SumTotal, PayMoney and PreferenceMoney are text. A
	/// caller doing arithmetic must parse them and handle the empty default, since decimal.Parse
	/// throws FormatException on "".
	/// </summary>
	public class Belrator_BillIndex
	{
		/// <summary>
		/// These backing fields have no initializer, but the constructor assigns every one of them,
		/// so each is null only until the constructor body runs.
		/// </summary>
		private string _num;

		private string _billnumberid;

		private string _loginid;

		private string _billCode;

		private string _loginname;

		private string _usertypeid;

		private string _userfullname;

		/// <summary>
		/// Kept as text here, unlike the DateTime LoginDate on Belrator_CusCard. The constructor
		/// fills it in yyyy-MM-dd form.
		/// </summary>
		private string _logindate;

		/// <summary>
		/// Starts empty rather than at today's date, so a bill date exists only if a caller sets
		/// it, independent of LoginDate.
		/// </summary>
		private string _billdate;

		private string _billtype;

		private string _btypeid_;

		private string _sumQty;

		private string _sumTotal;

		private string _BillImage;

		private string _ktypeid_;

		private string _IfEditBill;

		private string _ktypeid2_;

		private string _etypeid_;

		private string _dtypeid_;

		/// <summary>
		/// The second cargo ID and name pair is separate from the first; nothing here copies or
		/// checks one against the other.
		/// </summary>
		private string _CargoID;

		private string _CargoID2;

		private string _CargoName;

		private string _CargoName2;

		private string _preferencemoney;

		private string _payatypeid_;

		private string _payatypename;

		private string _paymoney;

		private string _pricetrack;

		private string _comment;

		private string _BarterType;

		private string _state;

		private string _vipCardID;

		private string _stypeid;

		private string _stypeid2;

		private string _BillCheckID;

		private string _BillCheckCode;
        private string _sourceBillType;
        private string _orderLink;

        private string _orderCode;

        private string _explain;
		private string _phid;

        public string CargoID
        {
            get
            {
                return _CargoID;
            }
            set
            {
                _CargoID = value;
            }
        }

        public string CargoID2
        {
            get
            {
                return _CargoID2;
            }
            set
            {
                _CargoID2 = value;
            }
        }

        public string CargoName
        {
            get
            {
                return _CargoName;
            }
            set
            {
                _CargoName = value;
            }
        }

        public string CargoName2
        {
            get
            {
                return _CargoName2;
            }
            set
            {
                _CargoName2 = value;
            }
        }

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
                _BillCheckCode = value;
            }
        }

        /// <summary>
        /// An auto-property with no named field. The constructor still sets it to "", so a new
        /// object reads empty here rather than null.
        /// </summary>
        public string PosID { get; set; }

        public string IfEditBill
        {
            get
            {
                return this._IfEditBill;
            }
            set
            {
                this._IfEditBill = value;
            }
        }

        public string BillImage
        {
            get
            {
                return _BillImage;
            }
            set
            {
                _BillImage = value;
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
                _BillCheckID = value;
            }
        }

        public string SumQty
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

        public string SumTotal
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

        /// <summary>
        /// Detail lines of type Belrator_BillIndex_List point at a header only by holding equal
        /// text in their own BillNumberID; no object reference exists between them.
        /// </summary>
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

        public string LoginDate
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

        public string Explain
        {
            get
            {
                return this._explain;
            }
            set
            {
                this._explain = value;
            }
        }
		public string PHID
		{
			get
			{
                return _phid;
			}
			set
			{
                _phid=value;
			}
		}
        public string OrderLink
        {
            get
            {
                return _orderLink;
            }
            set
            {
                _orderLink = value;
            }
        }
		public string SourceBillType
		{
			get
			{
				return _sourceBillType;
			}
			set
			{
				_sourceBillType=value;
			}
		}
		/// <summary>
		/// The constructor never assigns this auto-property, unlike every other member. A new
		/// object returns null here until a caller sets it, so comparisons or method calls on it
		/// must allow for null.
		/// </summary>
		public string EditBillID
		{
			get;
			set;
		}
        /// <summary>
        /// None of these assignments reads another field, so their order does not matter; only the
        /// login date is computed.
        /// </summary>
        public Belrator_BillIndex()
        {
			// string.Empty and "" are the same value, so the mixed spellings below give identical
			// defaults.
			_sourceBillType = "";
            _orderLink = "";
			PosID = "";
			_num="";
			_billnumberid="";
			_loginid="";
			_billCode="";
			_loginname="";
			_usertypeid="";
			_userfullname="";
			// The clock is read once, at construction. An object built just before midnight and
			// saved after it keeps the earlier day.
			DateTime dt = DateTime.Now;
			// Formatting to yyyy-MM-dd and parsing back drops the time of day. For example, a
			// reading of 15:42 becomes midnight of that same day. Convert.ToDateTime parses with
			// the current culture's rules.
			dt = Convert.ToDateTime(dt.ToString("yyyy-MM-dd").ToString());
			// Formats the midnight value again, so LoginDate holds only a ten-character string:
			// year, month and day joined by hyphens, with no time part.
			_logindate = dt.ToString("yyyy-MM-dd");
			_billdate="";
			_billtype="";
			_btypeid_="";
			_sumQty="";
			_sumTotal="";
			_BillImage="";
			_ktypeid_="";
			_IfEditBill="";
			_ktypeid2_="";
			_etypeid_="";
			_dtypeid_="";
			_CargoID = string.Empty;
			_CargoID2 = string.Empty;
			_CargoName = string.Empty;
			_CargoName2 = string.Empty;
			_preferencemoney="";
			_payatypeid_="";
			_payatypename="";
			_paymoney="";
			// PriceTrack, State and VipCardID are the only fields given non-empty defaults: "0",
			// "1" and "-1". A check for an unset value with string.IsNullOrEmpty will not treat
			// these three as unset.
			_pricetrack="0";
			_comment="";
			_BarterType="";
			_state="1";
			_vipCardID="-1";
			_stypeid="";
			_stypeid2="";
			_BillCheckID="";
			_BillCheckCode="";
			_orderCode = string.Empty;
            _explain = string.Empty;
			_phid=string.Empty;
        }
    }
}
