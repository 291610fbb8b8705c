/*
 * Describes one member card category: its code and name, the discount type and price type it
 * applies, each given as a code plus a display name, and a points rule code. Every value is a
 * string that starts empty and is stored unchanged.
 */
using System;

namespace Model
{
    /// <summary>
    ///  会员档案类别
    /// </summary>
    public class Belrator_VipCardType
    {


        /// <summary>
        /// Key that Belrator_VipCardInfo.VipTypeID refers to.
        /// </summary>
        private String _VipTypeID = "";
        /// <summary>
        /// 会员类型编码
        /// </summary>
        public String VipTypeID
        {
            get { return _VipTypeID; }
            set { _VipTypeID = value; }
        }


        private String _VipCardName = "";
        /// <summary>
        /// 会员类型名称
        /// </summary>
        public String VipCardName
        {
            get { return _VipCardName; }
            set { _VipCardName = value; }
        }

        
        /// <summary>
        /// Each code and its name are independent properties, so setting DisType does not fill in
        /// DisName; the caller must keep each pair consistent, and the same holds for PriceType and
        /// PriceName.
        /// </summary>
        private String _DisType = "";
        /// <summary>
        ///  折扣类型编码
        /// </summary>
        public String DisType
        {
            get { return _DisType; }
            set { _DisType = value; }
        }

        private String _DisName = "";
        /// <summary>
        ///  折扣类型名称
        /// </summary>
        public String DisName
        {
            get { return _DisName; }
            set { _DisName = value; }
        }

        private String _PriceType = "";
        /// <summary>
        ///  价格类型编码
        /// </summary>
        public String PriceType
        {
            get { return _PriceType; }
            set { _PriceType = value; }
        }

        private String _PriceName = "";
        /// <summary>
        ///  价格类型名称
        /// </summary>
        public String PriceName
        {
            get { return _PriceName; }
            set { _PriceName = value; }
        }


        /// <summary>
        /// Only the points rule's code is held here; unlike the discount and price types, no name
        /// property comes with it.
        /// </summary>
        private String _VipCardJF = "";
        /// <summary>
        ///  积分规则编码
        /// </summary>
        public String VipCardJF
        {
            get { return _VipCardJF; }
            set { _VipCardJF = value; }
        }

        private String _Comment = "";
        /// <summary>
        ///  备注
        /// </summary>
        public String Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }


    }




}
