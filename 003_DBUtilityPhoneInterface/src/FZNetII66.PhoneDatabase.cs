/*
 * Copies a store database's base data into a phone-side database, and builds two sales-detail
 * reports. The sync method starts inside the source database, using ExecuteSql to rebuild
 * Belrator_PriceType and to seed price limits and unit names. Only when typeid is "2" does it then
 * run one SELECT per entity and pass each to SQLiteFill.SQLiteDataFill, with connectstr,
 * EditionName and a target table name. Product units are read in pages of 1000 through
 * GetPTypeUnit, which renames the retail price row around each page and restores it. The two
 * report methods build SQL text from filters and permission flags and return the query result as a
 * DataTable.
 */
using DBUtility.DBManager;
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace DBUtility.PhoneInterface
{
    partial class FZNetII66 : BasePhoneInterface
    {
#region 手机数据初始化 （适用网康二代66）

        /// <summary>
        /// 网康二代同步基础数据 --66
        /// </summary>
        public override bool Belrator_PriceType_BasicInfoData_FillSqlite(string DbName, string connectstr, string typeid, string EditionName)
        {
            // Every step uses the one helper for DbName. The method stops at the first step whose
            // ExecuteSql returns a negative count or whose fill reports false, and returns false.
            // No step undoes the earlier ones. flog stays false, so each early return that uses it
            // reports failure.
            DbHelperSQL SQLDBHelper = SQLDBManger.getDbHelper(DbName);
            int n = -1;
            bool flog = false;

            #region 同步价格策略

            System.Text.StringBuilder strCmd = new System.Text.StringBuilder();
            // Belrator_PriceType is emptied and refilled in the same batch, so afterwards it holds
            // only the rows selected below.
            strCmd.Append(" Delete From Belrator_PriceType;");

            strCmd.Append(" Insert Into Belrator_PriceType(PriceType,Type,SaleOrBuy,FullName,Comment,isDiscount)");
            // The inner SELECT maps each PriceType row. ID LSSJ1 becomes RetailPrice with Type
            // DefaultSalePrice. Type B or K gives Buy and anything else gives Sale. Type D or K
            // sets isDiscount to '1'. A fixed row 88881 is appended, and only IDs listed in
            // Belrator_PriceTypeEnabled, plus 88881 and RetailPrice, are kept. Example: LSSJ1 with
            // Type 'S' yields RetailPrice, DefaultSalePrice, Sale, isDiscount '0', and is kept
            // even if it is not enabled.
            strCmd.Append("SELECT * FROM (\r\n\t                                                        Select CASE WHEN PriceTypeID ='LSSJ1' THEN 'RetailPrice' ELSE PriceTypeID  END  PriceType, \r\n\t\t                                                        CASE WHEN PriceTypeID ='LSSJ1' THEN 'DefaultSalePrice' ELSE ''  END TYPE ,CASE WHEN Type IN('B','K')   THEN 'Buy'  \r\n\t\t                                                        WHEN Type='S' THEN 'Sale'  ELSE 'Sale'  END SaleOrBuy, PriceName as FullName,DisplayName as Comment,\r\n\t\t                                                        CASE WHEN type in ('D','K') THEN '1' ELSE '0' END  isDiscount \r\n\t                                                        From PriceType \r\n\t                                                        UNION ALL  \r\n\t                                                        SELECT '88881' PriceType ,'' TYPE ,'Sale' SaleOrBuy ,'最低售价' FullName,'最低售价' Comment ,'0' isDiscount \r\n                                                        ) A where  PriceType IN (\r\n\t                                                        SELECT PriceType FROM Belrator_PriceTypeEnabled \r\n\t                                                        UNION ALL SELECT '88881' \r\n\t                                                        UNION ALL SELECT 'RetailPrice') ");
            // Both statements run as one ExecuteSql call, and a negative count is treated as
            // failure.
            n = SQLDBHelper.ExecuteSql(strCmd.ToString());
            if (n < 0)
            {
                return flog;
            }


            // Clearing the builder is needed because it is reused; otherwise the DELETE and INSERT
            // above would run again with the updates.
            strCmd.Length = 0;
            // Copies the mapped ID into PriceTypeID so later joins and orderings use that key. The
            // RetailPrice row also gets PriceName 'RetailPrice'.
            strCmd.Append(" Update Belrator_PriceType Set PriceTypeID=PriceType;");
            strCmd.Append(" Update Belrator_PriceType Set PriceName=PriceType where PriceType='RetailPrice';");
            n = SQLDBHelper.ExecuteSql(strCmd.ToString());
            if (n < 0)
            {
                return flog;
            }

            strCmd.Length = 0;
            // Replaces FullName with the source DisplayName where IDs match. The renamed
            // RetailPrice row and the added 88881 row match only if PriceType itself has a row
            // with that ID; otherwise they keep the names set by the insert.
            strCmd.Append("  update Belrator_PriceType set FullName =PriceType.DisplayName from PriceType  where PriceType.PriceTypeID=Belrator_PriceType.PriceTypeID;");
            n = SQLDBHelper.ExecuteSql(strCmd.ToString());
            if (n < 0)
            {
                return flog;
            }

            strCmd = new StringBuilder();
            // Rebuilds the price-limit rows for LoginId '00000', one per price type, ordered by
            // PriceTypeID. The count from this batch is not checked, so a failure here does not
            // end the method.
            strCmd.Append(" delete from Belrator_UserPriceLimit WHERE LoginId='00000';  ");
            strCmd.Append("  INSERT INTO Belrator_UserPriceLimit(LoginId,PriceType,FullName )  ");
            strCmd.Append("    select '00000', PriceType,FullName from Belrator_PriceType  order by PriceTypeID     ");
            SQLDBHelper.ExecuteSql(strCmd.ToString());

            #endregion

            #region 单位

            strCmd = new System.Text.StringBuilder();
            strCmd.Append(" Insert Into Belrator_Units(UnitID_,UserCode,FullName,xiwamaxtime)");
            // Adds each trimmed, non-null Unit1 name only once and only if Belrator_Units lacks
            // it. Existing units are never removed. The ID is the first five characters of a new
            // GUID. The timestamp is the local time of this process.
            strCmd.Append(" Select SUBSTRING(CAST(NEWID() AS VARCHAR(50)),1,5) as UnitID_,'' as UserCode,LTrim(RTrim(Unit1)) AS FullName,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' From PType");
            strCmd.Append(" Where Unit1 Is Not Null and LTrim(RTrim(Unit1)) Not In");
            strCmd.Append(" (Select Distinct FullName From Belrator_Units)");
            strCmd.Append(" Group By LTrim(RTrim(Unit1));");
            n = SQLDBHelper.ExecuteSql(strCmd.ToString());
            if (n < 0)
            {
                return flog;
            }

            strCmd.Length = 0;
            strCmd.Append(" Insert Into Belrator_Units(UnitID_,UserCode,FullName,xiwamaxtime)");
            // Same insert for the second unit column. Because it runs after the Unit1 batch, a
            // name already added from Unit1 fails the NOT IN test and is not added twice. Each
            // batch calls DateTime.Now separately, so the two timestamps can differ.
            strCmd.Append(" Select SUBSTRING(CAST(NEWID() AS VARCHAR(50)),1,5) as UnitID_,'' as UserCode,LTrim(RTrim(Unit2)) AS FullName,'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' From PType");
            strCmd.Append(" Where Unit2 Is Not Null and LTrim(RTrim(Unit2)) Not In");
            strCmd.Append(" (Select Distinct FullName From Belrator_Units)");
            strCmd.Append(" Group By LTrim(RTrim(Unit2));");
            n = SQLDBHelper.ExecuteSql(strCmd.ToString());
            if (n < 0)
            {
                return flog;
            }

            #endregion

            // Only typeid "2" copies the entity tables. For any other value the method returns
            // true after the price-type and unit steps.
            if (typeid == "2")
            {

                #region 费用

                string sql = "";
                bool flg = false;

                // Copies account rows under the prefixes 0000100003 and 0000100004, plus IDs
                // matching the two 888 patterns, excluding 000010000499999. Parents 00001 and
                // 00002 are rewritten to 00000, so those rows sit at the root on the target side.
                // Type is '2' for 0000100888, '1' for 0000200888, and '0' otherwise.
                sql = " Select BranchID as STypeID_,TypeID as TypeID_,case when  ParID='00001'  or ParID='00002' then '00000' else ParID end ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber,CASE WHEN TypeID='0000100888' THEN '2'  WHEN TypeID='0000200888' THEN '1'   ELSE  '0' END as Type  From AType Where (TypeID like '0000100003%' or TypeID like '0000100004%' or TypeID like '0000200888'  or TypeID like '0000100888') and Deleted='0' AND TypeID<>'000010000499999' ";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "AType", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                // Every expense row gets parent 00000, giving a flat list. Rows with an empty
                // AtypeId are left out.
                sql = "SELECT  ATypeID,BranchID AS STypeID_,typeId AS TypeID_,'00000' ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber FROM Expenses  WHERE  Deleted = '0' AND LEN(AtypeId)>0 ORDER BY AtypeId";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "FeiYong", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                #endregion


                #region 商品
                // Builds one row per product that is not the root 00000, not stopped or deleted,
                // and has StockType other than 3. Six LEFT JOINs fill UserDefined1 to
                // UserDefined6. Slot k takes the product attribute whose assist type is mapped to
                // SysID k in Belrator_PTypeUserDefined, and ISNULL turns a missing one into ''.
                // Columns such as UseLifeDay, Preprice1 to Preprice3 and Vendor are sent as
                // constants.
                sql = " SELECT p.TypeID as TypeID_,p.ParID,p.Leveal,p.Sonnum,p.Soncount,p.UserCode,rtrim(ltrim(p.BarCode)) as BarCode,p.FullName,p.Standard, " +
                            "p.Type,p.Area,p.NamePy,p.Unit1,'0' as UseLifeDay,'' as PerMitNo,p.ColorIdList,p.SizeIdList,'0' as Preprice1,'0' as Preprice2,'0' as Preprice3, " +
                            "RetailPrice,recprice AS BuyPrice,'0' AS MinSalePrice,p.Comment,'' AS Imagestr,P.Porder RowIndex, p.IssueDate,p.updatetag XiWaMaxNumber,'' Vendor,'' HaveStandard,'' NoStandard,SizeGroupid,ColorGroupid,p.btypeid1 BTypeID_,BarCodePlan.PlanDetail BarPlan," +
                            "ISNULL(AttributeId1.AttributeId,'') UserDefined1,ISNULL(AttributeId2.AttributeId,'') UserDefined2,ISNULL(AttributeId3.AttributeId,'') UserDefined3,ISNULL(AttributeId4.AttributeId,'') UserDefined4,ISNULL(AttributeId5.AttributeId,'') UserDefined5,ISNULL(AttributeId6.AttributeId,'') UserDefined6\r\n" +
                    "FROM  PType p  \r\n" +
                            "LEFT JOIN BarCodePlan ON  p.FormatID=BarCodePlan.PlanId  \r\n" +
                            "LEFT JOIN (  \r\n" +
                            "	SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n" +
                            "	WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=1\r\n" +
                            ") AttributeId1 ON AttributeId1.PtypeId=p.TypeID \r\n" +
                            "LEFT JOIN (  \r\n" +
                            "	SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n" +
                            "	WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=2\r\n" +
                            ") AttributeId2 ON AttributeId2.PtypeId=p.TypeID \r\n" +
                            "LEFT JOIN (  \r\n" +
                            "	SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n" +
                            "	WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=3\r\n" +
                            ") AttributeId3 ON AttributeId3.PtypeId=p.TypeID \r\n" +
                            "LEFT JOIN (  \r\n" +
                            "	SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n" +
                            "	WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=4\r\n" +
                            ") AttributeId4 ON AttributeId4.PtypeId=p.TypeID \r\n" +
                            "LEFT JOIN (  \r\n" +
                            "	SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n" +
                            "	WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=5\r\n" +
                            ") AttributeId5 ON AttributeId5.PtypeId=p.TypeID \r\n" +
                            "LEFT JOIN (  \r\n" +
                            "	SELECT PAB.AttributeId,PAB.PtypeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB\r\n" +
                            "	WHERE  PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=6\r\n" +
                            ") AttributeId6 ON AttributeId6.PtypeId=p.TypeID \r\n" +
                            "WHERE TypeID<>'00000' and stop='0' and deleted='0' and p.StockType!='3' ";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "PType", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }


                // Sizes, size groups, their links and colors are copied whole, with no deleted or
                // stopped filter. tag is sent as '0'.
                sql = " Select SizeID,Name as SizeName,BarCode,SysRow,Remark as Comment,UpdateTag XiWaMaxNumber,'0'  tag,[Order]  From SIZE";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "SIZE", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }


                sql = " select sizegroupid,name,remark, UpdateTag XiWaMaxNumber,'0'  tag from sizegroup";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "sizegroup", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }


                sql = " select sizegroupid,sizeid,rec  from SizeGroupRelation";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "SizeGroupRelation", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                sql = " Select ColorID,Name as ColorName,BarCode,SysRow,Remark as Comment,UpdateTag  XiWaMaxNumber,'0'  tag,[Order] From Color";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "Color", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                // This procedure runs before the unit pages are read, and its result is not
                // checked.
                string Commd = "EXEC PR_Belrator_UpdateUnitsPrice @SysType=0,@XiWaMaxNum=0";
                SQLDBHelper.ExecuteSql(Commd);
                // Reads PTypeUnit in pages with index 0, 1, 2 and so on, passing each page
                // straight to the fill, until GetPTypeUnit returns an empty table. With 2500 unit
                // rows the pages hold 1000, 1000 and 500 rows, and the fourth call returns none
                // and ends the loop. A failed fill returns false at once.
                int index = 0;
                bool loop = true;
                while (loop)
                {
                    DataTable dt = GetPTypeUnit(DbName, index);
                    if (dt.Rows.Count > 0)
                    {
                        // This overload takes the page DataTable directly instead of a query, and
                        // gets no EditionName.
                        flg = SQLiteFill.SQLiteDataFill(dt, "PTypeUnit", connectstr);
                        if (!flg)
                        {
                            return false;
                        }
                        else
                        {
                            index++;
                        }
                    }
                    else
                    {
                        loop = false;
                        index = 0;
                    }
                }
                #region 货号码

                // The barcode mode is the first column of the first Belrator_Sysdata row whose
                // TypeName is BraCodeType. Every branch below keeps only rows joined to the
                // product unit with UnitNum '1' and a non-empty barcode.
                DataTable dtBarCodeMode = SQLDBHelper.Query("SELECT  TypeValues FROM  Belrator_Sysdata WHERE TypeName='BraCodeType'").Tables[0];
                // First literal mode: only PtypeBar full barcodes are sent, with SysRow taken from
                // Pri.
                if (dtBarCodeMode != null && dtBarCodeMode.Rows.Count > 0 && dtBarCodeMode.Rows[0][0].ToString() == "系统码")
                {

                    sql = " select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment " +
                          " from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  " +
                          " and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>'' ";
                }
                else if (dtBarCodeMode != null && dtBarCodeMode.Rows.Count > 0 && dtBarCodeMode.Rows[0][0].ToString() == "厂家码")
                {

                    sql = " select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment " +
                          " from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  " +
                          " and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>'' ";

                }
                else
                {
                    // With no setting row, or any other value, both sources are combined. UNION
                    // drops rows that are identical in every column. The +1 on SysRow keeps rows
                    // from the two sources apart even when their Pri values are equal.
                    sql = " select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment " +
                          " from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  " +
                          " and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND UnitNum='1' AND b.FullBarCode<>'' " +

                          " UNION " +

                          " select b.PtypeID as PTypeID_,b.BarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri+1 AS SysRow,'' as Comment " +
                          " from PType A,MultiBarList B,Color c,Size d,Belrator_PTypeUnits e  where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID  " +
                          " and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID  AND UnitNum='1' AND b.BarCode<>'' ";
                }

                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "PTypeBarCode", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                #endregion


                #endregion

                #region 往来/员工/库存/部门/门店
                //往来
                sql = " Select b.BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address as Area,tel1 as Tel,Person,tel2 as MoPhone,PostCode,taxno as TaxNumber,Account as BankAccount, Bank as BankName,faxno as Fax,Email,NamePy,Case bb.PriceTypeid When 'LSSJ1' Then 'RetailPrice' ELSE bb.PriceTypeid   End  AS PriceType,Comment,ARTotal,APTotal,'0' AS ArApDate,'0' as IsClient  " +
                         " ,CASE WHEN typeid LIKE '00001%'  OR TypeId LIKE '00007%' THEN '2' WHEN typeid LIKE '00002%'  OR TypeId LIKE '00006%' THEN '1'  WHEN typeid LIKE '00004%' THEN '4'  ELSE  '3' END AS ZT ,0 ROWINDEX,Address,b.updatetag XiWaMaxNumber,'' ETypeID  ,  isnull(bb.DiscountTypeId,'0')  AS DiscountType,b.ARWarnUp ARLimit" +
                         " From BType b LEFT JOIN BtypeDistribute bb  ON b.TypeId=bb.BtypeId    where TypeID<>'00000' and (  TypeId LIKE '00001%' OR TypeId LIKE '00002%'  OR TypeId LIKE '00006%' OR   TypeId LIKE '00003%' OR   TypeId LIKE '00004%' OR TypeId LIKE '00007%' ) and deleted='0' and stop='0'   ";
                // Partners are copied with ZT set from the ID prefix. 00001 or 00007 gives '2',
                // 00002 or 00006 gives '1', 00004 gives '4', and the remaining allowed prefix
                // 00003 gives '3'. Example: 0000700012 gets ZT '2'. Price type LSSJ1 is renamed
                // RetailPrice to match Belrator_PriceType. A partner with no BtypeDistribute row
                // gets a null PriceType and DiscountType '0'.
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "BType", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }
                //员工
                sql = " Select BranchId as STypeID_,Case when TypeID='00000' Then '0' Else '1' End as IsEmployee, TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Tel,address as Area,'' as Birthday,NamePy,Comment,updatetag XiWaMaxNumber, 0 RowIndex From Employee where deleted='0' and stop='0'    ";
                // IsEmployee is '0' only for the root ID 00000 and '1' for all others. The root is
                // kept here, unlike in the stock and department queries.
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "Employee", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }
                //仓库
                sql = " Select BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber,0 RowIndex,BRANCHTYPE From Stock where TypeID!='00000' and TypeID!='99999' and Deleted='0'";
                // Stock leaves out the IDs 00000 and 99999 and deleted rows.
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "Stock", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }
                //部门
                sql = " Select BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment,updatetag XiWaMaxNumber,0 ROWINDEX From Department where deleted='0' and TypeID!='00000' ";
                // Department leaves out the root 00000 and deleted rows.
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "Department", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                // Each branch gets two price settings from BtypeDistribute: Type 0 for retail and
                // Type 4 for sending. IDs ZDSJ and LSSJ1 are mapped to 88881 and RetailPrice, the
                // keys used in Belrator_PriceType. Null becomes '' and spaces are removed.
                // Example: a retail row of ZDSJ and no Type 4 row give RetailPriceType '88881' and
                // SendPriceType ''.
                sql = "Select BranchType as BranchType,Branch.BranchID as TypeID_,'' AS Type,'' AS TypeName,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address, \r\n" +
                                       "        '' as Person,Tel,'' as MoPhone,NamePy as NamePy,Comment,UpdateTag XiWaMaxNumber,\r\n" +
                                       "        REPLACE(ISNULL(CASE WHEN retailorice.PriceTypeID ='ZDSJ' THEN '88881' WHEN retailorice.PriceTypeID ='LSSJ1' \r\n" +
                                       "            THEN 'RetailPrice'  ELSE retailorice.PriceTypeID  END,''),' ','') RetailPriceType,\r\n" +
                                       "       REPLACE(ISNULL(retailorice.DiscountTypeId,''),' ','') RetailDiscountType,\r\n" +
                                       "       REPLACE(ISNULL(CASE WHEN SendPrice.PriceTypeID ='ZDSJ' THEN '88881' WHEN SendPrice.PriceTypeID ='LSSJ1' \r\n" +
                                       "            THEN 'RetailPrice'  ELSE SendPrice.PriceTypeID  END,''),' ','') SendPriceType,\r\n" +
                                       "       REPLACE(ISNULL(SendPrice.DiscountTypeId,''),' ','') SendDiscountType\r\n" +
                                       "    From Branch \r\n" +
                                       "           LEFT JOIN BtypeDistribute retailorice ON Branch.BranchID=retailorice.BranchId AND retailorice.Type=0\r\n" +
                                       "           LEFT JOIN BtypeDistribute SendPrice ON Branch.BranchID=SendPrice.BranchId AND SendPrice.Type=4\r\n" +
                                       "    where Branch.BranchID!='00000' and Deleted='0';";

                //门店与价格策略分离
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "SType", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                #endregion

                #region 会员数据

                // Only card types with IsStop '1' that appear in VipCardbound are copied.
                // Discount, price and points fields go out empty.
                sql = "SELECT OrderID AS VipTypeID,Name AS VipCardName,  '' AS DisType, '' DisName,''AS PriceType,''AS PriceName,'' as VipCardJF,Comment  From VipCardTypes where IsStop='1'  AND OrderID IN (SELECT  CardTypeId FROM VipCardbound) ";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "Belrator_VipCardType", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                // Cards must match a card type and not be deleted. Convert style 120 writes the
                // birthday, creation and end dates as yyyy-mm-dd hh:mi:ss text.
                sql = "SELECT VS.CardID AS VipCardID,VS.CardNo AS VipCardNO,VS.HolderName AS VipPerson,VS.HolderPY AS NamePy,  vs.BtypeID AS BTypeID,VS.CardTypeID AS VipTypeID,ISNULL(vs.Sex,'') AS SexType,  Convert(Varchar(100),VS.Birthday,120)AS VipBirthday,VS.HolderTel AS VipTel,VS.HolderAdd AS VipAddress,  '' AS PostCode,VS.HolderID AS VipIDCard,'' AS Distribute,  Convert(Varchar(100),VS.makedate,120)AS CreateDate,Convert(Varchar(100),VS.validdate,120)AS EndDate, ''as VipCardName,'' as VipCardName,  VS.Comment,0 xiwamaxnumber FROM VipCardTypes VT,VipCards VS  WHERE VT.OrderID=VS.CardTypeID and VS.Deleted='0';";
                flg = SQLiteFill.SQLiteDataFill(SQLDBHelper, sql, "Belrator_VipCardInfo", connectstr, EditionName);
                if (!flg)
                {
                    return false;
                }

                #endregion
            }

            return true;
        }
        /// <summary>
        /// Returns one page of product units with a price per unit, at most n = 1000 rows. The
        /// first UPDATE renames the RetailPrice row in Belrator_PriceType to LSSJ1, and the last
        /// one renames it back. So the query runs while that row carries LSSJ1, and the table holds
        /// RetailPrice again when the call returns. The caller's loop therefore renames and
        /// restores once per page.
        /// </summary>
        public DataTable GetPTypeUnit(string DBName, int index)
        {
            int n = 1000;
            SQLDBManger.getDbHelper(DBName).ExecuteSql("UPDATE Belrator_PriceType SET PriceTypeid='LSSJ1',PriceType='LSSJ1' \r\n\t                                                                WHERE PriceTypeid='RetailPrice';");
            // Pages through product units. Each call skips the first index*n unit rows (ordered by
            // PTypeID_ and UnitNum), then returns the next n rows. For example, with n = 1000 and
            // index 2, the first 2000 unit rows are excluded and up to 1000 further rows come
            // back. Only leaf products (SonNum = 0) that are neither deleted nor stopped are
            // included.
            string strSql = string.Format(@"
                                            SELECT TOP {0} WPU.PTypeID_,WPU.UnitID_,WPU.UnitNum,WPU.UnitName,WPU.UnitRate,WPU.RateType,WPU.IsDefault,'' AS Comment,
                                            dbo.FN_Belrator_PTypePriceOfGrasp(WPU.PTypeID_,WPU.UnitID_) AS UnitPrice
                                            FROM Belrator_PTypeUnits WPU,PType P
                                            WHERE 1=1 AND P.SonNum=0 AND P.Deleted=0 AND P.Stop=0 AND WPU.PTypeID_=P.TypeID 
                                            AND NOT EXISTS (
	                                            SELECT 1 FROM (
	                                            SELECT TOP {1} WPU.PTypeID_,WPU.UnitNum
	                                            FROM Belrator_PTypeUnits WPU,PType P
	                                            WHERE 1=1 AND P.SonNum=0 AND P.Deleted=0 AND P.Stop=0 AND WPU.PTypeID_=P.TypeID  
	                                            ORDER BY WPU.PTypeID_,WPU.UnitNum ) T WHERE T.PTypeID_=WPU.PTypeID_ AND T.UnitNum=WPU.UnitNum
                                            )
                                            ORDER BY WPU.PTypeID_,WPU.UnitNum  ;
                                            ", n, index * n);
            DataTable dt = SQLDBManger.getDbHelper(DBName).Query(strSql).Tables[0];
            // Undoes the rename made at the start of this method, after the page has been read
            // into dt.
            SQLDBManger.getDbHelper(DBName).ExecuteSql("UPDATE Belrator_PriceType SET PriceTypeid='RetailPrice',PriceType='RetailPrice' \r\n\t                                                                WHERE PriceTypeid='LSSJ1';");
            return dt;
        }
        #endregion
        /// <summary>
        /// 销售明细统计
        /// </summary>
        public override DataTable GetFZSaleDetailReport(Model.JsonClass.GetSaleDetailReportRootObject back, string PNum, string BNum, string ENum)
        {
            // GetUserPower is called with the request's database and login. SNum and KNum, used
            // below, are instance members rather than parameters. Each GetLimitSqlStr result is
            // placed as text between the joins and the WHERE clause.
            GetUserPower(back.DbName, back.LoginID);//往来权限 
            // Sums sales lines from seven voucher types per bill, date, partner, product, size and
            // color. Quantities and totals are summed negated. Price is the negated DlyData
            // discount total divided by the negated DlyData quantity, rounded to two places, or
            // '0' when that quantity sums to zero, which avoids dividing by zero. Example:
            // discount totals -100 and -50 over quantities -3 and -2 give 150 / 5 = 30.00. Filter
            // values have single quotes doubled, and null becomes '', leaving LIKE '%'.
            string sql = @"SELECT a.number BillCode,p.unit1,bt.usercode busercode,bt.fullname bfullname,a.date,P.TypeID AS PTypeID_,P.UserCode AS PTypeCode,P.FullName AS PTypeName,e.sizeid SizeID,
	                                        e.name Size,d.colorid ColorID,d.name ColorName,'' Type,CAST(CAST(SUM(-c.Qty) AS DECIMAL(18,8)) AS VARCHAR(20))  Qty,
	                                        CASE WHEN SUM(-b.qty) = 0 THEN '0' ELSE CAST(CAST(SUM(-B.DiscountTotal) / SUM(-B.qty) AS DECIMAL(18,2)) AS VARCHAR(20)) END AS Price,
	                                        CAST(CAST(SUM(-c.DiscountTotal) AS DECIMAL(18,8)) AS VARCHAR(20)) Total
                                    From   Dlyndx A
                                                INNER JOIN DlyData B ON A.vchcode = B.vchcode 
                                                INNER JOIN DlyDataDetail C ON  B.Vchcode = C.Vchcode AND B.DlyOrder = C.DlyOrder 
                                                INNER JOIN Color D ON C.ColorID = D.ColorID 
                                                INNER JOIN Size E ON C.SizeID = E.SizeId
                                                INNER JOIN PType P ON C.ColorID = D.ColorID   AND B.PTypeID = P.TypeID 
                                                INNER JOIN BType BT ON BT.TypeID = A.BTypeID 
                                                " + GetLimitSqlStr(BNum, "BNum", "BT.typeId", back.LoginID) +
                                                GetLimitSqlStr(PNum, "PNum", "P.typeId", back.LoginID) +
                                                GetLimitSqlStr(SNum, "SNum", "B.BranchID", back.LoginID) +
                                                GetLimitSqlStr(KNum, "KNum", "B.KTypeID", back.LoginID) + @" 
                                    WHERE  A.vchtype IN ('11','12','45','24','222','224','100') AND A.Redold='F' AND A.Draft='2'    
                                        AND A.Date>= '" + ("" + back.BeginDate).Replace("'", "''") + @"' AND A.Date<='" + ("" + back.EndDate).Replace("'", "''") + @"' 
                                        AND P.TypeID  LIKE '" + ("" + back.PTypeID_).Replace("'", "''") + @"%' 
                                        AND BT.TypeID Like  '" + ("" + back.BTypeID_).Replace("'", "''") + @"%'  
                                        AND A.ETypeID LIKE  '" + ("" + back.ETypeID_).Replace("'", "''") + @"%'    
                                        " + StrConverToWhereLikes("B.BranchID", back.STypeID_) +
                                            StrConverToWhereLikes("B.KTypeID", back.KTypeID_) + @"
                                    GROUP BY P.TypeID,P.UserCode,P.FullName,p.unit1,e.sizeid,d.colorid,e.name,d.name,a.date,a.number,bt.usercode,bt.fullname ORDER BY a.date desc,D.ColorID  ";
            // Runs the text on the helper for the request's DbName and returns the resulting
            // table.
            return SQLDBManger.getDbHelper(back.DbName).QueryTable(sql);
        }

        /// <summary>
        /// 销售明细明细
        /// </summary>
        public override DataTable GetFZSaleDetaillxReport(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum)
        {
            //查询权限
            GetUserPower(DbName, UserId, ref PNum, ref BNum, ref KNum, ref ANum, ref SNum, ref ENum);
            // The GetUserPower call above passes PNum, BNum, ENum and the fields KNum, ANum and
            // SNum by ref, so any of them can be changed before they are tested below.
            System.Data.DataTable dt = new System.Data.DataTable();
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            string strAdd = "";
            string PNumSql, BNumSql, PNumStr, BNumStr = "";

            // PNum "1" adds no product restriction. Any other value joins Belrator_PRight on the
            // product ID and requires its Etypeid to equal UserId in WHERE. That WHERE test drops
            // products with no right row for the user, so the LEFT JOIN behaves like an inner
            // join. UserId has quotes doubled, and null becomes ''.
            if (PNum == "1")
            {
                PNumSql = "   ";
                PNumStr = " ";
            }
            else
            {
                PNumSql = " left join Belrator_PRight W  on W.RightID=P.typeId ";
                PNumStr = " and w.Etypeid='" + (UserId ?? "").Replace("'", "''") + "'  ";
            }
            // BNum follows the same rule for partners through Belrator_BRight.
            if (BNum == "1")
            {
                BNumSql = "   ";
                BNumStr = "";
            }
            else
            {
                BNumSql = "  left join  Belrator_BRight wb on BT.typeId=wb.RightID  ";
                BNumStr = " and wb.Etypeid='" + (UserId ?? "").Replace("'", "''") + "'";
            }

            string strBranch = "";

            // An empty STypeID_ gives like '%', which matches every branch. A single ID becomes a
            // plain prefix match. STypeID_ must not be null, because ToString is called on it.
            if (STypeID_.ToString().Trim() == "")
            {
                strBranch = "  And a.BranchID like '" + STypeID_.Replace("'", "''") + "%'  ";
            }
            else
            {
                string[] b = STypeID_.Split(',');
                if (b.Length == 1)
                {
                    strBranch = "  And a.BranchID like '" + STypeID_.Replace("'", "''") + "%'  ";
                }
                else
                {
                    // The first item opens a parenthesis and the last closes it; middle items only
                    // add or. Example: "001,002" gives And (a.BranchID like '001%' or a.BranchID
                    // like '002%' ).
                    for (int i = 0; i < b.Length; i++)
                    {
                        if (i == 0)
                        {
                            strBranch = strBranch + "  And (a.BranchID like '" + b[i].Replace("'", "''") + "%'  ";
                        }
                        else if (i == b.Length - 1)
                        {
                            strBranch = strBranch + "  or a.BranchID like '" + b[i].Replace("'", "''") + "%' ) ";
                        }
                        else
                        {
                            strBranch = strBranch + "  or a.BranchID like '" + b[i].Replace("'", "''") + "%'  ";
                        }
                    }
                }
            }

            // Rows are grouped per product only. Bill, date, size, color, price and total come
            // back as empty strings, under the same column names and order as
            // GetFZSaleDetailReport.
            str.Append(" Select '' BillCode,'' unit1,'' busercode,'' bfullname,'' date,P.TypeID AS PTypeID_,P.UserCode as PTypeCode,P.FullName as PTypeName,'' SizeID,'' Size, '' ColorID,'' ColorName,    ");
            str.Append("   '' Type,     ");
            str.Append(" CASE WHEN Cast(SUM(-c.Qty)  as int)=SUM(-c.Qty)    THEN Cast(Cast(SUM(-c.Qty) as decimal(18,8)) as varchar(20))    ");
            str.Append(" ELSE Cast(Cast(SUM(-c.Qty)    as decimal(18,8)) as varchar(20)) END  as Qty, '' Price ,'' Total   ");
            // Tables are joined with commas. PNumSql is placed right after PType P and BNumSql
            // right after BType BT, so their ON clauses can refer to those aliases.
            str.Append(" From Dlyndx A    ,DlyData B,DlyDataDetail C,Color D,Size E ,PType P " + PNumSql + " ,BType BT   " + BNumSql);
            // Join and voucher conditions sit in WHERE. The voucher types are the first report's
            // list without '100'.
            str.Append(" Where A.vchcode=B.vchcode and (A.vchtype='11' Or A.vchtype='12' Or A.vchtype='45' Or A.vchtype='24'  or A.vchtype='222' Or A.vchtype='224' ) and A.RedWord='F' and A.Draft='2'    ");
            str.Append(" and  B.PTypeID=P.TypeID   AND B.Vchcode =C.Vchcode  AND B.DlyOrder =C.DlyOrder    ");
            str.Append(" AND C.SizeID =E.SizeId AND C.ColorID=D.ColorID  AND P.Deleted='0' and  BT.TypeID=A.BTypeID ");
            // Date bounds are compared against text literals with quotes doubled. The partner and
            // product right filters are appended after them.
            str.Append(" and A.Date>= '" + (BeginDate ?? "").Replace("'", "''") + "' and A.Date<='" + (EndDate ?? "").Replace("'", "''") + "' " + strAdd + BNumStr + PNumStr);
           
            str.Append(" and P.TypeID LIKE '" + (PTypeID_ ?? "").Replace("'", "''") + "%'  and BT.TypeID  Like  '" + (BTypeID_ ?? "").Replace("'", "''") + "%'   ");
            // Here the warehouse filter tests A.KTypeID and strBranch tests a.BranchID.
            // GetFZSaleDetailReport filters B.BranchID and B.KTypeID instead.
            str.Append("  And A.KTypeID like '" + (KTypeID_ ?? "").Replace("'", "''") + "%' and A.ETypeID like  '" + (ETypeID ?? "").Replace("'", "''") + "%'     " + strBranch);
            str.Append("      GROUP BY  P.TypeID,P.UserCode,P.FullName  ");
            str.Append("  ");
            // Passes the text and dt to sql_table on DbName's helper, and returns its result.
            return SQLDBManger.getDbHelper(DbName).sql_table(str.ToString(), dt);
        }
    }
}
