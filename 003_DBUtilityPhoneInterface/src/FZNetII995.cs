/*
 * Rebuilds helper tables inside the SQL Server database and, when typeid is "2", copies a series
 * of master-data queries into a SQLite store through SQLiteFill.SQLiteDataFill. All statements run
 * in a fixed order on one DbHelperSQL. Price types are rebuilt first, then the price list for
 * login '00000', then units, then the SQLite tables one query at a time. Most steps end the method
 * with false as soon as a statement reports a negative count or a fill reports failure, and steps
 * already done stay applied. True means every checked step passed.
 */
using System;
using System.Linq;
using System.Text;
using DBUtility.DBManager;
using System.Data;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 更新数据库从SqlServer到SqlLit
    /// </summary>
    internal class FZNetII995 : FZNetII98
    {
        /// <summary>
        /// 往Belrator_PriceType 填数据
        /// </summary>
        public override bool Belrator_PriceType_BasicInfoData_FillSqlite(string DbName, string connectstr, string typeid, string EditionName)
        {
            // This single helper instance is used for every SQL Server statement and is also
            // handed to each SQLiteDataFill call.
            DbHelperSQL dbHelper = SQLDBManger.getDbHelper(DbName);
            int ret = -1;
            // str is never changed and serves as the false result of every early exit in the SQL
            // Server part.
            bool str = false;
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The delete and the insert run in one batch, so Belrator_PriceType is rebuilt from
            // scratch on each run. Source rows are mapped as follows: LSSJ1 becomes RetailPrice
            // tagged DefaultSalePrice, types B and K become Buy and all others Sale, and types D
            // and K set isDiscount to 1. A fixed 88881 row is added. A row is kept only if enabled
            // in Belrator_PriceTypeEnabled or it is 88881 or RetailPrice. For example, LSSJ1 of
            // type 'S' becomes RetailPrice/DefaultSalePrice/Sale/0 and is kept.
            strSql.Append(" Delete From Belrator_PriceType;");
            strSql.Append(" Insert Into Belrator_PriceType(PriceType,Type,SaleOrBuy,FullName,Comment,isDiscount)");
            strSql.Append(@"SELECT * FROM (
	                                                        Select CASE WHEN PriceTypeID ='LSSJ1' THEN 'RetailPrice' ELSE PriceTypeID  END  PriceType, 
		                                                        CASE WHEN PriceTypeID ='LSSJ1' THEN 'DefaultSalePrice' ELSE ''  END TYPE ,CASE WHEN Type IN('B','K')   THEN 'Buy'  
		                                                        WHEN Type='S' THEN 'Sale'  ELSE 'Sale'  END SaleOrBuy, PriceName as FullName,DisplayName as Comment,
		                                                        CASE WHEN type in ('D','K') THEN '1' ELSE '0' END  isDiscount 
	                                                        From PriceType 
	                                                        UNION ALL  
	                                                        SELECT '88881' PriceType ,'' TYPE ,'Sale' SaleOrBuy ,'最低售价' FullName,'最低售价' Comment ,'0' isDiscount 
                                                        ) A where  PriceType IN (
	                                                        SELECT PriceType FROM Belrator_PriceTypeEnabled 
	                                                        UNION ALL SELECT '88881' 
	                                                        UNION ALL SELECT 'RetailPrice') ");
            ret = dbHelper.ExecuteSql(strSql.ToString());
            // A negative return from ExecuteSql is taken as failure and stops the method.
            if (ret < 0)
            {
                return str;
            }
            // Setting Length to zero empties the builder so it can be reused for the next batch.
            strSql.Length = 0;
            // PriceTypeID is filled from PriceType so that the following update can join on it.
            // The RetailPrice row's PriceName is set to its own code.
            strSql.Append(" Update Belrator_PriceType Set PriceTypeID=PriceType;");
            strSql.Append(" Update Belrator_PriceType Set PriceName=PriceType where PriceType='RetailPrice';");
            ret = dbHelper.ExecuteSql(strSql.ToString());
            if (ret < 0)
            {
                return str;
            }
            strSql.Length = 0;
            // FullName is replaced with DisplayName for rows whose PriceTypeID matches a PriceType
            // row. Rows without a match keep the name from the insert.
            strSql.Append("  update Belrator_PriceType set FullName =PriceType.DisplayName from PriceType  where PriceType.PriceTypeID=Belrator_PriceType.PriceTypeID;");
            ret = dbHelper.ExecuteSql(strSql.ToString());
            if (ret < 0)
            {
                return str;
            }

            // Login '00000' gets a copy of every price type, replacing its old rows. This step's
            // result is not checked, so it cannot stop the method.
            strSql = new StringBuilder();
            strSql.Append(" delete from Belrator_UserPriceLimit WHERE LoginId='00000';  ");
            strSql.Append("  INSERT INTO Belrator_UserPriceLimit(LoginId,PriceType,FullName )  ");
            strSql.Append("    select '00000', PriceType,FullName from Belrator_PriceType  order by PriceTypeID     ");
            dbHelper.ExecuteSql(strSql.ToString());

            strSql = new StringBuilder();
            // Adds each distinct trimmed Unit1 name from PType that Belrator_Units does not
            // already hold. UnitID_ is the first five characters of a new GUID, and xiwamaxtime is
            // the current local time as text. GROUP BY merges names that differ only in outer
            // spaces; for example, ' box' and 'box ' produce one row.
            strSql.Append(" Insert Into Belrator_Units(UnitID_,UserCode,FullName,xiwamaxtime)");
            strSql.Append(" Select SUBSTRING(CAST(NEWID() AS VARCHAR(50)),1,5) as UnitID_,'' as UserCode,LTrim(RTrim(Unit1)) AS FullName,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")  + "' From PType");
            strSql.Append(" Where Unit1 Is Not Null and LTrim(RTrim(Unit1)) Not In");
            strSql.Append(" (Select Distinct FullName From Belrator_Units)");
            strSql.Append(" Group By LTrim(RTrim(Unit1));");
            ret = dbHelper.ExecuteSql(strSql.ToString());
            if (ret < 0)
            {
                return str;
            }
            strSql.Length = 0;
            // Unit2 is handled the same way after Unit1, so a name already added from Unit1 is
            // skipped by the NOT IN check.
            strSql.Append(" Insert Into Belrator_Units(UnitID_,UserCode,FullName,xiwamaxtime)");
            strSql.Append(" Select SUBSTRING(CAST(NEWID() AS VARCHAR(50)),1,5) as UnitID_,'' as UserCode,LTrim(RTrim(Unit2)) AS FullName,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' From PType");
            strSql.Append(" Where Unit2 Is Not Null and LTrim(RTrim(Unit2)) Not In");
            strSql.Append(" (Select Distinct FullName From Belrator_Units)");
            strSql.Append(" Group By LTrim(RTrim(Unit2));");
            ret = dbHelper.ExecuteSql(strSql.ToString());
            if (ret < 0)
            {
                return str;
            }
            #region 供货单号 （1） 
            // The SQLite export runs only for typeid "2". Any other value returns true once the
            // SQL Server steps succeed.
            if (typeid == "2")
            {
                string sql;
                bool isSql = false;
                // Account rows come from the listed TypeID prefixes, plus the two exact ids
                // 0000200888 and 0000100888. Id 000010000499999 and deleted rows are left out.
                // ParID 00001 and 00002 are rewritten to 00000. Type becomes 2 for 0000100888, 1
                // for 0000200888 and 0 otherwise.
                sql = " Select BranchID as STypeID_,TypeID as TypeID_,case when  ParID='00001'  or ParID='00002' then '00000' else ParID end ParID,Leveal,Sonnum,Soncount,UserCode,\r\n                                        FullName,NamePy,Comment,updatetag XiWaMaxNumber,\r\n                                        CASE WHEN TypeID='0000100888' THEN '2'  WHEN TypeID='0000200888' THEN '1'   ELSE  '0' END as Type  \r\n                                    From AType \r\n                                       Where (TypeID like '0000100003%' or TypeID like '0000100004%' or TypeID like '0000200888' \r\n                                        or TypeID like '0000100888') and Deleted='0' AND TypeID<>'000010000499999' ";
                // Every fill gets the helper, a query, the SQLite table name, connectstr and
                // EditionName. A false result ends the method with false, and tables already
                // filled stay as they are.
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "AType", connectstr, EditionName);
                if (!isSql)
                { return false; }

                //费用
                sql = "SELECT ATypeID,BranchID AS STypeID_,typeId AS TypeID_,'00000' ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber FROM Expenses  WHERE  Deleted = '0' AND LEN(AtypeId)>0 ORDER BY AtypeId";
                // Expense rows are all placed under parent 00000, and rows with an empty AtypeId
                // are skipped.
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "FeiYong", connectstr, EditionName);
                if (!isSql)
                { return false; }

                // Exports products that are not stopped, not deleted and not of StockType 3. Each
                // of the six LEFT JOINs takes the attribute whose assist type is mapped to SysID 1
                // to 6 in Belrator_PTypeUserDefined, giving UserDefined1 to 6, or '' when there is
                // none. A product with several matching attributes for one SysID appears once per
                // match.
                sql = " SELECT p.TypeID as TypeID_,p.ParID,p.Leveal,p.Sonnum,p.Soncount,p.UserCode,rtrim(ltrim(p.BarCode)) as BarCode,p.FullName,p.Standard, \r\n                                            p.Type,p.Area,p.NamePy,p.Unit1,'0' as UseLifeDay,'' as PerMitNo,p.ColorIdList,p.SizeIdList,'0' as Preprice1,'0' as Preprice2,'0' as Preprice3, \r\n                                            RetailPrice,recprice AS BuyPrice,'0' AS MinSalePrice,p.Comment,'' AS Imagestr,P.Porder RowIndex, p.IssueDate,p.updatetag XiWaMaxNumber,'' Vendor,'' HaveStandard,'' NoStandard,SizeGroupid,ColorGroupid,p.btypeid1 BTypeID_,BarCodePlan.PlanDetail BarPlan,\r\n                                            ISNULL(AttributeId1.AttributeId,'') UserDefined1,ISNULL(AttributeId2.AttributeId,'') UserDefined2,ISNULL(AttributeId3.AttributeId,'') UserDefined3,ISNULL(AttributeId4.AttributeId,'') UserDefined4,ISNULL(AttributeId5.AttributeId,'') UserDefined5,ISNULL(AttributeId6.AttributeId,'') UserDefined6\r\n                                     FROM  PType p  \r\n                                                LEFT JOIN BarCodePlan ON  p.FormatID=BarCodePlan.PlanId  \r\n                                                LEFT JOIN (  \r\n" +
                    @"	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=1
                                                ) AttributeId1 ON AttributeId1.PtypeId=p.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=2
                                                ) AttributeId2 ON AttributeId2.PtypeId=p.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=3
                                                ) AttributeId3 ON AttributeId3.PtypeId=p.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=4
                                                ) AttributeId4 ON AttributeId4.PtypeId=p.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=5
                                                ) AttributeId5 ON AttributeId5.PtypeId=p.TypeID 
                                                LEFT JOIN (  
	                                                SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
	                                                WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=6
                                                ) AttributeId6 ON AttributeId6.PtypeId=p.TypeID 
                                     WHERE TypeID<>'00000' and stop='0' and deleted='0' and p.StockType!='3' ";

                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "PType", connectstr, EditionName);
                if (!isSql)
                { return false; }

                sql = " Select SizeID,Name as SizeName,BarCode,SysRow,Remark as Comment,UpdateTag XiWaMaxNumber,'0'  tag,[Order]  From SIZE";
                // Sizes, size groups, their links and colours are copied almost as they are.
                // UpdateTag is renamed XiWaMaxNumber, and tag is '0'.
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "SIZE", connectstr, EditionName);
                if (!isSql)
                { return false; }

                sql = " select sizegroupid,name,remark,UpdateTag XiWaMaxNumber,'0'  tag from sizegroup";
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "sizegroup", connectstr, EditionName);
                if (!isSql)
                { return false; }

                sql = " select sizegroupid,sizeid,rec  from SizeGroupRelation";
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "SizeGroupRelation", connectstr, EditionName);
                if (!isSql)
                { return false; }

                sql = " Select ColorID,Name as ColorName,BarCode,SysRow,Remark as Comment,UpdateTag  XiWaMaxNumber,'0'  tag,[Order] From Color";
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "Color", connectstr, EditionName);
                if (!isSql)
                { return false; }

                sql = "EXEC PR_Belrator_UpdateUnitsPrice @SysType=1,@XiWaMaxNum=0";
                // PTypeUnit is filled from the rows returned by PR_Belrator_UpdateUnitsPrice with
                // SysType 1 and XiWaMaxNum 0, not from a SELECT.
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "PTypeUnit", connectstr, EditionName);
                if (!isSql)
                { return false; }

                // The BraCodeType setting picks the barcode source. 系统码 uses PtypeBar plus
                // MultCodes. 厂家码 uses MultiBarList only, with SysRow Pri+1. Any other value, or no
                // setting row at all, uses the union of all three sources. Every branch keeps only
                // unit 1 of active products and non-empty codes.
                System.Data.DataTable dtbarcode = dbHelper.Query("SELECT  TypeValues FROM  Belrator_Sysdata WHERE TypeName='BraCodeType'").Tables[0];
                //条码汇总表 
                if (dtbarcode != null && dtbarcode.Rows.Count > 0 && dtbarcode.Rows[0][0].ToString() == "系统码")
                {
                    // UNION drops rows that are identical in every column. MultCodes rows get
                    // fixed colour and size ids '1', named 均色 and 均码.
                    sql = "  SELECT * FROM ( select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_,\r\n                                     '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment \r\n                                     from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e \r\n                                     where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID \r\n                                     and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>'' \r\n                                     UNION \r\n                                SELECT ptypeid ptypeid_,barcode fullbarcode,'1','均色',e.UnitID_,'','1','均码','','1','' \r\n                                FROM MultCodes m,Belrator_PTypeUnits e \r\n                                where e.PTypeID_ = m.ptypeid AND UnitNum = '1' AND BarCode<>''  ) T";
                }
                else if (dtbarcode != null && dtbarcode.Rows.Count > 0 && dtbarcode.Rows[0][0].ToString() == "厂家码")
                {
                    sql = " select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_,\r\n                                     '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment \r\n                                     from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e \r\n                                     where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID \r\n                                     and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>'' ";
                }
                else
                {
                    sql = "  SELECT * FROM (  select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment  from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>'' UNION  select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment  from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>''  UNION SELECT ptypeid ptypeid_,barcode fullbarcode,'1','均色',e.UnitID_,'','1','均码','','1',''  FROM MultCodes m,Belrator_PTypeUnits e where e.PTypeID_ = m.ptypeid AND UnitNum = '1' AND BarCode<>''  )T ";
                }
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "PTypeBarCode", connectstr, EditionName);
                if (!isSql)
                { return false; }

                // string.Format without arguments returns the text unchanged. ZT is derived from
                // the TypeID prefix: 00001 and 00007 give 2, 00002 and 00006 give 1, 00004 gives
                // 4, and 00003 gives 3. For example, '0000700012' gets ZT 2. A btype with several
                // BtypeDistribute rows appears once per row.
                sql = string.Format(@"Select b.BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address as Area,tel1 as Tel,Person,tel2 as MoPhone,PostCode,taxno as TaxNumber,Account as BankAccount,
                                                Bank as BankName,faxno as Fax,Email,NamePy,Case bb.PriceTypeid When 'LSSJ1' Then 'RetailPrice' ELSE bb.PriceTypeid   End  AS PriceType,Comment,ARTotal,APTotal,'0' AS ArApDate,'0' as IsClient 
                                                ,CASE WHEN typeid LIKE '00001%' OR TypeId LIKE '00007%' THEN '2' 
                                                      WHEN typeid LIKE '00002%' OR TypeId LIKE '00006%' THEN '1' 
                                                      WHEN typeid LIKE '00004%' THEN '4' ELSE  '3' END AS ZT ,0 ROWINDEX,Address,b.updatetag XiWaMaxNumber,'' ETypeID 
                                                ,isnull(bb.DiscountTypeId,'0')  AS DiscountType,b.ARWarnUp ARLimit 
                                                From BType b 
                                                LEFT JOIN BtypeDistribute bb  ON b.TypeId=bb.BtypeId    where TypeID<>'00000' and (  TypeId LIKE '00001%' OR TypeId LIKE '00002%'
                                                OR TypeId LIKE '00006%' OR   TypeId LIKE '00003%' OR   TypeId LIKE '00004%' OR TypeId LIKE '00007%') and deleted='0' and stop='0' ");
           
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "BType", connectstr, EditionName);
                if (!isSql)
                { return false; }

                //员工
                sql = " Select BranchId as STypeID_,Case when TypeID='00000' Then '0' Else '1' End as IsEmployee, TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Tel,address as Area,'' as Birthday,NamePy,Comment,updatetag XiWaMaxNumber, 0 RowIndex From Employee where deleted='0' and stop='0'    ";
                // IsEmployee is '0' only for the root id 00000, and deleted or stopped employees
                // are left out.
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "Employee", connectstr, EditionName);
                if (!isSql)
                { return false; }

                //仓库
                sql = " Select BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber,0 RowIndex,BRANCHTYPE From Stock where TypeID!='00000' and TypeID!='99999' and Deleted='0'";
                // Stocks 00000 and 99999 and deleted stocks are not exported.
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "Stock", connectstr, EditionName);
                if (!isSql)
                { return false; }

                //部门
                sql = " Select BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber,0 ROWINDEX From Department where deleted='0' and TypeID!='00000' ";

                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "Department", connectstr, EditionName);
                if (!isSql)
                { return false; }

                //商品库存
                sql = " Select A.KTypeID as KTypeID_,A.PTypeID as PTypeID_,B.Qty,Price,B.Total ,B.ColorID,B.SizeID,\r\n                       '' as GoodsNumber,'' as ProduceDate,\r\n                        '' as ValidDate,'' as InOutFactoryDate,GoodsOrder,'0' as IsPrivateAdd\r\n                       From GoodsStocks A,Goodsstockdetail B where A.OrderID=B.OrderID";
                // Header and detail are joined on OrderID, giving one row per detail line. The
                // batch and date fields are sent as empty strings.
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "GoodsStocks", connectstr, EditionName);
                if (!isSql)
                { return false; }

                //门店
                sql = @"Select BranchType as BranchType,Branch.BranchID as TypeID_,'' AS Type,'' AS TypeName,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address, 
                                        '' as Person,Tel,'' as MoPhone,NamePy as NamePy,Comment,UpdateTag XiWaMaxNumber,
                                         REPLACE(ISNULL(CASE WHEN retailorice.PriceTypeID ='ZDSJ' THEN '88881' 
		                                    WHEN retailorice.PriceTypeID ='LSSJ1' THEN 'RetailPrice'  ELSE retailorice.PriceTypeID  END,''),' ','') RetailPriceType,
                                         REPLACE(ISNULL(retailorice.DiscountTypeId,''),' ','') RetailDiscountType,
                                         REPLACE(ISNULL(CASE WHEN SendPrice.PriceTypeID ='ZDSJ' THEN '88881' 
		                                    WHEN SendPrice.PriceTypeID ='LSSJ1' THEN 'RetailPrice'  ELSE SendPrice.PriceTypeID  END,''),' ','') SendPriceType,
                                         REPLACE(ISNULL(SendPrice.DiscountTypeId,''),' ','') SendDiscountType
                                    From Branch 
                                           LEFT JOIN BtypeDistribute retailorice ON Branch.BranchID=retailorice.BranchId AND retailorice.Type=0
                                           LEFT JOIN BtypeDistribute SendPrice ON Branch.BranchID=SendPrice.BranchId AND SendPrice.Type=4
                                    where Branch.BranchID!='00000' and Deleted='0';";

                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "SType", connectstr, EditionName);
                if (!isSql)
                { return false; }

                // Exports only card types with IsStop '1' whose OrderID appears in VipCardbound.
                sql = "SELECT OrderID AS VipTypeID,Name AS VipCardName,  '' AS DisType, '' DisName,''AS PriceType,''AS PriceName,'' as VipCardJF,Comment  From VipCardTypes where IsStop='1'  AND OrderID IN (SELECT  CardTypeId FROM VipCardbound) ";
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "Belrator_VipCardType", connectstr, EditionName);
                if (!isSql)
                { return false; }

                // Exports non-deleted cards joined to their type. Style 120 of Convert writes
                // dates as yyyy-mm-dd hh:mi:ss.
                sql = "SELECT VS.CardID AS VipCardID,VS.CardNo AS VipCardNO,VS.HolderName AS VipPerson,VS.HolderPY AS NamePy,  vs.BtypeID AS BTypeID,VS.CardTypeID AS VipTypeID,ISNULL(vs.Sex,'') AS SexType,  Convert(Varchar(100),VS.Birthday,120)AS VipBirthday,VS.HolderTel AS VipTel,VS.HolderAdd AS VipAddress,  '' AS PostCode,VS.HolderID AS VipIDCard,'' AS Distribute,  Convert(Varchar(100),VS.makedate,120)AS CreateDate,Convert(Varchar(100),VS.validdate,120)AS EndDate, ''as VipCardName,'' as VipCardName,  VS.Comment,0 xiwamaxnumber FROM VipCardTypes VT,VipCards VS  WHERE VT.OrderID=VS.CardTypeID and VS.Deleted='0';";
                isSql = SQLiteFill.SQLiteDataFill(dbHelper, sql, "Belrator_VipCardInfo", connectstr, EditionName);
                if (!isSql)
                { return false; }
            }
            #endregion

            // Reached only when every checked SQL Server step passed and, for typeid "2", every
            // fill succeeded.
            return true;
        }
    }
}
