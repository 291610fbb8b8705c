using System;
using System.Text;
using Maticsoft.DBUtility;

namespace LanvaTro.服装
{
    /// <summary>
    /// 服装网络版(FZNetII)价格体系
    /// </summary>
    public class FZNetII66
    {
        /// <summary>
        /// 由账套的PriceType重建Belrator_PriceType
        /// </summary>
        public static bool Belrator_PriceType_FZNetII66()
        {
            try
            {
                StringBuilder strCmd = new StringBuilder();
                strCmd.Append(" Delete From Belrator_PriceType;");
                strCmd.Append(" Insert Into Belrator_PriceType(PriceType,Type,SaleOrBuy,FullName,Comment,isDiscount)");
                strCmd.Append("SELECT * FROM (\r\n\t                                                        Select CASE WHEN PriceTypeID ='LSSJ1' THEN 'RetailPrice' ELSE PriceTypeID  END  PriceType, \r\n\t\t                                                        CASE WHEN PriceTypeID ='LSSJ1' THEN 'DefaultSalePrice' ELSE ''  END TYPE ,CASE WHEN Type IN('B','K')   THEN 'Buy'  \r\n\t\t                                                        WHEN Type='S' THEN 'Sale'  ELSE 'Sale'  END SaleOrBuy, PriceName as FullName,DisplayName as Comment,\r\n\t\t                                                        CASE WHEN type in ('D','K') THEN '1' ELSE '0' END  isDiscount \r\n\t                                                        From PriceType \r\n\t                                                        UNION ALL  \r\n\t                                                        SELECT '88881' PriceType ,'' TYPE ,'Sale' SaleOrBuy ,'最低售价' FullName,'最低售价' Comment ,'0' isDiscount \r\n                                                        ) A where  PriceType IN (\r\n\t                                                        SELECT PriceType FROM Belrator_PriceTypeEnabled \r\n\t                                                        UNION ALL SELECT '88881' \r\n\t                                                        UNION ALL SELECT 'RetailPrice') ");
                DbHelperSQL.ExecuteSql(strCmd.ToString());
                strCmd.Length = 0;
                strCmd.Append(" Update Belrator_PriceType Set PriceTypeID=PriceType;");
                strCmd.Append(" Update Belrator_PriceType Set PriceName=PriceType where PriceType='RetailPrice';");
                DbHelperSQL.ExecuteSql(strCmd.ToString());
                strCmd.Length = 0;
                strCmd.Append("  update Belrator_PriceType set FullName =PriceType.DisplayName from PriceType  where PriceType.PriceTypeID=Belrator_PriceType.PriceTypeID;");
                DbHelperSQL.ExecuteSql(strCmd.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
