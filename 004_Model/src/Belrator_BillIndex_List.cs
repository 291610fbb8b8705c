/*
 * Holds one detail line of a bill as a plain data object, and every property stores and returns
 * its value unchanged. The line is linked to its header only by the BillNumberID text a caller
 * copies in, and nothing here enforces that link. Defaults come from field initializers, not a
 * constructor. Most text fields start as "", two start as numeric text, and three fields plus the
 * four source auto-properties start as null. Num is the one int and starts at 0.
 */
namespace Model
{
	/// <summary>
	/// Quantities, prices and discounts such as PDAQty, PDAPrice, PDADiscount, PDADistPrice,
	/// StockQty and PackQty are text. Arithmetic on them needs parsing, and their default "" does
	/// not parse as a number.
	/// </summary>
	public class Belrator_BillIndex_List
	{
        private string _detailrowid = "";

		private string _ColorID = "";

		private string _ColorName = "";

		private string _SizeID = "";

		private string _SizeName = "";

		private string _usedType = "";

		private string _ptypeid_ = "";

		private string _ptypename = "";

		private string _ktypeid_ = "";

		private string _ktypeid2_ = "";

		private string _unitid_ = "";

		private string _uintnum = "";

		private string _uintname = "";

		private string _uintrate = "";

		private string _pdaqty = "";

		private string _pdaprice = "";

		private string _pdadiscount = "";

		private string _pdadistprice = "";

		private string _goodsorder = string.Empty;

		private string _goodsnumber = "";

		private string _producedate = "";

		private string _validdate = "";

		private string _serial = "";

		private string _ParBarcode = "";

		private string _PackQty = "";

		private string _PreferenTotal = "";

		private string _StockQty = "";

		private string _comment = "";

		/// <summary>
		/// No initializer, so DistTotal reads null on a new line while PreferenTotal reads "". A
		/// null check and an empty check give different answers for these two.
		/// </summary>
		private string _DistTotal;

		/// <summary>
		/// An int, while Num on Belrator_BillIndex is a string, so values cannot be copied across
		/// without conversion. It starts at 0.
		/// </summary>
		private int _num;

		/// <summary>
		/// _stypeid_ and _billnumberid also lack initializers, so STypeID_ and BillNumberID return
		/// null on a new line.
		/// </summary>
		private string _stypeid_;

		private string _billnumberid;

		private string stockuniqueid = string.Empty;

		private string _detailType = string.Empty;

		private string _orderID = string.Empty;

        /// <summary>
        /// Starts at "1", and SourceQty at "0". These are the only fields here with numeric text by
        /// default, so on a new line they parse as numbers while the other quantity fields do not.
        /// </summary>
        private string _vipDiscount = "1";
        private string _sourceQty = "0";

        public string SourceQty
        {
            get
            {
                return this._sourceQty;
            }
            set
            {
                this._sourceQty = value;
            }
        }
		public string StockQty
		{
			get
			{
				return this._StockQty;
			}
			set
			{
				this._StockQty = value;
			}
		}

		public string UsedType
		{
			get
			{
				return this._usedType;
			}
			set
			{
				this._usedType = value;
			}
		}

		public string DistTotal
		{
			get
			{
				return this._DistTotal;
			}
			set
			{
				this._DistTotal = value;
			}
		}

		public string PreferenTotal
		{
			get
			{
				return this._PreferenTotal;
			}
			set
			{
				this._PreferenTotal = value;
			}
		}

		public string PackQty
		{
			get
			{
				return this._PackQty;
			}
			set
			{
				this._PackQty = value;
			}
		}

		public string ParBarcode
		{
			get
			{
				return this._ParBarcode;
			}
			set
			{
				this._ParBarcode = value;
			}
		}

		public string Stockuniqueid
		{
			get
			{
				return this.stockuniqueid;
			}
			set
			{
				this.stockuniqueid = value;
			}
		}

		public string SizeID
		{
			get
			{
				return this._SizeID;
			}
			set
			{
				this._SizeID = value;
			}
		}

		public string ColorID
		{
			get
			{
				return this._ColorID;
			}
			set
			{
				this._ColorID = value;
			}
		}

		public string ColorName
		{
			get
			{
				return this._ColorName;
			}
			set
			{
				this._ColorName = value;
			}
		}

		public string SizeName
		{
			get
			{
				return this._SizeName;
			}
			set
			{
				this._SizeName = value;
			}
		}

		public int Num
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

		public string DetailType_
		{
			get
			{
				return this._detailType;
			}
			set
			{
				this._detailType = value;
			}
		}

        /// <summary>
        /// Ties the line to a header only by equal text. The line holds no Belrator_BillIndex
        /// reference, and nothing checks that such a header exists.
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

		public string DetailRowID
		{
			get
			{
				return this._detailrowid;
			}
			set
			{
				this._detailrowid = value;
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

		public string PTypeID_
		{
			get
			{
				return this._ptypeid_;
			}
			set
			{
				this._ptypeid_ = value;
			}
		}

		public string PTypeName
		{
			get
			{
				return this._ptypename;
			}
			set
			{
				this._ptypename = value;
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

		public string UnitID_
		{
			get
			{
				return this._unitid_;
			}
			set
			{
				this._unitid_ = value;
			}
		}

		public string UintNum
		{
			get
			{
				return this._uintnum;
			}
			set
			{
				this._uintnum = value;
			}
		}

		public string UintName
		{
			get
			{
				return this._uintname;
			}
			set
			{
				this._uintname = value;
			}
		}

		public string UintRate
		{
			get
			{
				return this._uintrate;
			}
			set
			{
				this._uintrate = value;
			}
		}

		public string PDAQty
		{
			get
			{
				return this._pdaqty;
			}
			set
			{
				this._pdaqty = value;
			}
		}

		public string PDAPrice
		{
			get
			{
				return this._pdaprice;
			}
			set
			{
				this._pdaprice = value;
			}
		}

		public string PDADiscount
		{
			get
			{
				return this._pdadiscount;
			}
			set
			{
				this._pdadiscount = value;
			}
		}

		public string PDADistPrice
		{
			get
			{
				return this._pdadistprice;
			}
			set
			{
				this._pdadistprice = value;
			}
		}

		public string GoodSorder
		{
			get
			{
				return this._goodsorder;
			}
			set
			{
				this._goodsorder = value;
			}
		}

		public string GoodsNumber
		{
			get
			{
				return this._goodsnumber;
			}
			set
			{
				this._goodsnumber = value;
			}
		}

        public string ProduceDate
		{
			get
			{
				return this._producedate;
			}
			set
			{
				this._producedate = value;
			}
		}

        public string ValidDate
		{
			get
			{
				return this._validdate;
			}
			set
			{
				this._validdate = value;
			}
		}

		public string Serial
		{
			get
			{
				return this._serial;
			}
			set
			{
				this._serial = value;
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
        public string OrderID
        {
            get
            {
                return _orderID;
            }
            set
            {
                _orderID=value;
            }
        }

		public string VipDiscount
		{
			get
			{
				return this._vipDiscount;
			}
			set
			{
				this._vipDiscount = value;
			}
		}
		#region /// <sonmmary>引占单据用的</sonmmary>
		/// <summary>
		/// Neither an initializer nor a constructor sets these four auto-properties, so each starts
		/// null. The order pair and the notice pair are independent, and nothing here requires both
		/// to be filled.
		/// </summary>
		public string SourceOrderBillID
		{
			get;
			set;
		}

		public string SourceOrderDlyOrder
		{
			get;
			set;
		}

		public string SourceNoticeBillID
		{
			get;
			set;
		}

		public string SourceNoticeDlyOrder
		{
			get;
			set;
		}
		#endregion
	}
}
