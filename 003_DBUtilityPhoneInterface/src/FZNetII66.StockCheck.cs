/*
 * Applies a confirmed stock check to an existing bill and answers stock-quantity lookups. Each
 * step builds SQL text and runs it through the DbHelperSQL chosen by the request's DbName.
 * AuditCheckData picks one family of tables from BillType and works in a fixed order: it backs out
 * the bill's virtual goods quantities, deletes detail rows the check did not count, rewrites
 * counted detail rows from CheckQty, deletes empty summary rows and re-totals the rest, re-totals
 * the header, then reapplies virtual quantities and resets serial-number rows. The two stock
 * queries sum quantities per goods item, or per size and color. ToSqlText and ToSqlNumber format
 * every value placed into the SQL text.
 */
using System;
using System.Linq;
using System.Data;
using System.Globalization;
using Model;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// FZ手机接口交互
    /// </summary>
    partial class FZNetII66 : BasePhoneInterface
    {

        #region 三期盘点确认
        /// <summary>
        /// BillType selects the tables: "Buy" and "BuyBack" use the BuyBill family, "Sale" and
        /// "SaleBack" use SaleBill, "DistinctMove" uses StockBill, and any other value uses
        /// SendBill. Each statement is a separate ExecuteSql call. If one throws, the exception
        /// propagates and the statements already run stay applied. The method returns true only
        /// when every call completes.
        /// </summary>
        public override bool AuditCheckData(SubmitBillAudit json, string BillType)
        {
            // Every statement in this method runs on this one helper, selected by the request's
            // DbName.
            DbHelperSQL hs = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName);
            string sql = "";
            string sql2 = "";
            DataTable dt = null;
            //先还原原单据数量
            if (BillType == "Buy" || BillType == "BuyBack")
            {
                // The -1 call runs before any detail row changes, and the matching +1 call at the
                // end runs after all of them. The procedure therefore sees the bill's old rows
                // first and its rewritten rows last. Moving either call breaks that pairing.
                sql = string.Format("exec InOutCheckUpdateGoodsVirtualQty @vchcode ={0},@STableName =N'BuyBillData',@TTableName =N'BuyBillDataDetail',@sign =-1", ToSqlNumber(json.BillNumberID));
            }
            else if (BillType == "Sale" || BillType == "SaleBack")
            {
                sql = string.Format("exec InOutCheckUpdateGoodsVirtualQty @vchcode ={0},@STableName =N'SaleBillData',@TTableName =N'SaleBillDataDetail',@sign =-1", ToSqlNumber(json.BillNumberID));
            }
            else if (BillType == "DistinctMove")
            {
                // A move bill keeps its detail in StockBillDataDetail. The cleanup and rewrite
                // steps below treat its rows by usedtype.
                sql = string.Format("exec InOutCheckUpdateGoodsVirtualQty @vchcode ={0},@STableName =N'StockBillData',@TTableName =N'StockBillDataDetail',@sign =-1", ToSqlNumber(json.BillNumberID));
            }
            else
            {
                // This else branch catches every remaining BillType, including "SameSendCheck" and
                // "DistinctSendCheck", which keep a positive quantity in the rewrite step below.
                sql = string.Format("exec InOutCheckUpdateGoodsVirtualQty @vchcode ={0},@STableName =N'SendBillData',@TTableName =N'SendBillDataDetail',@sign =-1", ToSqlNumber(json.BillNumberID));
            }

            hs.ExecuteSql(sql);

            //找到已经删除的单据先删除，再更新
            if (BillType == "Buy" || BillType == "BuyBack")
            {
                // The LEFT JOIN keeps every detail row of the bill. ISNULL turns a row with no
                // matching check line into 0, so rows the check missed and rows it counted as zero
                // or less are both selected. For example, a detail line for size S, color red with
                // no check line gives CheckQty NULL, which becomes 0, so the line is deleted.
                sql = string.Format(@" SELECT deta.DlyOrder,checkbill.CheckQty,deta.ColorID,deta.SizeID FROM BuyBillDataDetail deta 
                                         LEFT JOIN  BuyBillData bill ON deta.DlyOrder=bill.DlyOrder 
                                         LEFT JOIN Belrator_AuditCheckData checkbill ON checkbill.PTypeID=bill.PtypeId   AND AuditCheckBillID='{1}'
                                        AND deta.SizeID=checkbill.SizeID AND deta.ColorID=checkbill.ColorID 
                                        AND checkbill.BillID=deta.Vchcode AND deta.vchtype=checkbill.BillType
                                        WHERE deta.Vchcode='{0}' and  ISNULL(checkbill.CheckQty,0)<=0 ", ToSqlText(json.BillNumberID), ToSqlText(json.AuditCheckBillID));
                // Only the first result set is read. An empty table skips the deletes.
                dt = hs.Query(sql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string DlyOrder = dt.Rows[i]["DlyOrder"].ToString();
                        // The delete is keyed by DlyOrder, SizeID and ColorID taken from the
                        // selected row, each escaped by ToSqlText.
                        sql = string.Format("delete from BuyBillDataDetail  where DlyOrder='{0}' AND SizeID='{1}' AND ColorID='{2}';", ToSqlText(DlyOrder), ToSqlText(dt.Rows[i]["SizeID"].ToString()), ToSqlText(dt.Rows[i]["ColorID"].ToString()));
                        hs.ExecuteSql(sql);
                    }

                }

            }
            else if (BillType == "Sale" || BillType == "SaleBack")
            {
                // Same selection as the purchase branch, run against the sale detail and summary
                // tables.
                sql = string.Format(@"SELECT deta.DlyOrder,checkbill.CheckQty,deta.ColorID,deta.SizeID FROM SaleBillDataDetail deta 
                                                        LEFT JOIN  SaleBillData bill ON deta.DlyOrder=bill.DlyOrder 
                                                        LEFT JOIN Belrator_AuditCheckData checkbill ON checkbill.PTypeID=bill.PtypeId  AND AuditCheckBillID='{1}'
                                                        AND deta.SizeID=checkbill.SizeID AND deta.ColorID=checkbill.ColorID 
                                                        AND checkbill.BillID=deta.Vchcode AND deta.vchtype=checkbill.BillType
                                                        WHERE deta.Vchcode='{0}' and  ISNULL(checkbill.CheckQty,0)<=0 ", ToSqlText(json.BillNumberID), ToSqlText(json.AuditCheckBillID));
                dt = hs.Query(sql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string DlyOrder = dt.Rows[i]["DlyOrder"].ToString();
                        sql = string.Format("delete from SaleBillDataDetail  where DlyOrder='{0}' AND SizeID='{1}' AND ColorID='{2}';", ToSqlText(DlyOrder), ToSqlText(dt.Rows[i]["SizeID"].ToString()), ToSqlText(dt.Rows[i]["ColorID"].ToString()));
                        hs.ExecuteSql(sql);
                    }

                }

            }
            else if (BillType == "DistinctMove")
            {
                // Unlike the other families, this query also matches the check's DetailID against
                // the detail DlyOrder. It only considers rows with usedtype '1', and it returns
                // PHRows for the delete.
                sql = string.Format(@"SELECT deta.DlyOrder,deta.PHRows,checkbill.CheckQty,deta.ColorID,deta.SizeID 
                                                        FROM dbo.StockBillDataDetail deta 
                                                            LEFT JOIN dbo.StockBillData bill ON deta.DlyOrder=bill.DlyOrder 
                                                            LEFT JOIN Belrator_AuditCheckData checkbill ON checkbill.PTypeID=bill.PtypeId  AND AuditCheckBillID='{1}'
                                                            AND deta.SizeID=checkbill.SizeID AND deta.ColorID=checkbill.ColorID AND deta.DlyOrder=checkbill.DetailID
                                                            AND checkbill.BillID=deta.Vchcode AND deta.vchtype=checkbill.BillType
                                                       WHERE deta.usedtype='1' AND deta.Vchcode='{0}' and  ISNULL(checkbill.CheckQty,0)<=0", ToSqlText(json.BillNumberID), ToSqlText(json.AuditCheckBillID));
                dt = hs.Query(sql).Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // This delete is keyed by PHRows, SizeID and ColorID. It removes every row
                    // sharing those three values, not only the usedtype '1' row found above.
                    sql = @"DELETE FROM StockBillDataDetail  
                                   WHERE PHRows='" + ToSqlText(dr["PHRows"].ToString()) + "' AND SizeID='" + ToSqlText(dr["SizeID"].ToString()) + "' AND ColorID='" + ToSqlText(dr["ColorID"].ToString()) + "'";

                    hs.ExecuteSql(sql);

                }
            }

            else
            {
                // Same selection as the purchase branch, run against the SendBill tables.
                sql = string.Format(@"SELECT deta.DlyOrder,checkbill.CheckQty,deta.ColorID,deta.SizeID FROM SendBillDataDetail deta 
                                        LEFT JOIN  SendBillData bill ON deta.DlyOrder=bill.DlyOrder 
                                        LEFT JOIN Belrator_AuditCheckData checkbill ON checkbill.PTypeID=bill.PtypeId  AND AuditCheckBillID='{1}'
                                        AND deta.SizeID=checkbill.SizeID AND deta.ColorID=checkbill.ColorID 
                                        AND checkbill.BillID=deta.Vchcode AND deta.vchtype=checkbill.BillType
                                        WHERE deta.Vchcode='{0}' and  ISNULL(checkbill.CheckQty,0)<=0", ToSqlText(json.BillNumberID), ToSqlText(json.AuditCheckBillID));
                dt = hs.Query(sql).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string DlyOrder = dt.Rows[i]["DlyOrder"].ToString();
                        sql = string.Format("delete from SendBillDataDetail  where DlyOrder='{0}' AND SizeID='{1}' AND ColorID='{2}';", ToSqlText(DlyOrder), ToSqlText(dt.Rows[i]["SizeID"].ToString()), ToSqlText(dt.Rows[i]["ColorID"].ToString()));
                        hs.ExecuteSql(sql);
                    }

                }

            }

            // 更新单据数量和金额

            for (int i = 0; i < json.AuditCheckData.Count; i++)
            {
                // Each check line is escaped once here. ToSqlNumber turns a non-numeric CheckQty
                // into "0", so such a line sets the detail row to zero instead of deleting it.
                string PTypeID = ToSqlText(json.AuditCheckData[i].PTypeID);
                string SizeID = ToSqlText(json.AuditCheckData[i].SizeID);
                string ColorID = ToSqlText(json.AuditCheckData[i].ColorID);
                string CheckQty = ToSqlNumber(json.AuditCheckData[i].CheckQty);
                #region

                if (BillType == "Buy" || BillType == "BuyBack")
                {
                    // A purchase return is stored with negative quantities. A CheckQty of 5
                    // becomes "-5", while "Buy" keeps 5.
                    if (BillType == "BuyBack")
                    {
                        CheckQty = "-" + CheckQty;
                    }
                    // Only the one detail row whose DlyOrder equals the check line's DetailID is
                    // changed. Money columns are the new quantity times the summary row's prices.
                    // For example, qty -5 with Price 20 gives Total -100.
                    sql = string.Format(@"UPDATE  deta 
                                                        SET deta.qty='{0}',
                                                                deta.Total={0}*bill.Price,
                                                                deta.BargainTotal={0}*bill.DiscountPrice,
                                                                deta.Tax_total={0}*bill.Tax_price,
                                                                deta.DiscountTotal={0}*bill.DiscountPrice,
                                                                deta.SaleMoney={0}*bill.DiscountPrice
                                                        FROM BuyBillDataDetail deta 
                                                        JOIN  BuyBillData bill ON deta.DlyOrder=bill.DlyOrder 
                                                        WHERE deta.Vchcode='{1}' AND deta.ColorID='{2}' AND deta.SizeID='{3}' AND bill.PtypeId='{4}' 
                                                        AND deta.DlyOrder='{5}'
                                                ", CheckQty, ToSqlText(json.BillNumberID), ColorID, SizeID, PTypeID, ToSqlText(json.AuditCheckData[i].DetailID));

                    hs.ExecuteSql(sql);
                }
                else if (BillType == "Sale" || BillType == "SaleBack")
                {
                    // Here the plain sale is the negative case and the sale return stays positive,
                    // the reverse of the purchase branch.
                    if (BillType == "Sale")
                    {
                        CheckQty = "-" + CheckQty;
                    }
                    sql = string.Format(@"UPDATE  deta 
                                                        SET deta.qty='{0}',
                                                                deta.Total={0}*bill.Price,
                                                                deta.BargainTotal={0}*bill.DiscountPrice,
                                                                deta.Tax_total={0}*bill.Tax_price,
                                                                deta.DiscountTotal={0}*bill.DiscountPrice,
                                                                deta.SaleMoney={0}*bill.DiscountPrice
                                                        FROM SaleBillDataDetail deta 
                                                        JOIN  SaleBillData bill ON deta.DlyOrder=bill.DlyOrder 
                                                        WHERE deta.Vchcode='{1}' AND deta.ColorID='{2}' AND deta.SizeID='{3}' AND bill.PtypeId='{4}' 
                                                        AND deta.DlyOrder='{5}'
                                                ", CheckQty, ToSqlText(json.BillNumberID), ColorID, SizeID, PTypeID, ToSqlText(json.AuditCheckData[i].DetailID));

                    hs.ExecuteSql(sql);
                }
                else if (BillType == "DistinctMove")
                {
                    // The sign is chosen per row in SQL. With CheckQty 3, a usedtype '1' row gets
                    // qty -3 and any other row gets 3, and every money column follows that signed
                    // quantity.
                    sql = string.Format(@"UPDATE  deta 
                                                            SET deta.qty=CASE WHEN deta.usedtype='1' THEN -{0} ELSE {0} END,
                                                                    deta.Total=(CASE WHEN deta.usedtype='1' THEN -{0} ELSE {0} END)*bill.Price,
                                                                    deta.BargainTotal=(CASE WHEN deta.usedtype='1' THEN -{0} ELSE {0} END)*bill.DiscountPrice,
                                                                    deta.Tax_total=(CASE WHEN deta.usedtype='1' THEN -{0} ELSE {0} END)*bill.Tax_price,
                                                                    deta.DiscountTotal=(CASE WHEN deta.usedtype='1' THEN -{0} ELSE {0} END)*bill.DiscountPrice,
                                                                    deta.SaleMoney=(CASE WHEN deta.usedtype='1' THEN -{0} ELSE {0} END)*bill.DiscountPrice
                                                            FROM StockBillDataDetail deta 
                                                                    JOIN  StockBillData bill ON deta.DlyOrder=bill.DlyOrder 
                                                            WHERE deta.Vchcode='{1}' AND deta.ColorID='{2}' AND deta.SizeID='{3}' AND bill.PtypeId='{4}'
                                                                    AND deta.DlyOrder='{5}' ", CheckQty, ToSqlText(json.BillNumberID), ColorID, SizeID, PTypeID, ToSqlText(json.AuditCheckData[i].DetailID));

                    hs.ExecuteSql(sql);
                }
                else
                {
                    // Send-type bills are stored negative except the two check types named here.
                    if (BillType != "SameSendCheck" && BillType != "DistinctSendCheck")
                    {
                        CheckQty = "-" + CheckQty;
                    }
                    // Discounted amounts come from Price*Discount/100 rather than DiscountPrice.
                    // For example, qty 4, Price 50 and Discount 90 give 4*50*90/100 = 180.
                    sql = string.Format(@"UPDATE  deta 
                                                        SET deta.qty='{0}',
                                                                deta.Total={0}*bill.Price,
                                                                deta.BargainTotal={0}*bill.Price*bill.Discount/100,
                                                                deta.Tax_total={0}*bill.Tax_price,
                                                                deta.DiscountTotal={0}*bill.Price*bill.Discount/100,
                                                                deta.SaleMoney={0}*bill.Price*bill.Discount/100
                                                        FROM SendBillDataDetail deta 
                                                        JOIN  SendBillData bill ON deta.DlyOrder=bill.DlyOrder 
                                                        WHERE deta.Vchcode='{1}' AND deta.ColorID='{2}' AND deta.SizeID='{3}' AND bill.PtypeId='{4}' 
                                                        AND deta.DlyOrder='{5}'
                                                ", CheckQty, ToSqlText(json.BillNumberID), ColorID, SizeID, PTypeID, ToSqlText(json.AuditCheckData[i].DetailID));
                    hs.ExecuteSql(sql);
                }
                #endregion

            }

            //更新单据主表
            if (BillType == "Buy" || BillType == "BuyBack")
            {

                // This runs after the detail deletes, so a summary row whose every detail line was
                // removed is dropped before re-totaling.
                sql = string.Format(@"DELETE FROM BuyBillData WHERE Vchcode ='{0}' 
                                        AND NOT EXISTS(SELECT 1 FROM BuyBillDataDetail 
                                        WHERE BuyBillDataDetail.DlyOrder = BuyBillData.DlyOrder) 
                                        ", ToSqlText(json.BillNumberID));
                hs.ExecuteSql(sql);
                // The derived table sums Qty per DlyOrder over the whole detail table. The join
                // then writes each summary row's quantity and amounts from that sum. CostTotal is
                // also priced with DiscountPrice. This must follow the detail rewrite, or the old
                // quantities would be summed.
                sql = string.Format(@"UPDATE  bill 
                                        SET bill.qty=deta.Qty,bill.Total=deta.Qty*bill.Price,
                                                bill.BargainTotal=deta.Qty*bill.DiscountPrice,
                                                bill.Tax_total=deta.Qty*bill.Tax_price,
                                                bill.CostTotal=deta.Qty*bill.DiscountPrice,
                                                bill.DiscountTotal=deta.Qty*bill.DiscountPrice,
                                                bill.SaleMoney=deta.Qty*bill.DiscountPrice
                                        FROM  BuyBillData bill
                                        JOIN 
                                        (SELECT SUM(Qty)Qty,DlyOrder FROM  BuyBillDataDetail GROUP BY DlyOrder,Vchcode )deta    
                                        ON deta.DlyOrder=bill.DlyOrder 
                                        WHERE bill.Vchcode='{0}'", ToSqlText(json.BillNumberID));

                hs.ExecuteSql(sql);
            }
            else if (BillType == "Sale" || BillType == "SaleBack")
            {
                // Same summary cleanup and re-total as the purchase branch, for the sale tables.
                sql = string.Format(@"DELETE FROM SaleBillData WHERE Vchcode ='{0}' 
                                        AND NOT EXISTS(SELECT 1 FROM SaleBillDataDetail 
                                        WHERE SaleBillDataDetail.DlyOrder = SaleBillData.DlyOrder) 
                                        ", ToSqlText(json.BillNumberID));
                hs.ExecuteSql(sql);
                sql = string.Format(@"UPDATE  bill 
                                        SET bill.qty=deta.Qty,bill.Total=deta.Qty*bill.Price,
                                                bill.BargainTotal=deta.Qty*bill.DiscountPrice,
                                                bill.Tax_total=deta.Qty*bill.Tax_price,
                                                bill.CostTotal=deta.Qty*bill.DiscountPrice,
                                                bill.DiscountTotal=deta.Qty*bill.DiscountPrice,
                                                bill.SaleMoney=deta.Qty*bill.DiscountPrice
                                        FROM  SaleBillData bill
                                        JOIN 
                                        (SELECT SUM(Qty)Qty,DlyOrder FROM  SaleBillDataDetail GROUP BY DlyOrder,Vchcode )deta    
                                        ON deta.DlyOrder=bill.DlyOrder 
                                        WHERE bill.Vchcode='{0}'", ToSqlText(json.BillNumberID));

                hs.ExecuteSql(sql);
            }
            else if (BillType == "DistinctMove")
            {
                // Same summary cleanup and re-total for the move tables. The detail sum here
                // includes rows of every usedtype.
                sql = string.Format(@"DELETE FROM StockBillData WHERE Vchcode ='{0}' 
                                        AND NOT EXISTS(SELECT 1 FROM StockBillDataDetail 
                                        WHERE StockBillDataDetail.DlyOrder = StockBillData.DlyOrder) 
                                        ", ToSqlText(json.BillNumberID));
                hs.ExecuteSql(sql);
                sql = string.Format(@"UPDATE  bill 
                                        SET bill.qty=deta.Qty,bill.Total=deta.Qty*bill.Price,
                                                bill.BargainTotal=deta.Qty*bill.DiscountPrice,
                                                bill.Tax_total=deta.Qty*bill.Tax_price,
                                                bill.CostTotal=deta.Qty*bill.DiscountPrice,
                                                bill.DiscountTotal=deta.Qty*bill.DiscountPrice,
                                                bill.SaleMoney=deta.Qty*bill.DiscountPrice
                                        FROM  StockBillData bill
                                        JOIN 
                                        (SELECT SUM(Qty)Qty,DlyOrder FROM  StockBillDataDetail GROUP BY DlyOrder,Vchcode )deta    
                                        ON deta.DlyOrder=bill.DlyOrder 
                                        WHERE bill.Vchcode='{0}'", ToSqlText(json.BillNumberID));

                hs.ExecuteSql(sql);
            }
            else
            {
                sql = string.Format(@"DELETE FROM SendBillData WHERE Vchcode ='{0}' 
                                        AND NOT EXISTS(SELECT 1 FROM SendBillDataDetail 
                                        WHERE SendBillDataDetail.DlyOrder = SendBillData.DlyOrder) 
                                        ", ToSqlText(json.BillNumberID));
                hs.ExecuteSql(sql);
                // As in the send detail rewrite, discounted and cost amounts use the Discount
                // percentage on Price.
                sql = string.Format(@"UPDATE  bill 
                                        SET bill.qty=deta.Qty,bill.Total=deta.Qty*bill.Price,
                                                bill.BargainTotal=deta.Qty*bill.Price*bill.Discount/100,
                                                bill.Tax_total=deta.Qty*bill.Tax_price,
                                                bill.CostTotal=deta.Qty*bill.Price*bill.Discount/100,
                                                bill.DiscountTotal=deta.Qty*bill.Price*bill.Discount/100,
                                                bill.SaleMoney=deta.Qty*bill.Price*bill.Discount/100
                                        FROM  SendBillData bill
                                        JOIN 
                                        (SELECT SUM(Qty)Qty,DlyOrder FROM  SendBillDataDetail GROUP BY DlyOrder,Vchcode )deta    
                                        ON deta.DlyOrder=bill.DlyOrder 
                                        WHERE bill.Vchcode='{0}'", ToSqlText(json.BillNumberID));

                hs.ExecuteSql(sql);

            }


            #region 更改主表信息

            if (BillType == "Buy" || BillType == "BuyBack")
            {

                // The aggregate has no GROUP BY, so it always returns one row and the header is
                // always updated. ABS turns signed totals positive; for example, summary
                // quantities -3 and -2 give a header qty of 5. If no summary rows remain, SUM
                // yields NULL and the header values become NULL.
                sql = string.Format(@"UPDATE bill SET bill.total=ABS(deta.Total),bill.qty=ABS(deta.qty)
                                            FROM  BuyBill bill,(SELECT SUM(Qty) Qty,Sum(DiscountTotal) Total FROM  BuyBillData WHERE Vchcode='{0}' ) deta    
                                            WHERE bill.Vchcode='{0}'", ToSqlText(json.BillNumberID));
                hs.ExecuteSql(sql);
            }
            else if (BillType == "Sale" || BillType == "SaleBack")
            {
                sql = string.Format(@"UPDATE bill SET bill.total=ABS(deta.Total),bill.qty=ABS(deta.qty)
                                            FROM  SaleBill bill,(SELECT SUM(Qty) Qty,Sum(DiscountTotal) Total FROM  SaleBillData WHERE Vchcode='{0}' ) deta    
                                            WHERE bill.Vchcode='{0}'", ToSqlText(json.BillNumberID));
                hs.ExecuteSql(sql);
            }
            else if (BillType == "DistinctMove")
            {
                // Only usedtype '1' summary rows count toward a move bill's header, so each moved
                // quantity is counted once.
                sql = string.Format(@"UPDATE bill SET bill.total=ABS(deta.Total),bill.qty=ABS(deta.qty)
                                            FROM  StockBill bill,(SELECT SUM(Qty) Qty,Sum(DiscountTotal) Total FROM  StockBillData WHERE Vchcode='{0}' AND UsedType='1' ) deta    
                                            WHERE bill.Vchcode='{0}'", ToSqlText(json.BillNumberID));
                hs.ExecuteSql(sql);
            }
            else
            {
                sql = string.Format(@"UPDATE bill SET bill.total=ABS(deta.Total),bill.qty=ABS(deta.qty)
                                            FROM  SendBill bill,(SELECT SUM(Qty) Qty,Sum(DiscountTotal) Total FROM  SendBillData WHERE Vchcode='{0}' ) deta    
                                            WHERE bill.Vchcode='{0}'", ToSqlText(json.BillNumberID));
                hs.ExecuteSql(sql);
            }
            #endregion

            // Both statements are built first and run together below, after all table changes are
            // done.
            if (BillType == "Buy" || BillType == "BuyBack")
            {
                // With sign 1, the procedure reapplies virtual quantities from the rows as they
                // now stand.
                sql = string.Format("exec InOutCheckUpdateGoodsVirtualQty @vchcode ={0},@STableName =N'BuyBillData',@TTableName =N'BuyBillDataDetail',@sign =1", ToSqlNumber(json.BillNumberID));
                // ReSetSNPhrows receives the bill id and the header, summary and detail table
                // names of the same family.
                sql2 = string.Format("exec ReSetSNPhrows @Vchcode = {0}, @FtableName = N'BuyBill',@StableName = N'BuyBillData',@TtableName = N'BuyBillDataDetail'", ToSqlNumber(json.BillNumberID));

            }
            else if (BillType == "Sale" || BillType == "SaleBack")
            {
                sql = string.Format("exec InOutCheckUpdateGoodsVirtualQty @vchcode ={0},@STableName =N'SaleBillData',@TTableName =N'SaleBillDataDetail',@sign =1", ToSqlNumber(json.BillNumberID));
                sql2 = string.Format("exec ReSetSNPhrows @Vchcode = {0}, @FtableName = N'SaleBill',@StableName = N'SaleBillData',@TtableName = N'SaleBillDataDetail'", ToSqlNumber(json.BillNumberID));

            }
            else if (BillType == "DistinctMove")
            {
                sql = string.Format("exec InOutCheckUpdateGoodsVirtualQty @vchcode ={0},@STableName =N'StockBillData',@TTableName =N'StockBillDataDetail',@sign =1", ToSqlNumber(json.BillNumberID));
                sql2 = string.Format("exec ReSetSNPhrows @Vchcode = {0}, @FtableName = N'StockBill',@StableName = N'StockBillData',@TtableName = N'StockBillDataDetail'", ToSqlNumber(json.BillNumberID));

            }
            else
            {
                sql = string.Format("exec InOutCheckUpdateGoodsVirtualQty @vchcode ={0},@STableName =N'SendBillData',@TTableName =N'SendBillDataDetail',@sign =1", ToSqlNumber(json.BillNumberID));
                sql2 = string.Format("exec ReSetSNPhrows @Vchcode = {0}, @FtableName = N'SendBill',@StableName = N'SendBillData',@TtableName = N'SendBillDataDetail'", ToSqlNumber(json.BillNumberID));
            }

            // Virtual quantities are reapplied before serial-number rows are reset, and both run
            // after all the rewrites above.
            hs.ExecuteSql(sql);
            hs.ExecuteSql(sql2);
            return true;
        }
        #endregion


        #region 获取单据表名

        /// <summary>
        /// Maps a bill type ID string to its header table name. Several IDs share one table; for
        /// example, "34" and "6" both give "BuyBill".
        /// </summary>
        public string GetGJPTabName(string billTypeID)
        {
            switch (billTypeID)
            {
                case "8"://批发订单
                case "7"://批发订货单
                case "211"://电商订单
                    return "DlyNdxOrder";
                case "34"://采购入库
                case "6"://采购退货
                    return "BuyBill";
                case "11"://批发退货
                case "45"://批发出库
                case "24"://销售退货
                    return "SaleBill";
                case "100"://二维码零售
                case "12"://零售
                    return "RetailBill";
                case "17"://调拨
                    return "StockBill";
                case "222"://送货
                case "225"://代销
                case "226"://退货
                    return "SendBill";
                case "4"://收款
                case "66"://付款
                case "36"://费用单
                    return "MoneyBill";
                default:
                    // Any ID not listed yields an empty string, so a caller must check for it
                    // before using the result as a table name.
                    return "";
            }
        }
        #endregion


        #region 获取商品库存
        /// <summary>
        /// Sums stock per goods item across the warehouses that match. PTypeID_ goes into IN (...)
        /// unquoted, so it must already be a valid SQL value list. STypeID_ is appended directly
        /// after S.BranchID, so it must carry its own operator and value.
        /// </summary>
        public override System.Data.DataTable GetPTypeStockQty(GetPTypeStockQty json)
        {
            // Deleted goods are excluded. KTypeID_ is a prefix match, so an empty value matches
            // every warehouse. ISNULL and CAST return the sum as a float.
            string strSql = string.Format(@"SELECT  P.TypeID AS PTypeID,CAST(ISNULL(SUM(GS.Qty), '0') AS FLOAT) AS StockQty
                                                            FROM  GoodsStocks GS,PType P,Stock S
                                                        WHERE
                                                                GS.PTypeID = P.TypeID
                                                                AND GS.KTypeID = s.TypeID
                                                                AND P.Deleted = '0'
                                                                AND GS.PTypeID in ({0})
                                                                AND GS.KTypeID LIKE '{1}%'
                                                                AND S.BranchID {2}
                                                        GROUP BY P.TypeID", json.PTypeID_, ToSqlText(json.KTypeID_), json.STypeID_);
            // The helper is looked up per call from the request's DbName, and the first result set
            // is returned as is.
            return DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).Query(strSql).Tables[0];
        }
        #endregion

        #region 获取商品库存明细
        public override System.Data.DataTable GetPTypeStockQtyDetail(GetPTypeStockQtyDetail json)
        {
            // Joins Color and Size to return their names with the IDs. Rows with zero quantity are
            // dropped before grouping, so a size or color whose only rows are zero does not
            // appear. Unlike the summary query, a single quoted PTypeID_ is expected.
            string strSql = string.Format(@"SELECT  Size.Name SizeName,Color.Name ColorName,P.TypeID AS PTypeID,GS.SizeId,GS.ColorId,SUM(GS.Qty) StockQty
                                                                FROM  Goodsstockdetail GS,PType P,Stock S,Color,Size
                                                        WHERE   GS.PTypeID = P.TypeID
                                                                AND Color.ColorID=gs.ColorId
                                                                AND Size.SizeId=gs.SizeId
                                                                AND GS.KTypeID = s.TypeID
                                                                AND P.Deleted = '0'
                                                                AND GS.PTypeID ='{0}'
                                                                AND GS.Qty<>0
                                                                AND GS.KTypeID LIKE '{1}%'
                                                                AND S.BranchID {2}
                                                        GROUP BY P.TypeID,GS.SizeId,GS.ColorId,Size.Name,Color.Name", ToSqlText(json.PTypeID_), ToSqlText(json.KTypeID_), json.STypeID_);
            // Returns the first result set, with one row per goods item, size and color.
            return DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).Query(strSql).Tables[0];
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. Convert.ToString of null gives an empty string.
        /// </summary>
        private static string ToSqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Produces an unquoted numeric literal for the exec calls and the CheckQty rewrite.
        /// </summary>
        private static string ToSqlNumber(object value)
        {
            decimal number;
            // NumberStyles.Number accepts a leading sign, thousands separators and a decimal point
            // in invariant format. For example, "1,234.50" parses and is written back as
            // "1234.50".
            if (decimal.TryParse(Convert.ToString(value), NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            // Any value that does not parse, including null or empty text, becomes "0".
            return "0";
        }
    }
}
