/*
 * Builds SQL Server query text for a bill's print head and detail rows, a paged list of bills
 * linked to a given bill, a product's recent purchase prices, and a check of the enabled
 * price-type order. Each bill method first picks an inner query by the request's Business (or
 * QueryType) value, then wraps it in an outer query whose LEFT JOINs add names and codes from the
 * master tables. Every request value is placed inside a quoted literal through QuoteSqlValue, and
 * each query runs on the helper that SQLDBManger.getDbHelper returns for the request's DbName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using DBUtility.DBManager;
using Model.JsonClass;
using System.Data.OleDb;


namespace DBUtility.PhoneInterface
{
    ///<summary>
    /// FZNetII66
    ///</summary>
    internal partial class FZNetII66 : BasePhoneInterface
    {
        #region <<单据查询>>

        ///单据报表 第一步 GetBillReport 打印票据表打印表头
        public override DataTable GetBillReportOfBillHead(ReqJsonGetBillReportOfBillHead json)
        {
            //中转单、调拨单【211-出入库,221-仓位移动,222-仓位成组调整,223-仓位成组移动,225-区域成组调整,226-区域成组移动】
            string mixOutType = "211,221,223,226,222,225,230,235,236";

            List<string> bills = new List<string>() { "CollectionBill", "PayBill", "MoneyBill", "CashBill", "Voucher", "FixedAssetsBuy", "FixedAssetsSell" };
            // Stays empty if Business matches no case below; the outer query then wraps an empty
            // derived table, which SQL Server rejects.
            string sql = string.Empty;

            switch (json.Business)
            {
                // OrderState is 2 and OrderUsed is 1 when a non-red DlyNdx row names this notice
                // in OgnVchCode; the '0' values are filtered out before the BIGINT cast. The INNER
                // JOIN on summed DlyNtf totals means a notice with no detail lines returns no head
                // row.
                case "NoticeBill":
                    sql = @"SELECT a.PHID PHType,a.VipCardID,a.Vchcode BillID,a.SourceVchType,a.OgnVchCode SourceBillID,a.VchType BillTypeID,Number BillCode,Date BillDate,'' ArriveDate,
		                                    InputNo GraspUserID,a.BranchId STypeID,a.BranchId2 STypeIDIn,BtypeID,KtypeID,KtypeId2 KTypeIDIn,0 PreferentialTotal,DtypeID,EtypeId,Qty BillQty,ISNULL(BillTotal,0) BillTotal,'' CheckState,
		                                    Summary Comment,Comment Explain,1 AccountState,CASE WHEN dly.SOURCEBILLID IS NOT NULL THEN 2 ELSE 1 END  OrderState
                                            ,CASE WHEN dly.SOURCEBILLID IS NOT NULL THEN 1 ELSE 0 END  OrderUsed
	                                    FROM DlyNdxNtf a 
	                                      INNER JOIN (SELECT SUM(Tax_Total) BillTotal,Vchcode BillID FROM DlyNtf  GROUP BY Vchcode )T ON t.BillID=a.Vchcode
                                          LEFT JOIN (SELECT CAST(OgnVchCode AS BIGINT) SourceBillID From DlyNdx  WHERE  Redold ='F' AND OgnVchCode<>'0') dly on dly.SourceBillID = a.VchCode
	                                    WHERE 1=1  AND a.Vchcode='" + QuoteSqlValue(json.BillID) + "' ";
                    break;
                // Only voucher types 230, 235 and 236 are read here. For 230 the SourceBillID is
                // the code of the first sendbill whose dlyvchcode is this voucher; otherwise it is
                // ognvchcode. BranchId is reported as the inbound side and BranchId2 as the
                // outbound side, the reverse of the default mapping in the AccountBill case.
                case "CheckBill":
                    // CheckState is 1 when Draft is 4, otherwise 2; CheckUserName comes from the
                    // employee in InputNO2 and is '' when none matches.
                    sql = @"SELECT  a.PHID PHType,0 OrderUsed,a.VipCardID,a.Vchcode BillID, CASE vchtype WHEN 230 THEN ( SELECT TOP 1 CAST(vchcode AS VARCHAR(50))  FROM  sendbill m WHERE m.dlyvchcode = a.vchcode  )
		                                    ELSE ognvchcode END SourceBillID, a.SourceVchType,a.VchType BillTypeID,Number BillCode,Date BillDate,'' ArriveDate,
		                                    ISNULL(a.InputNO2,'') CheckUserID,ISNULL(em.FullName,'') CheckUserName,ISNULL(a.checkdate,'') CheckDate,InputNo GraspUserID,a.BranchId STypeIDIn,a.BranchId2 STypeID,BtypeID,KtypeID KTypeIDIn,KtypeId2 KtypeID,0 PreferentialTotal,
		                                    a.DtypeID,EtypeId,Qty BillQty,isnull(a.Total,0) BillTotal,CASE WHEN Draft = 4 THEN 1 ELSE 2  END CheckState,Summary Comment,a.Comment Explain,1 AccountState,2 OrderState
	                                    FROM dbo.DlyNdx a 
                                                    LEFT JOIN dbo.Employee em ON a.InputNO2=em.TypeId
	                                    WHERE 1=1 AND a.VchType IN (230,235,236) AND a.Vchcode='" + QuoteSqlValue(json.BillID) + "'";
                    break;
                // AccountBill and DraftBill share one query; AccountState is 1 only when Draft is
                // 2.
                case "AccountBill":
                case "DraftBill":
                    // For voucher types in mixOutType the out and in sides swap: with VchType 221,
                    // BranchId A and BranchId2 B, STypeID becomes B and STypeIDIn becomes A. The
                    // warehouse swap also covers types 17 and 24, but the branch swap does not.
                    sql = @"SELECT  a.PHID PHType,0 OrderUsed,a.VipCardID,a.Vchcode BillID,a.SourceVchType,a.OgnVchCode SourceBillID,a.VchType BillTypeID,Number BillCode,Date BillDate,'' ArriveDate,
                                                CASE WHEN VchType IN (" + mixOutType + @")  THEN a.BranchId2 ELSE a.BranchId END STypeID,
                                                CASE WHEN VchType IN (" + mixOutType + @")  THEN a.BranchId ELSE a.BranchId2 END STypeIDIn,																
                                                CASE WHEN VchType IN (" + mixOutType + @",17,24)  THEN a.KtypeId2 ELSE KtypeID END KtypeID,
                                                CASE WHEN VchType IN (" + mixOutType + @",17,24)  THEN a.KtypeID ELSE KtypeId2 END KTypeIDIn,
                                                InputNo GraspUserID,BtypeID,a.Preferential PreferentialTotal,DtypeID,EtypeId,Qty BillQty,
                                                ISNULL(a.Total,0) BillTotal,'' CheckState,Summary Comment,Comment Explain,CASE WHEN Draft = 2 THEN 1 ELSE 0  END  AccountState, 2  OrderState
	                                    FROM DlyNdx a 
	                                    WHERE 1=1  AND a.Vchcode='" + QuoteSqlValue(json.BillID) + @"'";  
                    break;
                // BillTotal comes from summed BakDlyOrder lines through a LEFT JOIN, so an order
                // without lines still returns a row with total 0. OrderState is 1 while IsOver is
                // 0, otherwise 2.
                case "OrderBill":
                    // OrderUsed is 1 when any DlyNdx or DlyNdxNtf row carries this voucher code in
                    // OgnVchCode. Both sides are cast to VARCHAR so the codes compare as text, and
                    // UNION removes repeated source codes before the join.
                    sql = @"SELECT a.PHID PHType,a.VipCardID,a.Vchcode BillID,a.SourceVchType,a.OgnVchCode SourceBillID,a.VchType BillTypeID,Number BillCode,Date BillDate,a.ToDate ArriveDate,
                                            CASE WHEN VchType IN (" + mixOutType + @")  THEN a.BranchId2 ELSE a.BranchId END STypeID,
                                            CASE WHEN VchType IN (" + mixOutType + @")  THEN a.BranchId ELSE a.BranchId2 END STypeIDIn,																
                                            CASE WHEN VchType IN (" + mixOutType + @")  THEN a.KtypeId2 ELSE KtypeID END KtypeID,
                                            CASE WHEN VchType IN (" + mixOutType + @")  THEN a.KtypeID ELSE KtypeId2 END KTypeIDIn,
                                            InputNo GraspUserID,BtypeID,0 PreferentialTotal, DtypeID,EtypeId,Qty BillQty,ISNULL(t.BillTotal,0) BillTotal,'' CheckState,
		                                    Summary Comment,Comment Explain,1 AccountState,case when a.IsOver=0 then 1 else 2 end OrderState, CASE WHEN dly.SOURCEBILLID IS NOT NULL THEN 1 ELSE 0 END  OrderUsed
	                                    FROM dbo.DlyNdxOrder a 
	                                    LEFT JOIN (SELECT SUM(Tax_Total) BillTotal,Vchcode BillID FROM dbo.BakDlyOrder GROUP BY Vchcode )T ON t.BillID=a.Vchcode
                                        LEFT JOIN (
                                                    SELECT OgnVchCode  SourceBillID From DlyNdx WHERE OgnVchCode<>'0' 
                                            UNION
                                                    SELECT OgnVchCode SourceBillID From DlyNdxNtf WHERE OgnVchCode<>'0' ) dly on CAST(a.VchCode AS VARCHAR(8000)) = CAST(dly.SourceBillID AS VARCHAR(8000))
	                                    Where 1=1 AND a.Vchcode='" + QuoteSqlValue(json.BillID) + "'";
                    break;
            }

            // Every lookup is a LEFT JOIN wrapped in ISNULL, so a missing branch, unit, warehouse,
            // department or employee yields '' instead of dropping the bill. AuditState is '0'
            // when no AuditingBill row exists, '1' when IfAudit is 0, and '2' otherwise.
            // SourceBillType is resolved from SourceVchType through the same bill-name table that
            // gives BillName.
            sql = @"SELECT t.*,
                            ISNULL(Swbg.BillType,'') SourceBillType, ISNULL(vip.CardNo,'') CardNo,
                            ISNULL(br.FullName,'') STypeName,ISNULL(br.UserCode,'') STypeCode,
                            ISNULL(brIn.FullName,'') STypeNameIn,ISNULL(brIn.UserCode,'') STypeCodeIn,
                            ISNULL(bt.FullName,'') BTypeName,ISNULL(bt.UserCode,'') BTypeCode,ISNULL(bt.Address,'') Address,ISNULL(bt.Tel1,'') Tel,ISNULL(bt.Person,'') Person,
                            ISNULL(st.FullName,'') KTypeName,ISNULL(st.UserCode,'') KTypeCode,
                            ISNULL(stIn.FullName,'') KTypeNameIn,ISNULL(stIn.UserCode,'') KTypeCodeIn,
                            ISNULL(dp.FullName,'') DTypeName,ISNULL(dp.UserCode,'') DTypeCode,
                            ISNULL(el.FullName,'') ETypeName,ISNULL(el.UserCode,'') ETypeCode,
                            ISNULL(el2.FullName,'') GraspUserName,ISNULL(wbg.BillName,'') BillName,ISNULL(wbg.BillType,'') BillType,
                            CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState
                        FROM (" + sql + @")  T
                            LEFT JOIN VipCards vip ON vip.CardID=T.VipCardID
                            LEFT JOIN Branch br ON br.BranchID=t.STypeID
                            LEFT JOIN Branch brIn ON brIn.BranchID=t.STypeIDIn
                            LEFT JOIN Btype bt ON bt.TypeId=t.BtypeID
                            LEFT JOIN Stock st ON st.TypeId=t.KtypeID
                            LEFT JOIN Stock stIn ON stIn.TypeId=t.KTypeIDIn
                            LEFT JOIN Department dp ON dp.TypeId=t.DtypeID
                            LEFT JOIN Employee el ON el.TypeId=t.EtypeId
                            LEFT JOIN AuditingBill ab on ab.VchCode=T.BillID
                            LEFT JOIN VchType vc on vc.Vchtype=T.BillTypeID
                            LEFT JOIN Employee el2 ON el2.TypeId=t.GraspUserID
                            LEFT JOIN Belrator_BillNameGrasp wbg on wbg.BillTypeID=T.BillTypeID
                            LEFT JOIN Belrator_BillNameGrasp Swbg on Swbg.BillTypeID=T.SourceVchType";
            // Query returns a DataSet; only its first result set is handed back.
            return SQLDBManger.getDbHelper(json.DbName).Query(sql).Tables[0];
        }

        /// 第二步 GetBillReport 打印票据表打印表体
        public override DataTable GetBillReportOfBillBody(ReqJsonGetBillReportOfBillBody json)
        {
            #region  <<变量声明区>>

            //申明变量
            List<string> bills = new List<string>() { "CollectionBill", "PayBill", "MoneyBill", "CashBill", "Voucher", "FixedAssetsBuy", "FixedAssetsSell", "MoveMoneyBill" };
            // A single helper serves both the early return for money-type bills and the final
            // enriched query.
            DbHelperSQL sdb = SQLDBManger.getDbHelper(json.DbName);
            // Stays empty if Business matches no case; the wrapped query then fails on SQL Server,
            // as in the head method.
            string sql = string.Empty;

            #endregion

            switch (json.Business)
            {
                // PassQty is the smaller of qty and ToQty: qty 5 with ToQty 7 gives 5, and qty 5
                // with ToQty 3 gives 3. Discount is scaled from percent to a fraction, so 95
                // becomes 0.95.
                case "NoticeBill":
                    sql = @"SELECT  '' FirstATypeName,a.BranchId, a.Vchcode BillID,a.DlyOrder DetailID,
                                            a.OrdVchcode SourceOrderBillID,a.OrdDlyorder SourceOrderDlyOrder,a.Vchcode SourceNoticeBillID,a.DlyOrder SourceNoticeDlyOrder,
                                            '' UsedType,a.OpID,a.PTypeID,bdtil.ColorID,bdtil.SizeID,
                                            ABS(bdtil.Qty)  UnitQty, CASE WHEN bdtil.qty-bdtil.ToQty < 0 THEN bdtil.qty ELSE bdtil.ToQty END PassQty,
                                            a.RetailPrice,ABS(a.Price) Price,ABS(a.Discount/100) Discount,ABS(a.DiscountPrice)  DiscountPrice,bdtil.BargainTotal DiscountTotal,
                                            ABS(bdtil.total) Total,ABS(a.Price*bdtil.ToQty) PassTotal,a.VipDiscount,bdtil.[Convert] PreferentialTotal,bdtil.BargainTotal,a.Comment
                                        FROM DlyNtf a INNER JOIN dbo.DlyNtfDetail bdtil ON bdtil.DlyOrder = a.DlyOrder 
                                        Where a.Vchcode='" + QuoteSqlValue(json.BillID) + "'";
                    break;
                // For voucher type 230, Qty and Total keep their sign; other types report absolute
                // values.
                case "CheckBill":
                    // When Discount is not 100 but the stored DiscountPrice equals Price, the
                    // price is recomputed from the discount: Price 50 with Discount 80 gives 40.
                    // Lines are matched to their detail rows on both DlyOrder and Vchcode.
                    sql = @"SELECT  '' FirstATypeName,a.BranchId, a.Vchcode BillID,a.DlyOrder DetailID,
                                            a.OrdVchcode SourceOrderBillID,a.OrdDlyorder SourceOrderDlyOrder,a.NtfVchcode SourceNoticeBillID,a.NtfDlyOrder SourceNoticeDlyOrder,
                                            '' UsedType,a.OpID,a.PTypeID,bdtil.ColorID,bdtil.SizeID,CASE WHEN a.vchtype IN (230) THEN bdtil.Qty ELSE  ABS(bdtil.Qty) END UnitQty,0 PassQty,
                                            CASE WHEN a.Discount<>100 AND ABS(a.DiscountPrice)=ABS(a.Price) THEN ABS(a.Price)*ABS(a.Discount/100)  ELSE ABS(a.DiscountPrice)  END DiscountPrice,--管家婆变价验收单二级表 折扣价 写的有问题
                                            a.RetailPrice,ABS(a.Price) Price,ABS(a.Discount/100) Discount,bdtil.DiscountTotal,
                                            CASE WHEN a.vchtype IN (230) THEN bdtil.total ELSE ABS(bdtil.total) END Total,0 PassTotal,a.VipDiscount,bdtil.[Convert] PreferentialTotal,bdtil.BargainTotal,a.Comment
                                        FROM dbo.SendBillData a INNER JOIN dbo.SendBillDataDetail bdtil ON bdtil.DlyOrder = a.DlyOrder AND a.Vchcode = bdtil.Vchcode
                                            LEFT JOIN ( SELECT b1.dlyorder,b1.phrows,l1.colorid, l1.sizeid,l1.qty
                                                        FROM  SendBillData b1 , SendBillDataDetail l1
                                                        WHERE
                                                            b1.vchcode = l1.vchcode   AND b1.dlyorder = l1.dlyorder
                                                            AND b1.Vchcode=(SELECT OgnVchCode FROM dbo.SendBill WHERE Vchcode='" + QuoteSqlValue(json.BillID) + "')\r\n" +
                                                        ") N ON N.phrows = a.phrows\r\n" +
                                                                @"AND N.colorid =bdtil.colorid
                                                                AND N.sizeid = bdtil.sizeid
	                                    Where  a.Vchcode='" + QuoteSqlValue(json.BillID) + "'";
                    break;
                // AccountBill and DraftBill share the detail query; money-type bill types take the
                // early return below instead.
                case "AccountBill":
                case "DraftBill":
                    //寄售并处理
                    string usedTypeWhere = string.Empty;
                    // For SameMove only rows with an empty Usedtype are kept.
                    if (json.BillType == "SameMove")
                    {
                        usedTypeWhere = " and a.Usedtype=''";
                    }

                    #region 开单明细

                    // A DlyOrder above 99999999 (nine or more digits) loses its first two digits
                    // to form DetailID: 1234567890 becomes 34567890. For voucher types 12 and 100,
                    // Usedtype is derived from the sign of Qty: 1 when positive, otherwise 2.
                    sql = @" SELECT   '' FirstATypeName,a.BranchId,a.Vchcode BillID,CASE WHEN a.DlyOrder>99999999 THEN CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)),3,LEN(a.DlyOrder))AS INT) ELSE a.DlyOrder END DetailID,
                                                a.OrdVchcode SourceOrderBillID,a.OrdDlyorder SourceOrderDlyOrder,
		                                        a.NtfVchcode SourceNoticeBillID,a.NtfDlyOrder SourceNoticeDlyOrder,
                                                CASE WHEN a.Vchtype IN (12,100)  THEN  CASE WHEN a.Qty>0 THEN 1 ELSE 2 END  ELSE  a.Usedtype END Usedtype,
		                                        a.OpID,a.PTypeID,bdtil.ColorID,bdtil.SizeID,
		                                        ABS(bdtil.Qty) UnitQty,0 PassQty,a.RetailPrice,ABS(a.Price) Price,ABS(a.Discount/100) Discount,ABS(a.DiscountPrice)  DiscountPrice, ABS(bdtil.DiscountTotal) DiscountTotal,
		                                        ABS(bdtil.total) Total,0 PassTotal,a.VipDiscount,ABS(bdtil.[Convert]) PreferentialTotal,ABS(bdtil.BargainTotal) BargainTotal,a.Comment
	                                    FROM  Allbilldata a INNER JOIN AllBillDatadetail bdtil ON bdtil.DlyOrder = a.DlyOrder AND a.Vchcode=bdtil.Vchcode
                                        Where 1=1  AND  a.Vchcode='" + QuoteSqlValue(json.BillID) + "' " + usedTypeWhere;


                    //订单
                    if (bills.Contains(json.BillType))
                    {
                        // Rows whose VchType is in this list have their amount negated.
                        string atypeidTypeVchType = "66";
                        // Rows whose AtypeId is in this quoted list are also negated.
                        string atypeidOfType = "'0000200888'";
                        // Reads account lines from MoneyBillA with UsedType 1. PTypeID carries the
                        // account id, and all product columns are blank. FirstATypeName is the
                        // name of the account in the same branch whose typeid is the first five
                        // characters of atypeid. PTypeName appends the business unit name after a
                        // hyphen when there is one, e.g. Bank-Shop A. Total, DiscountTotal and
                        // BargainTotal all take the same signed amount.
                        sql = @"SELECT a.Vchcode BillID,a.dlyorder DetailID,'' SourceOrderBillID,'' SourceOrderDlyOrder,'' SourceNoticeBillID,'' SourceNoticeDlyOrder,
	                                        0 DetailType,a.UsedType,'' OpID,'' OpName, ( SELECT fullname FROM  atype WHERE branchid = a.branchid AND typeid = LEFT(a.atypeid, 5)) AS FirstATypeName,
	                                        a.AtypeId PTypeID,at.UserCode PTypeCode,CASE WHEN ISNULL(b.fullname, '')='' THEN at.fullname ELSE at.fullname + '-' + ISNULL(b.fullname, '') END PTypeName,'' Standard,'' Type,'' Area,
	                                        '' ColorID,'' ColorName,'' SizeID,'' SizeName,'' BarCode,'' UnitID,'' UnitNum,'' UnitRate,'' UnitName,'' UnitQty,'' PassQty,'' RetailPrice,'' Price,
	                                        '' Discount,'' DiscountPrice, '' PassTotal,100 VipDiscount,0 VipPreferentialTotal,0 PreferentialTotal,
                                            CASE WHEN VchType IN (" + atypeidTypeVchType + @")  OR a.AtypeId IN(" + atypeidOfType + @") THEN -a.Total ELSE a.Total END  AS Total,
                                            CASE WHEN VchType IN (" + atypeidTypeVchType + @")  OR a.AtypeId IN(" + atypeidOfType + @") THEN -a.Total ELSE a.Total END  AS DiscountTotal,
	                                        CASE WHEN VchType IN (" + atypeidTypeVchType + @")  OR a.AtypeId IN(" + atypeidOfType + @") THEN -a.Total ELSE a.Total END  AS BargainTotal,a.Comment
                                        FROM
                                            MoneyBillA a
                                            JOIN Atype at ON a.atypeid = at.typeid AND a.BranchId = at.BranchID
                                            LEFT JOIN btype b ON b.typeid = a.BtypeId
                                        WHERE
                                            a.Vchcode='" + QuoteSqlValue(json.BillID) + "' AND a.UsedType=1";

                        // Returns before the product enrichment query, since these rows already
                        // carry their names and have no product, color or size to look up.
                        return sdb.Query(sql).Tables[0];
                    }
                    #endregion

                    break;
                // UnitQty is returned as text with eight decimals, e.g. 3 becomes '3.00000000'.
                // PassQty uses the same smaller-of-qty-and-ToQty rule as notices, and the source
                // columns are blank.
                case "OrderBill":
                    sql = @" SELECT    
	                                        '' FirstATypeName,a.BranchId, a.Vchcode BillID,a.DlyOrder DetailID,'' SourceOrderBillID,'' SourceOrderDlyOrder,'' SourceNoticeBillID,'' SourceNoticeDlyOrder,
	                                        '' UsedType,a.OpID,a.PTypeID,bdtil.ColorID,bdtil.SizeID,
	                                        CAST(CAST(ABS(bdtil.Qty) AS DECIMAL(20, 8)) AS VARCHAR(2000)) UnitQty,
	                                        CASE WHEN bdtil.qty-bdtil.ToQty < 0 THEN bdtil.qty ELSE bdtil.ToQty END PassQty,
	                                        a.RetailPrice,ABS(a.Price) Price,ABS(a.Discount/100) Discount,ABS(a.DiscountPrice)  DiscountPrice,ABS(bdtil.BargainTotal) DiscountTotal,
	                                        ABS(bdtil.total) Total,ABS(a.Price*bdtil.ToQty) PassTotal,
	                                        a.VipDiscount,ABS(bdtil.[Convert]) PreferentialTotal,ABS(bdtil.BargainTotal) BargainTotal,a.Comment
                                        FROM BakDlyOrder a INNER JOIN BakDlyOrderDetail bdtil ON bdtil.DlyOrder = a.DlyOrder AND a.Vchcode=bdtil.Vchcode
                                        Where a.Vchcode='" + QuoteSqlValue(json.BillID) + @"'";
                    break;
            }

            // Adds operator, barcode, product, default-unit, size and color details. UnitNum and
            // UnitRate default to 1 when the product has no default unit. DetailType comes from
            // Ptypestate in retail, sale or send bill data matching this voucher and DetailID, and
            // is 0 when none matches. DISTINCT collapses identical rows that the joins can repeat,
            // and rows are ordered by DetailID.
            sql = @"SELECT DISTINCT ISNULL(T1.Ptypestate,0) DetailType,ISNULL(Op.OperName,'') OpName,ISNULL(pb.FullBarCode,'') BarCode,
	                            ISNULL(pt.UserCode,'') PTypeCode,ISNULL(pt.FullName,'') PTypeName,ISNULL(pt.Standard,'') Standard,ISNULL(pt.Type,'') Type,ISNULL(pt.Area,'') Area,
	                            ISNULL(wp.UnitID_,'') UnitID,ISNULL(wp.UnitNum,1) UnitNum, ISNULL(wp.UnitName,'') UnitName,ISNULL(wp.UnitRate,1) UnitRate,ISNULL(si.Name,'') SizeName,ISNULL(co.Name,'') ColorName,
                            T.* FROM 
                            (" + sql + @") T
                            LEFT JOIN OperationInfo Op ON op.BranchID=t.BranchId AND op.OpID=t.OpID
                            LEFT JOIN Ptype pt ON pt.TypeID=t.PtypeId
                            LEFT JOIN Size si ON si.SizeId=t.SizeID
                            LEFT JOIN PtypeBar pb ON pb.PtypeID=t.PtypeId AND pb.ColorID=t.ColorID AND pb.SizeID=t.SizeID
                            LEFT JOIN Belrator_PTypeUnits wp ON wp.PTypeID_=t.PtypeId And wp.IsDefault='1'
                            LEFT JOIN Color co ON co.ColorID=t.ColorID
                            LEFT JOIN ( SELECT Vchcode,DlyOrder,Ptypestate FROM dbo.RetailBillData --赠品标识查询
	                                                UNION ALL
	                                              SELECT Vchcode,DlyOrder,Ptypestate FROM dbo.SaleBillData
                                                    UNION ALL
			                                          SELECT Vchcode,DlyOrder,Ptypestate FROM dbo.SendBillData
                                            ) T1  ON T1.Vchcode='" + QuoteSqlValue(json.BillID) + @"' AND T.BillID=T1.Vchcode AND T1.DlyOrder=t.DetailID
                            ORDER BY T.DetailID";
            // Like the head query, only the first result set is returned.
            return sdb.Query(sql).Tables[0];
        }

        ///单据查询列表
        public override DataTable GetBillJointSearchOfBillList(ReqJsonGetBillJointSearchOfBillList json)
        {
            //原单单据
            string sourceBillWhere = string.Empty;
            //调出单变价验收单限制
            string adjustBillWhere = "";

            // With QueryType "Up" the bill named as the source is fetched by its own code and
            // type; any other value looks downward for bills whose OgnVchCode and SourceVchType
            // point at the given bill.
            if (json.QueryType == "Up")
            {
                sourceBillWhere = "  and Vchcode='" + QuoteSqlValue(json.SourceBillID) + @"'  and  VchType='" + QuoteSqlValue(json.SourceBillType) + @"'";
            }
            else
            {
                sourceBillWhere = @"  and OgnVchCode='" + QuoteSqlValue(json.BillID) + @"'  and  SourceVchType='" + QuoteSqlValue(json.BillType) + @"'";
                // For types 235 and 236, the DlyNdx branch also accepts type-230 vouchers whose
                // first linked sendbill has the given bill's code, the same rule the CheckBill
                // head uses to derive SourceBillID.
                if (json.BillType == "236" || json.BillType == "235")
                {
                    adjustBillWhere = @" and ((OgnVchCode='" + QuoteSqlValue(json.BillID) + @"'  and  SourceVchType='" + QuoteSqlValue(json.BillType) + @"') OR 
                                     case vchtype when 230 then(select top 1 cast(vchcode as varchar(50)) from sendbill m where m.dlyvchcode = DlyNdx.vchcode)
                                        else ognvchcode END = '" + QuoteSqlValue(json.BillID) + @"') ";
                }
            }

            // Combines notice, order and DlyNdx heads with UNION ALL; DlyNdx rows are limited to
            // Redold 'F'. CheckState for type 230 is 2 when Draft is 2, otherwise 1; for other
            // types it is 1 when Draft is 4, otherwise 2. The date range is applied to the
            // combined set and includes both ends.
            string sql = @"
                            SELECT t.*,
                                  ISNULL(br.FullName,'') STypeName,ISNULL(br.UserCode,'') STypeCode,
                                  ISNULL(bt.FullName,'') BTypeName,ISNULL(bt.UserCode,'') BTypeCode,
                                  ISNULL(st.FullName,'') KTypeName,ISNULL(st.UserCode,'') KTypeCode,
                                  ISNULL(dp.FullName,'') DTypeName,ISNULL(dp.UserCode,'') DTypeCode,
                                  ISNULL(el.FullName,'') ETypeName,ISNULL(el.UserCode,'') ETypeCode,
                                  ISNULL(el2.FullName,'') GraspUserName,
                                  wbg.BillName BillName,wbg.BillType BillType,
                                  CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState
                            FROM (
	                                    --通知单
	                                        SELECT NtfHead.Vchcode BillID,VchType BillTypeID,Number BillCode,Date BillDate,ToDate ArriveDate,
	                                            InputNo GraspUserID,BranchId STypeID,BtypeID,KtypeID,DtypeID,EtypeId,Qty BillQty,ISNULL(BillTotal,0) BillTotal,'' CheckState,
                                                Summary Explain,Comment,1 AccountState,CASE WHEN dly.SOURCEBILLID IS NOT NULL THEN 2 ELSE 1 END OrderState
	                                        FROM dbo.DlyNdxNtf NtfHead
	                                        LEFT JOIN (SELECT SUM(Tax_Total) BillTotal,Vchcode BillID FROM DlyNtf GROUP BY Vchcode )T ON t.BillID=NtfHead.Vchcode
                                            LEFT JOIN (SELECT CAST(OgnVchCode AS BIGINT) SourceBillID From DlyNdx WHERE Redold='F') dly on dly.SourceBillID = NtfHead.VchCode
                                            WHERE 1=1 " + sourceBillWhere + @"
	                                    UNION ALL --订单
	                                        SELECT OrderHead.Vchcode BillID,VchType BillTypeID,Number BillCode,Date BillDate,ToDate ArriveDate,
	                                            InputNo GraspUserID,BranchId STypeID,BtypeID,KtypeID,DtypeID,EtypeId,Qty BillQty,ISNULL(BillTotal,0) BillTotal,'' CheckState,
                                                Summary Explain,Comment,1 AccountState,case when IsOver=0 then 1 else 2 end OrderState
	                                        FROM  DlyNdxOrder OrderHead
	                                        LEFT JOIN (SELECT SUM(Tax_Total) BillTotal,Vchcode BillID FROM dbo.BakDlyOrder GROUP BY Vchcode )T ON t.BillID=OrderHead.Vchcode
                                            WHERE 1=1 " + sourceBillWhere + @"
	                                    UNION ALL --其他
	                                        SELECT Vchcode BillID,VchType BillTypeID,Number BillCode,Date BillDate,'' ArriveDate,
	                                            InputNo GraspUserID,BranchId STypeID,BtypeID,KtypeID,DtypeID,EtypeId,Qty BillQty,Total BillTotal,CASE WHEN VchType=230 THEN CASE WHEN Draft=2 THEN 2 ELSE 1 END  ELSE CASE WHEN Draft=4 THEN 1 ELSE 2 END  END   CheckState,Summary Explain,Comment,
                                                CASE WHEN Draft=2 THEN 1 ELSE 0 END AccountState,2 OrderState
	                                        FROM  DlyNdx
                                            WHERE  Redold = 'F' " + ((json.BillType == "236" || json.BillType == "235") && json.QueryType != "Up" ? adjustBillWhere : sourceBillWhere) + @"
                                 ) T
                                LEFT JOIN Branch br ON br.BranchID=t.STypeID
                                LEFT JOIN Btype bt ON bt.TypeId=t.BtypeID
                                LEFT JOIN Stock st ON st.TypeId=t.KtypeID
                                LEFT JOIN Department dp ON dp.TypeId=t.DtypeID
                                LEFT JOIN Employee el ON el.TypeId=t.EtypeId
                                LEFT JOIN Employee el2 ON el2.TypeId=t.GraspUserID
                                LEFT JOIN Belrator_BillNameGrasp wbg on wbg.BillTypeID=T.BillTypeID
                                LEFT JOIN AuditingBill ab on ab.VchCode=T.BillID 
                            WHERE T.BillDate>='" + QuoteSqlValue(json.BeginDate) + @"'  and T.BillDate<='" + QuoteSqlValue(json.EndDate) + @"'";

            // The paging settings below travel to Sql_table under these keys.
            Dictionary<string, object> sqlOptions = new Dictionary<string, object>();
            sqlOptions["isNeedPaging"] = true;
            // CountNub is the starting offset; Convert.ToInt32 turns null into 0 and throws on
            // text that is not a number.
            sqlOptions["startIndex"] = Convert.ToInt32(json.CountNub);
            // Each page holds 50 rows.
            sqlOptions["pageLength"] = 50;

            return SQLDBManger.getDbHelper(json.DbName).Sql_table(sql, sqlOptions);
        }

        ///查询供应商商品最近进货信息
        public override DataTable GetBranchPriceTrack(ReqJsonGetBranchPriceTrack json)
        {
            // Lists past purchase date, price and discount for one product in one branch, skipping
            // rows with an empty SendDate. The product's default unit comes through a LEFT JOIN,
            // so a product without one gets ''.
            string sql = @"SELECT SendDate,SendPrice,SendDiscount,ISNULL(t.UnitID_,'') UnitID FROM PriceTrace 
                                       LEFT JOIN (SELECT PTypeID_,UnitID_ FROM dbo.Belrator_PTypeUnits WHERE IsDefault='1') T ON T.PTypeID_=PriceTrace.Ptypeid
                                        WHERE BranchID='" + QuoteSqlValue(json.BranchID) + @"' 
                                        AND Ptypeid='" + QuoteSqlValue(json.PTypeID) + "' AND SendDate<>'' ";
            return SQLDBManger.getDbHelper(json.DbName).Query(sql).Tables[0];
        }

        /// <summary>
        /// 检查价格排序是否相同过
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="priceTypes"></param>
        /// <returns></returns>
        public override bool CheckPriceSort(string dbName, string priceTypes)
        {
            // Concatenates price types into a comma-prefixed list: LSSJ1 is renamed RetailPrice
            // and 88881 is always added, keeping only those listed in Belrator_PriceTypeEnabled
            // plus 88881 and RetailPrice. The list is compared as one string with a comma followed
            // by priceTypes, so order and count must match exactly. For example, the list
            // ",RetailPrice,88881" matches priceTypes "RetailPrice,88881" and selects 1; any
            // difference selects -1. The concatenation has no ORDER BY, so its sequence is the row
            // order the server produces.
            string sql = @" DECLARE @str VARCHAR(8000);
                                        DECLARE @Linstr VARCHAR(10);
                                        SET @Linstr=',';SET @str='';
                                        SELECT @str=@str+@Linstr+PriceType
                                            FROM (
	                                            Select CASE WHEN PriceTypeID ='LSSJ1' THEN 'RetailPrice' ELSE PriceTypeID  END  PriceType  From PriceType 
	                                            UNION ALL  
	                                            SELECT '88881'
                                            ) A where  PriceType IN (
	                                            SELECT PriceType FROM Belrator_PriceTypeEnabled 
	                                            UNION ALL SELECT '88881' 
	                                            UNION ALL SELECT 'RetailPrice')  
                                        IF (@str='," + QuoteSqlValue(priceTypes) + @"')
                                        BEGIN
	                                        SELECT 1
                                        END
                                        ELSE 
                                        BEGIN
	                                        SELECT -1
                                        END ";
            // The single cell, 1 or -1, is converted to an integer; only 1 yields true.
            decimal result = Convert.ToInt32(SQLDBManger.getDbHelper(dbName).GetFirstCell(sql));
            return result == 1 ? true : false;
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串字面值中的单引号
        /// </summary>
        private static string QuoteSqlValue(object value)
        {
            // Null becomes an empty string; any other value is turned into text with each single
            // quote doubled, so it''s stays one literal inside the quotes the callers add.
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

    }
}
