/*
 * Builds one SQL query that lists the line items of a bill and returns the rows fetched through
 * SQLDBManger for the database named by DbName. The query text is chosen first by the business
 * mode in IsBusiness and then by the bill type in BillTypeID. Before any text is built, a sort
 * code is turned into an ORDER BY tail, and the bill type and bill number are quoted with the two
 * private helpers at the end. The chosen SELECT is appended to a StringBuilder, and one call at
 * the end runs it. The product branches join header and detail tables on DlyOrder with products,
 * colors, sizes, warehouses and units, while the money-bill branches read account rows instead.
 */
using DBUtility.DBManager;
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace DBUtility.PhoneInterface
{
    partial class FZNetII66:BasePhoneInterface
    {
        /// <summary>
        /// Returns the rows of the bill whose vchcode is BillNumberID and whose vchtype is
        /// BillTypeID. In Woolorder mode, BillNumberID may be a comma-separated list of codes.
        /// </summary>
        public override System.Data.DataTable GetBusinessBillListReport(string DbName, string SortID, string UsedType, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            System.Text.StringBuilder str = new StringBuilder();
            System.Data.DataTable dt = new DataTable();
            // Stays empty unless SortID is one of the six codes below, so without a match the
            // query ends with no ORDER BY.
            string Order = "";
            // A null SortID skips the whole chain. Each test trims the code, so " 3 " still
            // matches 3.
            if (SortID != null)
            {
                if (SortID.ToString().Trim() == "1")
                {
                    // UnitQty, Total and Price are built as text, so the rows are sorted by the
                    // numbers they come from; SQL Server takes a select alias in ORDER BY only on
                    // its own, not inside an expression such as a cast.
                    Order = " order by abs(e.Qty) desc ";
                }
                else if (SortID.ToString().Trim() == "2")
                {
                    // Codes come in pairs: odd codes sort descending and even codes ascending, by
                    // quantity (1, 2), line total (3, 4) or price (5, 6).
                    Order = " order by abs(e.Qty) asc  ";
                }
                else if (SortID.ToString().Trim() == "3")
                {
                    // The sort uses abs() because the stored values can be negative, while the
                    // columns shown are their absolute values.
                    Order = " order by abs(e.total) desc  ";
                }
                else if (SortID.ToString().Trim() == "4")
                {
                    Order = " order by abs(e.total) asc  ";
                }
                else if (SortID.ToString().Trim() == "5")
                {
                    // a.Price is on the header alias, while quantity and total are on the detail
                    // alias e. The Woolorder branch rewrites only the e. alias, so the price sort
                    // goes through unchanged there.
                    Order = " order by abs(a.Price) desc  ";
                }
                else if (SortID.ToString().Trim() == "6")
                {
                    Order = " order by abs(a.Price) asc  ";
                }
            }

            // BillTypeID is escaped before the comparisons below, so the tests against "218", "24"
            // and the rest see the escaped text. Plain digits are not changed by it.
            BillTypeID = EscapeSqlText(BillTypeID);
            // Only the Woolorder query matches vchcode with IN, so only there is BillNumberID
            // turned into a quoted list. The other modes compare it with = inside quotes that the
            // query text supplies itself.
            if (IsBusiness != "Woolorder")
            {
                BillNumberID = EscapeSqlText(BillNumberID);
            }
            else
            {
                // Example: the input A01, 'B02' becomes 'A01','B02', ready to go inside a.vchcode
                // in (...).
                BillNumberID = ToSqlTextList(BillNumberID);
            }

            //查询条件
            switch (IsBusiness)
            {
                // Woolaudit and Wooldraft share one set of queries over the BakDly header and
                // bakdlydetail detail tables. The bill type then picks the columns and joins.
                case "Woolaudit":  
                case "Wooldraft":  
                    // The 218 query drops rows whose warehouse id is '99999'. Because s comes from
                    // a left join, rows with no matching warehouse drop out too, since a NULL
                    // compared with <> is not true.
                    if (BillTypeID == "218")
                    {
                        // Unit is b.Unit1 when a.unit is '0' and b.Unit2 when it is '1'. Any other
                        // value yields NULL.
                        str.Append("  select a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal, abs(a.[Convert]) Preferential, a.UsedType, b.TypeID PTypeId, b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        // Both branches of each of these CASE expressions give the absolute value
                        // as decimal(20,8) text. A quantity of 3 comes out as '3.00000000', and
                        // 2.5 comes out as '2.50000000'.
                        str.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        // Discount is divided by 100 before it is formatted, so the returned text
                        // is that factor rather than the stored figure.
                        str.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        // DiscountPrice is Price times Discount/100, and DiscountTotal also
                        // multiplies by the quantity. For example, a Price of 20 with a
                        // Discount/100 of 0.9 gives 18, and with a Qty of 5 gives a DiscountTotal
                        // of 90.
                        str.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        str.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        // Remark is a fixed '0' and BarCode carries b.Type. The color and size
                        // columns come from the detail row's ColorID and SizeID through the color
                        // and size tables.
                        str.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(200))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        str.Append(" BakDly   ");
                        // Only the warehouse is a left join, and it sits right after a because its
                        // ON clause refers to a. The comma-listed tables that follow are inner
                        // joins whose conditions are in the WHERE clause.
                        str.Append(" a left join Stock  s on s.typeid =a.ktypeid,  ");
                        str.Append(" bakdlydetail e,size c,color d,  ");
                        // The detail table holds one row per color and size, so a header line with
                        // three size rows yields three result rows that share a DlyOrder.
                        str.Append(" ptype b,Belrator_PTypeUnits wpu  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID  and s.TypeID<>'99999'  ");
                        // The unit row is found by position: SingleUnit 0 matches UnitNum 1, and
                        // SingleUnit 1 matches UnitNum 2. A product without such a
                        // Belrator_PTypeUnits row loses its lines, because this is an inner join.
                        str.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)   ");
                        // BillNumberID and BillTypeID go inside quotes after their single quotes
                        // were doubled above. Order, when it is set, ends the statement.
                        str.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + Order);
                        
                    }
                    // For the 24 type, the warehouse comes from the bill index dlyndx, matched on
                    // vchcode, rather than from the line itself.
                    if (BillTypeID == "24")
                    {
                        // A line with UsedType '1' shows the warehouse of l.ktypeid (alias s). Any
                        // other UsedType shows the warehouse of l.KtypeId2 (table stock).
                        str.Append("  select a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,a.UsedType,case when a.UsedType='1' THEN s.usercode  else    stock.usercode   end KTypeCode,  ");
                        str.Append("   case when a.UsedType='1' THEN s.fullname  else    stock.fullname   end KTypeName, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        str.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        str.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        str.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(abs(a.Price)*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(abs(a.Price)*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        str.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,    '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        str.Append(" bakdly a,  ");
                        str.Append(" bakdlydetail e,size c,color d,  ");
                        // Both warehouse joins hang on dlyndx l. l is tied to the lines only by
                        // a.Vchcode=l.Vchcode in the WHERE clause, so more than one dlyndx row per
                        // vchcode would repeat each line.
                        str.Append(" ptype b,Belrator_PTypeUnits wpu  ,dlyndx l left join Stock  s on s.typeid =l.ktypeid left join stock on stock.TypeID=l.KtypeId2  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        str.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)   ");
                        // Because the dlyndx link is a WHERE condition, a line whose vchcode has
                        // no index row does not appear.
                        str.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'  and a.Vchcode=l.Vchcode " + Order);
                    }
                    else if (BillTypeID == "4")
                    {
                        // Money bills have no product lines. The account from Atype fills PTypeId,
                        // PTypeCode and PTypeName, only Total is computed, and the other product
                        // columns are returned as '' under the same names, with a.comment added.
                        str.Append("    select   a.DlyOrder DlyOrder,a.vchcode vchcode,a.UsedType,a.AtypeId  PTypeId,atype.UserCode PTypeCode,Atype.FullName AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, '' Unit,'' unitID_,     ");
                        str.Append("  '' UnitQty,       ");
                        str.Append("  '' Price,     CASE WHEN Cast( abs(a.total)    ");
                        str.Append("  as int)=  abs(a.total)  THEN Cast(Cast(  abs(a.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(a.total)    ");
                        str.Append("  as decimal(20,8)) as varchar(2000)) END as Total,        ");
                        str.Append("  ''  Discount,      ");
                        str.Append("   '' DiscountPrice,        ");
                        str.Append("  '' DiscountTotal,      ");
                        // MoneyBillA is read with no detail table, so each row is a header row
                        // with its own total and comment, and its warehouse comes from a.ktypeid.
                        str.Append("   '' Retailprice,  '0' AS Remark, a.comment,'' BarCode, '' ColorID,'' Color,'' SizeID,'' Size  from      MoneyBillA    a left join   ");
                        str.Append("     Stock  s on s.typeid =a.ktypeid    left join Atype on a.AtypeId=Atype.TypeID    ");
                        // GROUP BY merges rows with the same line, used type, account, warehouse, total and comment
                        // into one. No Order is appended here, so sort codes have no effect for
                        // this type.
                        str.Append("where a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   GROUP by a.AtypeId,atype.UserCode,Atype.FullName,s.usercode,   s.fullname,a.Total,a.Comment,a.DlyOrder,a.vchcode,a.UsedType     ");

                    }
                    else if (BillTypeID == "34" || BillTypeID == "6")
                    {
                        // Types 34 and 6 build the same columns and joins as the final else branch
                        // of this mode, reading BakDly lines with each line's own warehouse.
                        str.Append(" select a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
                        str.Append(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        str.Append(" Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        str.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        // This DiscountTotal takes the absolute price and quantity separately. For
                        // example, Price -20, Discount/100 of 0.9 and Qty -5 still give 90.
                        str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        str.Append(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,    '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        str.Append(" bakdly   ");
                        str.Append(" a left join Stock  s on s.typeid =a.ktypeid,  ");
                        str.Append(" bakdlydetail e,size c,color d,  ");
                        str.Append(" ptype b,Belrator_PTypeUnits wpu where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        str.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  ");
                        str.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + Order);
                    }


                    else if (BillTypeID == "11" || BillTypeID == "24")
                    {

                        // This branch uses the same columns and joins as the 34/6 branch; only the
                        // bill types that reach it differ.
                        str.Append(" select  a.DlyOrder DlyOrder,a.vchcode vchcode, abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
                        str.Append(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        str.Append(" Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs( a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        str.Append(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        str.Append(" BakDly   ");
                        str.Append(" a left join Stock  s on s.typeid =a.ktypeid,  ");
                        str.Append(" bakdlydetail e,size c,color d,  ");
                        str.Append(" ptype b,Belrator_PTypeUnits wpu where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        str.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  ");
                        str.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + Order);
                    }

                    else if (BillTypeID == "12")
                    {

                        // Type 12 repeats the same line query, including the handling of the sort
                        // codes.
                        str.Append(" select   a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
                        str.Append(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        str.Append(" Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs( a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        str.Append(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,    '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        str.Append(" BakDly   ");
                        str.Append(" a left join Stock  s on s.typeid =a.ktypeid,  ");
                        str.Append(" bakdlydetail e,size c,color d,  ");
                        str.Append(" ptype b,Belrator_PTypeUnits wpu where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        str.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  ");
                        str.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + Order);
                    }
                    else
                    {

                        // Bill types not matched by the 24, 4, 34, 6, 11 and 12 tests fall through
                        // to this generic line query: the BakDly header, bakdlydetail per color
                        // and size, the line's own warehouse and the product's unit row.
                        str.Append(" select a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
                        str.Append(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        str.Append(" Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        str.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        str.Append(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        str.Append(" BakDly   ");
                        str.Append(" a left join Stock  s on s.typeid =a.ktypeid,  ");
                        str.Append(" bakdlydetail e,size c,color d,  ");
                        str.Append(" ptype b,Belrator_PTypeUnits wpu where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        str.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  ");
                        str.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + Order);

                    }
                    // Leaves the switch with the whole statement in str. Nothing more is added
                    // before it runs.
                    break;
                case "Woolprocess":  //加工中心
                    // Woolprocess reads DlyData and DlyDataDetail instead of the BakDly pair, with
                    // the same column layout for each bill type. Like the audit query for 218,
                    // this one leaves out warehouse id '99999'.
                    if (BillTypeID == "218")
                    {
                         // Unlike the audit query for 218, this one returns no UsedType column.
                         str.Append(" select   a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,a.ColorId ColorID,d.name Color,e.SizeID SizeID,c.name Size,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,  wpu.unitid_ as unitID_, ");
                         str.Append(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                         str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                         str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                         str.Append(" Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,     ");
                         str.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                         str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                         str.Append(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        // DlyData is the header side and DlyDataDetail the per-color-and-size
                        // side, joined on DlyOrder as in the audit queries.
                        str.Append(" DlyData  ");
                        str.Append(" a left join Stock  s on s.typeid =a.ktypeid,  ");
                        str.Append(" DlyDataDetail e,size c,color d,  ");
                        // Because s is left joined, this filter also drops lines with no matching
                        // warehouse, since NULL <> '99999' is not true.
                        str.Append(" ptype b,Belrator_PTypeUnits wpu where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID  and s.TypeID<>'99999'     ");
                        str.Append(" and  e.SizeID=c.SizeID and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ");
                        str.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + Order);

                    }
                    else if (BillTypeID == "24")
                    {
                        // As in the audit mode, UsedType '1' picks the warehouse from l.ktypeid,
                        // and any other value picks the one from l.KtypeId2.
                        str.Append("  select a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,a.UsedType,case when a.UsedType='1' THEN s.usercode  else    stock.usercode   end KTypeCode,  ");
                        str.Append("   case when a.UsedType='1' THEN s.fullname  else    stock.fullname   end KTypeName, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
                        str.Append("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        str.Append("  Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
                        str.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        str.Append(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(abs(a.Price)*(a.Discount/100)*e.Qty) as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        str.Append("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,      '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        str.Append(" DlyData a,  ");
                        str.Append(" DlyDataDetail e,size c,color d,  ");
                        // dlyndx is tied to the lines only through a.Vchcode=l.Vchcode below, so
                        // every index row with that vchcode pairs with every line.
                        str.Append(" ptype b,Belrator_PTypeUnits wpu  ,dlyndx l left join Stock  s on s.typeid =l.ktypeid left join stock on stock.TypeID=l.KtypeId2  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        str.Append(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)   ");
                        str.Append("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'  and a.Vchcode=l.Vchcode ");
                        // The GROUP BY covers the selected source columns plus a.comment. Rows
                        // that the joins produce more than once, for example from several matching
                        // dlyndx rows, therefore collapse into one, and two fully identical lines
                        // would collapse as well.
                        str.Append("  group by a.DlyOrder,a.vchcode,a.BargainTotal,a.[Convert],a.UsedType,s.usercode, stock.usercode ,s.fullname,stock.fullname , b.TypeID  ,b.usercode  ,b.fullname , b.unit1, a.unit  , b.Unit2  ,wpu.unitid_  ,    ");
                        str.Append(" e.Qty ,a.Price,    e.total, a.Discount,  ");
                        // Order comes after GROUP BY. Its columns e.Qty, e.total and a.Price are
                        // all in the group list, so each sort code is valid here.
                        str.Append("  b.retailprice,a.comment  ,b.Type , d.colorid ,d.name ,c.sizeid ,c.name  " + Order);
                    }
                    else if (BillTypeID == "4")
                    {
                        // This is the same account-style layout as the audit money bill, but read
                        // from DlyA, with only Total computed and the product columns left as ''.
                        str.Append("    select a.DlyOrder DlyOrder,a.vchcode vchcode,a.AtypeId PTypeId,atype.UserCode PTypeCode,Atype.FullName AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, '' Unit,'' unitID_,    ");
                        str.Append("   '' UnitQty,      ");
                        str.Append("   '' Price,     CASE WHEN Cast( abs(a.total)      as int)=  abs(a.total)  ");
                        str.Append("     THEN Cast(Cast(  abs(a.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(a.total)  ");
                        str.Append("       as decimal(20,8)) as varchar(2000)) END as Total, ");
                        str.Append("         ''    Discount,    ''       DiscountPrice,      ");
                        str.Append("         '' DiscountTotal, ");
                        str.Append("                  '' Retailprice,  '0'    AS Remark,'' BarCode, '' ColorID,'' Color,'' SizeID,'' Size  from      DlyA    a ");
                        str.Append("   left join        Stock  s on s.typeid =a.ktypeid    left join Atype on a.AtypeId=Atype.TypeID  ");
                        // Only rows with a non-empty UsedType are kept. No Order follows this
                        // GROUP BY, so the sort codes have no effect for this type.
                        str.Append("   where a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'  and a.UsedType<>''    GROUP by a.AtypeId,atype.UserCode,Atype.FullName,s.usercode,  ");
                        str.Append("      s.fullname,a.Total,a.Comment,a.DlyOrder,a.vchcode  ");
                    }
                    else
                    {
                        // Stays empty unless the bill type is 17; then only lines with an empty
                        // Usedtype are listed.
                        string usedTypeFilter = "";
                        if (BillTypeID == "17")
                        {
                            usedTypeFilter = " and a.Usedtype='' ";
                        }
                        // Every Woolprocess type that is not 218, 24 or 4 uses this generic line
                        // query.
                        str.Append(" select a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,  ");
                        str.Append(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
                        str.Append(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
                        str.Append(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
                        str.Append(" Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,     ");
                        str.Append(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
                        // Unlike the other DiscountTotal columns, this one keeps the sign of
                        // e.Qty. A line with Qty -5, Price 20 and Discount/100 of 0.9 gives
                        // '-90.00000000'.
                        str.Append(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*e.Qty as int)= abs(a.Price)*(a.Discount/100)*e.Qty THEN Cast(Cast( abs(a.Price)*(a.Discount/100)*e.Qty  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*e.Qty  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
                        str.Append(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
                        str.Append(" DlyData  ");
                        str.Append(" a left join Stock  s on s.typeid =a.ktypeid,  ");
                        str.Append(" DlyDataDetail e,size c,color d,  ");
                        str.Append(" ptype b,Belrator_PTypeUnits wpu where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
                        str.Append(" and  e.SizeID=c.SizeID and a.DlyOrder=e.DlyOrder and wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ");
                        // usedTypeFilter sits between the bill conditions and Order, so the ORDER
                        // BY stays last.
                        str.Append(" and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "' " + usedTypeFilter + "  " + Order);
                    }
                    break;
                // Woolorder lists order lines from BakDlyOrder for one or more vchcodes in a
                // single query, with quantity and total from BakDlyOrderDetail and a.ToQty also
                // converted to the line's unit.
                case "Woolorder": //采购
                    // PayMoneyAccount takes the account name from the BakDly rows of the same
                    // bill whose usedtype is '2', leaving out one fixed account id. isnull turns
                    // no match into ''. As a scalar subquery it must return at most one row, or
                    // the whole query fails.
                    str.Append("    select  abs(bdtil.BargainTotal) BargainTotal, abs(a.[Convert]) Preferential, a.ColorId ColorID,color.Name Color,bdtil.SizeID SizeID,size.Name Size, a.Vchcode,a.comment ,wu.UnitID_ unitID_, '1' UnitRate, a.DlyOrder OrderID ,a.DlyOrder,a.ptypeid AS PTypeId,'0.00' as distotal,isnull((select ac.fullname  from BakDly c,atype ac where c.vchcode=a.Vchcode and c.vchtype='" + BillTypeID + "' and ac.typeid=c.atypeid and c.usedtype='2' and c.atypeid!='000040000390000' ),'') as PayMoneyAccount,a.Vchcode AS OrderID, b.TypeId AS PTypeId,b.Standard AS PStandard,b.Type AS PType,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, b.unit1 AS Unit,  ");
                    // Quantity and total come from the detail row bdtil, while Price comes from
                    // the order header. Unit is always b.unit1 here and is not chosen by a.unit.
                    str.Append(" CASE WHEN Cast( abs(bdtil.Qty) as int)= abs(bdtil.Qty) THEN Cast(Cast(abs(bdtil.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(bdtil.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,  ");
                    str.Append("  CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price, ");
                    str.Append("  CASE WHEN Cast( abs(bdtil.total)  as int)=  abs(bdtil.total)  THEN Cast(Cast(  abs(bdtil.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(bdtil.total)  as decimal(20,8)) as varchar(2000)) END as Total, ");
                    // Here Discount is a decimal, not text, and DiscountPrice is read from
                    // a.DiscountPrice rather than computed from Price.
                    str.Append("  cast( Discount/100 as decimal(20,8)) Discount,CASE WHEN Cast(abs(a.DiscountPrice)  as int)= abs(a.DiscountPrice) THEN Cast(Cast(abs(a.DiscountPrice)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.DiscountPrice)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,");
                    // DiscountTotal is a decimal(18,8) product of the stored discount price and
                    // the detail quantity, for example 18 × 5 = 90.
                    str.Append("   Cast( abs(a.DiscountPrice*bdtil.Qty)  as decimal(18,8)) DiscountTotal,  ");
                    str.Append("  '' AS Retailprice, ");
                    // Remark holds a.toqty in the line's unit. When a.unit is 1 or more and
                    // UnitRate is positive, toqty is divided by UnitRate; otherwise it is used as
                    // is, and a NULL becomes 0. The UnitRate > 0 test keeps a zero or NULL rate
                    // out of the division. Example: toqty 24, unit 1 and UnitRate 12 give 2, shown
                    // as '2.00000000'.
                    str.Append("  CASE WHEN Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') )  as int)=abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0  then a.toqty / a.UnitRate else a.toqty end),'0') )  ");
                    str.Append("  THEN Cast(Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') ) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') ) as decimal(20,8)) as varchar(2000)) END AS Remark,  ");
                    // BarCode is a.ToQty minus the converted quantity from Remark. Each CASE mixes
                    // a text branch with a decimal branch, so the result is numeric. With toqty
                    // 24, unit 1 and UnitRate 12 it is 24 − 2 = 22, and with unit 0 it is 0.
                    str.Append(" (CASE WHEN Cast( abs(a.ToQty) as int)= abs(a.ToQty) THEN Cast(Cast(abs(a.ToQty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.ToQty) as decimal(18,2)) as decimal(18,2)) END )- (CASE WHEN Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') )  as int)=abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') )   ");
                    str.Append("  THEN Cast(Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') ) as decimal(18,2)) as decimal(18,2))  ELSE Cast(Cast(abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty /a.UnitRate else a.toqty end),'0') ) as decimal(20,8)) as varchar(2000)) END) AS BarCode,  ");
                    // PassQty repeats the BarCode expression, so the two columns hold the same
                    // value.
                    str.Append(" (CASE WHEN Cast( abs(a.ToQty) as int)= abs(a.ToQty) THEN Cast(Cast(abs(a.ToQty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.ToQty) as decimal(18,2)) as decimal(18,2)) END )- (CASE WHEN Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') )  as int)=abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') )   ");
                    str.Append(" THEN Cast(Cast( abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty / a.UnitRate else a.toqty end),'0') ) as decimal(18,2)) as decimal(18,2))  ELSE Cast(Cast(abs(isnull((case when a.unit >= 1 and isnull(a.UnitRate,0) > 0 then a.toqty /a.UnitRate else a.toqty end),'0') ) as decimal(20,8)) as varchar(2000)) END) AS PassQty   ");
                    // Detail, color, size and warehouse are left joins, so an order line with no
                    // detail row still appears, with NULL quantity and total. Size is matched
                    // through the detail row and color through the header.
                    str.Append(" from BakDlyOrder a  left join BakDlyOrderDetail  bdtil on bdtil.DlyOrder= a.DlyOrder   left join Color on color.ColorID=a.ColorId left join size on size.SizeId=bdtil.SizeID   left join Stock  s on s.typeid =a.ktypeid ,  ");
                    // Belrator_Units is matched on the unit name b.unit1. This join must stay
                    // after ptype b because its ON clause refers to b.
                    str.Append("  ptype b   left join Belrator_Units wu on wu.FullName=b.unit1  ");
                    // This is the only condition linking the order lines to ptype, so a line whose
                    // product row is missing is dropped.
                    str.Append("  where a.ptypeid=b.typeId    ");
                    // vchcode is matched against the quoted list from ToSqlTextList, so lines from
                    // several orders can come back in one table.
                    str.Append("  and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'  ");
                    // The GROUP BY lists every column the select list uses outside the subquery,
                    // so rows that the joins repeat exactly collapse into one.
                    str.Append("    group by  bdtil.BargainTotal  ,  a.[Convert]  ,   ");
                    str.Append("   a.ptypeid,bdtil.discounttotal,a.Vchcode,b.typeid,b.Standard,b.Type,b.usercode,b.fullname,s.usercode  ");
                    str.Append(" ,s.fullname,bdtil.Qty,a.ToQty,a.Price,a.DiscountPrice, bdtil.total ");
                    // The sort tail is rewritten for this query's detail alias. For example, "
                    // order by abs(e.Qty) desc " becomes " order by abs(bdtil.Qty) desc ", while
                    // the price sort stays on a.Price.
                    str.Append("  ,a.discount, a.toqty,wu.UnitID_ ,b.Unit1  ,a.DlyOrder,a.UnitRate,a.unit,a.comment  ,a.ColorId  ,color.Name  ,bdtil.SizeID  ,size.Name    " + Order.Replace("e.", "bdtil."));

                    break;
                // Any other IsBusiness value, null included, leaves the command text as a single
                // space, which is still passed on to the helper below.
                default:
                    str.Append(" ");
                    break;


            }
             // The query text and the empty table go to the helper for DbName, and the table it
             // returns is what the caller receives.
             dt = SQLDBManger.getDbHelper(DbName).sql_table(str.ToString(), dt);
            return dt;
        }

        /// <summary>
        /// Doubles each single quote so that the value can sit inside a '...' SQL literal; for
        /// example, A'1 becomes A''1. Null is returned as null, and C# string concatenation then
        /// puts nothing between the quotes.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the inside of an IN list from a comma-separated string. Each item is trimmed of
        /// spaces and then of surrounding single quotes, escaped, and wrapped in quotes again.
        /// </summary>
        private static string ToSqlTextList(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Example: A01, 'B02' ,C'3 gives 'A01','B02','C''3'. An empty input gives '', and an
            // empty item between two commas also becomes ''.
            return string.Join(",", value.Split(',')
                .Select(item => "'" + EscapeSqlText(item.Trim().Trim('\'')) + "'")
                .ToArray());
        }

 


    }
}
