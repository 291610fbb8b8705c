using System;
using System.Text;
using Maticsoft.DBUtility;

namespace LanvaTro.服装
{
    /// <summary>
    /// 服装S系列(FZSIIV/FZPJ/FZBANV/FZMYDP)价格体系
    /// </summary>
    public class FZSIIV54
    {
        /// <summary>
        /// 由账套的PriceType重建Belrator_PriceType
        /// </summary>
        public static bool Belrator_PriceType_FZSIIV54()
        {
            try
            {
                StringBuilder strsql = new StringBuilder();
                // The table is cleared and rebuilt from the account's PriceType on every run.
                strsql.Append(" Delete From Belrator_PriceType;");
                strsql.Append(" Insert Into Belrator_PriceType(PriceType,Type,SaleOrBuy,FullName,Comment,isDiscount )");
                // Here the filter tests the source PriceTypeID, so LSSJ1, ZDSJ and VipPrice always
                // pass. ZDSJ maps to 88881 and LSSJ1 to RetailPrice. YSZK* types get an empty
                // SaleOrBuy and only type D is a discount. VipPrice appears only if PriceType
                // holds that ID.
                strsql.Append(" SELECT CASE WHEN PriceTypeID = 'ZDSJ' THEN '88881'  WHEN PriceTypeID = 'LSSJ1' THEN 'RetailPrice'  ELSE PriceTypeID END, \r\n                                                            CASE WHEN PriceTypeID = 'LSSJ1' THEN 'DefaultSalePrice' ELSE '' END,\r\n                                                            CASE WHEN PriceTypeID LIKE 'YSZK%' THEN '' ELSE 'Sale'  END AS SaleOrBuy, \r\n                                                            PriceName AS FullName, DisplayName AS Comment,CASE WHEN type = 'D' THEN '1' ELSE '0' END\r\n                                                         FROM PriceType\r\n                                                         WHERE PriceTypeID IN ( \r\n                                                                SELECT PriceType  FROM Belrator_PriceTypeEnabled \r\n                                                                UNION ALL SELECT 'VipPrice'\r\n                                                                UNION ALL SELECT 'LSSJ1' \r\n                                                                UNION ALL SELECT 'ZDSJ' ) ");
                DbHelperSQL.ExecuteSql(strsql.ToString());
                strsql.Length = 0;
                strsql.Append(" Update Belrator_PriceType Set PriceTypeID=PriceType;");
                strsql.Append(" Update Belrator_PriceType Set PriceName=PriceType where PriceType='RetailPrice';");
                DbHelperSQL.ExecuteSql(strsql.ToString());
                strsql.Length = 0;
                // Renamed rows (88881, RetailPrice) no longer match a source ID, so they keep
                // PriceName as FullName.
                strsql.Append("  update Belrator_PriceType set FullName =PriceType.DisplayName from PriceType  where PriceType.PriceTypeID=Belrator_PriceType.PriceTypeID;");
                DbHelperSQL.ExecuteSql(strsql.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
