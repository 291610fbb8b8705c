/*
 * Reads and writes the customer, product and lookup data for a phone interface, against the
 * database named by DbName through SQLDBManger.getDbHelper. AddBtype runs the FzInsertB insert and
 * reads back the new customer's id. It then hands that id to follow-up, coordinate, line and
 * edit-log writes, some of them on the interface picked by editionname. Most Get...CYList methods
 * are incremental pulls: they return rows whose updatetag or xiwamaxnumber is greater than the
 * caller's timestamp. SqlNumber normalises that timestamp, and throws on text that is not a
 * number. The remaining methods read price traces, a product image and dealer users.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 法正网络
    /// </summary>
    partial class FZNetII66 : BasePhoneInterface
    {
        #region 新增客户
        /// <summary>
        /// 新增客户
        /// </summary>
        /// <param name="DbName">数据库名称</param>
        /// <param name="editionname">版本号</param>
        /// <param name="Parid">父id0</param>
        /// <param name="UserCode">编号</param>
        /// <param name="FullName">名称</param>
        /// <param name="TelAndAddress">电话地址</param>
        /// <param name="LinkMan1">联系人1</param>
        /// <param name="LinkMobile1">联系人手机</param>
        /// <param name="LinkTel1">座机</param>
        /// <param name="LinkComment1">联系人备注</param>
        /// <param name="pricetype">价格类型</param>
        /// <param name="ETypeID">客户类别</param>
        /// <param name="UpdateReason">客户信息更新理由</param>
        /// <param name="Image1">图片1</param>
        /// <param name="Image2">图片2</param>
        /// <param name="Image3">图片3</param>
        /// <param name="Longitude">精度</param>
        /// <param name="Latitude">纬线</param>
        /// <param name="Distance">距离</param>
        /// <param name="LineID">线路id</param>
        /// <param name="loginid">操作员ID</param>
        /// <param name="GatherBTypeID">归集客户Id</param>
        /// <param name="NamePY">简写码</param>
        /// <param name="STypeID">店铺</param>
        /// <returns></returns>
        public override string AddBtype(string DbName, string editionname, string Parid, string UserCode, string FullName, string TelAndAddress, string LinkMan1, string LinkMobile1, string LinkTel1, string LinkComment1, string pricetype, string ETypeID, string UpdateReason, string Image1, string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string loginid, string GatherBTypeID, string NamePY, string STypeID)
        {
            // Every entry in par_list is passed, with Parid, to sql_table_fz for FzInsertB. Fields
            // the phone never sends get fixed defaults here, such as BarterRate "100", InRate and
            // OutRate 100, and zero flags.
            Dictionary<string, object> par_list = new Dictionary<string, object>();
            DataTable dt = new DataTable();

            par_list["FullName"] = FullName;
            par_list["UserCode"] = UserCode;
            // Name reuses FullName, so the stored short name and full name come out equal.
            par_list["Name"] = FullName;
            par_list["NamePy"] = NamePY;
            // TelAndAddress fills Address, the landline LinkTel1 fills Tel1 and the mobile
            // LinkMobile1 fills Tel2. GetBTypeCYList reads these back as Area/Address, Tel and
            // MoPhone.
            par_list["Address"] = TelAndAddress;
            par_list["Tel1"] = LinkTel1;

            par_list["Tel2"] = LinkMobile1;

            par_list["netAddress"] = string.Empty;
            par_list["Email"] = string.Empty;
            par_list["FaxNo"] = string.Empty;
            par_list["PostCode"] = string.Empty;
            par_list["Person"] = LinkMan1;
            par_list["Bank"] = string.Empty;
            par_list["Account"] = string.Empty;
            par_list["BarterRate"] = "100";
            par_list["BarterTerm"] = "0";
            par_list["usertype"] = "0";
            par_list["discount"] = "1";
            par_list["CanChang"] = "1";
            par_list["IniChang"] = "0";
            par_list["TaxNo"] = "";
            par_list["Comment"] = LinkComment1;
            par_list["PriceChoose"] = "0";
            par_list["LimitBrow"] = 0;
            par_list["MarketDiscount"] = 0;
            par_list["CheckAndAccept"] = 0;
            par_list["ArUp"] = 0;
            par_list["ApUp"] = 0;
            par_list["ifSubstitute"] = 0;
            par_list["DiscountChoose"] = 0;
            // Callers may send "RetailPrice", and it is stored as "LSSJ1". GetBTypeCYList maps
            // "LSSJ1" back to "RetailPrice", so the value round-trips. The rewritten pricetype is
            // also what UpdateCustomerupdate receives further down.
            if (pricetype == "RetailPrice")//兼容类型
            {
                pricetype = "LSSJ1";
            }
            par_list["BuyPricetype"] = pricetype;
            par_list["SalePriceid"] = string.Empty;
            par_list["discountid"] = string.Empty;
            par_list["MarketDiscountID"] = string.Empty;
            par_list["TaxRate"] = 0.0;
            // The store id STypeID is saved as the customer's BranchID.
            par_list["BranchID"] = STypeID;

            par_list["OpID"] = 0;
            par_list["Days"] = 0;
            par_list["InRate"] = 100;
            par_list["OutRate"] = 100;
            par_list["RateFlag"] = 0;
            par_list["Custom1"] = "";
            par_list["Custom2"] = "";
            par_list["Custom3"] = "";
            par_list["Custom4"] = "";
            par_list["Custom5"] = "";
            par_list["Stop"] = 0;
            // b becomes "-1" when the insert is treated as failed, or the typeid looked up below.
            // It stays "" when FzInsertB returns no rows.
            string b = "";
            // Copy() gives this method its own table, independent of whatever the helper returned.
            dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table_fz("FzInsertB", dt, par_list, Parid).Copy();

            if (dt.Rows.Count > 0)
            {
                // A first cell equal to Parid is taken as the failure signal, and it sets b to
                // "-1" so that every follow-up step is skipped. Otherwise the id is not read from
                // the result but looked up again by matching both UserCode and FullName.
                if (dt.Rows[0][0].ToString() == Parid)
                {
                    b = "-1";
                }
                else
                {
                    b = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sqltoname("select typeid from btype where usercode='" + SqlText(UserCode) + "' and fullname='" + SqlText(FullName) + "' ", 0);
                }
            }

            // Any exception in the follow-up steps is swallowed, so b is still returned even if
            // tracking, coordinate, line or log writes fail part way.
            try
            {

                if (b == "-1") { }
                else
                {
                    // pi is resolved from editionname, so the existence check and the update run
                    // on that version's implementation. The insert branch below calls this class's
                    // own UpdateCustomerinsertdatashenhe, passing loginid as both creator and
                    // modifier.
                    BasePhoneInterface pi = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                    //新建客户

                    if (pi.UpdateCustomerifexists(DbName, b))
                    {
                        //如果已新建客户，则更新信息
                        bool updateresult = pi.UpdateCustomerupdate(DbName, b, loginid, TelAndAddress
                            , TelAndAddress
                            , UpdateReason
                            , LinkMan1
                            , LinkMobile1
                                                         , Image1
                                                         , Image2
                                                         , Image3
                                                         , Longitude
                                                         , Latitude
                                                         , Distance
                                                         , LineID
                                                         , FullName
                            , LinkMobile1
                            , pricetype
                            );
                    }
                    else
                    {
                        //新客户，则新增客户跟踪信息,第一次新建，修改人默认为建档人
                        bool addresult = UpdateCustomerinsertdatashenhe(DbName, ""
                                                          , b
                                                                 , loginid
                                                                 , TelAndAddress
                                                                 , TelAndAddress
                            , UpdateReason
                                                                , LinkMan1
                            , LinkMobile1
                                                         , Image1
                                                         , Image2
                                                         , Image3
                                                         , Longitude
                                                         , Latitude
                                                         , Distance
                                                         , LineID
                        , loginid
                                                         , FullName
                            , LinkMobile1
                            );

                    }
                    //保存客户上传时的坐标
                    if (Longitude.ToString() != "")
                    {
                        // Coordinates are saved only when Longitude is non-empty, and Latitude is
                        // not checked on its own.
                        savedata(DbName, b, Longitude, Latitude);
                    }

                    //保存新客户编号
                    if (!string.IsNullOrEmpty(LineID))
                    {
                        // The line link is written only for a non-empty LineID.
                        insertnewbtypeid(DbName, b, LineID, loginid);
                    }

                    //记录日志
                    string sql2 = @"DELETE  Belrator_BTypeEditMain WHERE BTypeID='" + SqlText(b) + @"';
                        INSERT INTO dbo.Belrator_BTypeEditMain (BillID ,DataType,LoginID ,ParID , ParName ,BTypeID ,BTypeCode,BTypeName,BTypeNameOld ,Comment ,State,AudtTime)
                                    VALUES  ( 
                                                '" + Guid.NewGuid().ToString("N") + @"' , -- BillID - varchar(100)
                                                0 , -- DataType - int
                                                '" + SqlText(loginid) + @"' , -- LoginID - varchar(100)
                                                '" + SqlText(Parid) + @"' , -- ParID - varchar(100)
                                                '' , -- ParName - varchar(200)
                                                '" + SqlText(b) + @"' , -- BTypeID - varchar(100)
                                                '" + SqlText(UserCode) + @"' , -- BTypeCode - varchar(100)
                                                '" + SqlText(FullName) + @"' , -- BTypeName - varchar(200)
                                                '' , -- BTypeNameOld - varchar(200)
                                                '" + SqlText(LinkComment1) + @"' , -- Comment - varchar(2000)
                                                1 , -- State - int
                                                ''  -- AudtTime - varchar(50)
                                    )";
                    // The batch deletes before it inserts, so each BTypeID keeps a single
                    // Belrator_BTypeEditMain row. Adding the same customer again replaces its log
                    // row with one carrying a fresh BillID.
                    DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).ExecuteNonQuery(sql2);



                }
            }
            catch { }
            // Returns "-1" when FzInsertB echoed Parid, otherwise the customer typeid (or "" when
            // no row came back).
            return b;
        }
        #endregion
        #region 获取产品价格追踪
        /// <summary>
        /// 获取产品价格追踪
        /// </summary>
        /// <param name="DbName">数据库连接字符串</param>
        /// <param name="PTypeID">产品ID</param>
        /// <param name="BTypeID">客户ID</param>
        /// <param name="STYPEID">分店</param>
        /// <returns></returns>
        public override DataTable GetPriceTrackOnLine(string DbName, string PTypeID, string BTypeID, string STYPEID)
        {
            // STYPEID takes no part in the query. Results depend only on BTypeID and the product
            // list.
            DataTable dt = new DataTable();

            // Turns a comma-separated id list into a quoted IN list. For example "A1,B2" becomes
            // A1','B2 and then 'A1','B2'. Escaping runs before the quotes are added, so the
            // inserted quotes are not doubled.
            PTypeID = SqlText(PTypeID).Replace(",", "','");
            PTypeID = "'" + PTypeID + "'";
            // The join on Belrator_PTypeUnits gives one row per unit of the product, and SalePrice
            // is the stored price scaled by that unit's rate. For example, saleprice 2.5 with
            // UnitRate 12 gives 30.00000000. A product with no unit row gets a NULL UnitID_ and
            // SalePrice "0.00000000", because the NULL product is replaced by '0'.
            string sqlString = @"  SELECT WPU.UnitID_, BtypeID AS BTypeID_,PtypeID AS PTypeID_ ,cast( buydiscount as decimal(18,8)) buydiscount,cast(salediscount  as decimal(18,4)) salediscount,   Cast(Cast(ISNULL(costprice,'0') as decimal(18,8)) as varchar(20))  as CostPrice,   Cast(Cast(ISNULL(saleprice*WPU.UnitRate,'0') as decimal(18,8)) as varchar(20))  AS SalePrice  FROM  PriceTrace  LEFT JOIN Belrator_PTypeUnits WPU ON  PriceTrace.Ptypeid=WPU.PTypeID_ WHERE    BtypeID='"
                                 + SqlText(BTypeID)
                                 + @"' and  PtypeID in(" + PTypeID + ") ";

            // With several units per product, the result holds one row per price-trace row and
            // unit.
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(sqlString.ToString(), dt);
        }
        #endregion
        #region 客户审核  目标——将自动审核状态改为手动审核
        /// <summary>
        /// Always returns true. Neither the database nor ETypeID_ is consulted.
        /// </summary>
        public override bool GetIfAudit(string DbName, string ETypeID_)
        {

            return true;
        }
        #endregion
        #region 获取产品图片
        /// <summary>
        /// 获取产品图片
        /// </summary>
        /// <param name="DbName">数据库连接字符串</param>
        /// <param name="ptypeid">产品id</param>
        /// <returns></returns>
        public override string images(string DbName, string ptypeid)
        {
            // Reads the stored Graph blob for one product.
            string sql = "";
            sql = "SELECT Graph FROM PTypeGraph WHERE ptypeId = '" + SqlText(ptypeid) + "'";
            DataTable dtgraph = new DataTable();
            string imageStr = "";

            // A failed query is ignored and leaves dtgraph empty, so the method then returns "-1"
            // just as for a product without an image.
            try
            {
                DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(sql, dtgraph);
            }
            catch (Exception)
            {

            }

            // Only the first row's Graph is used, returned as a Base64 string. "-1" marks no
            // image.
            if (dtgraph.Rows.Count > 0)
            {
                byte[] imgbyte = (byte[])dtgraph.Rows[0]["Graph"];
                imageStr = Convert.ToBase64String(imgbyte);
                return imageStr;
            }
            else { return "-1"; }
        }

        #endregion

        #region 法正获取产品接口
        /// <summary>
        /// 法正获取产品接口
        /// </summary>
        /// <param name="DbName">数据库名称及服务器等</param>
        /// <param name="strWhere">时间戳</param>
        /// <returns></returns>
        public override DataTable GetPTypeCYList(string DbName, string strWhere)
        {
            // The unit-price procedure runs first with SysType "1" and the caller's timestamp. Its
            // result and any exception are ignored, so the product query below runs either way.
            try
            {
                IDataParameter[] parameters2 ={
				                                 new SqlParameter("@SysType", "1"),                                  //库存传入1   销售传入2  
                                                   new SqlParameter("@XiWaMaxNum", strWhere)

						      };
                Dictionary<string, object> outParameters = new Dictionary<string, object>();

                // ok is not checked. GetPTypeUnitCYList runs the same procedure and returns its
                // result set.
                bool ok = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).IsRunProcedure("pr_Belrator_Updateunitsprice", parameters2);
            }
            catch { }

            StringBuilder strSqlCmd = new StringBuilder();

            // DISTINCT collapses duplicate product rows. Constant columns such as '0' AS Preprice1
            // and '' AS Imagestr keep the result shape fixed. Each UserDefinedN subquery picks the
            // attribute whose assist type is configured with SysID N. SQL Server raises an error
            // if one of them yields more than one row for a product.
            strSqlCmd.Append(@"      Select DISTINCT p.TypeID as TypeID_,p.ParID,p.Leveal,p.Sonnum,p.Soncount,p.UserCode,rtrim(ltrim(p.BarCode)) as BarCode,p.FullName,p.Standard,  
      p.Type,p.Area,p.NamePy,p.Unit1,'0' as UseLifeDay,'' as PerMitNo,p.ColorIdList,p.SizeIdList,'0' as Preprice1,'0' as Preprice2,'0' as Preprice3,  
  RetailPrice,recprice AS BuyPrice,'0' AS MinSalePrice,p.Comment,'' AS Imagestr,P.Porder RowIndex, p.IssueDate,p.updatetag XiWaMaxNumber,'' Vendor,'' HaveStandard,'' NoStandard,SizeGroupid,ColorGroupid 
 ,p.btypeid1 BTypeID_,BarCodePlan.PlanDetail BarPlan,
                                                        (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
                                                        WHERE PAB.PtypeId=p.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=1) AS UserDefined1,
                                                        (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
                                                        WHERE PAB.PtypeId=p.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=2) AS UserDefined2,
                                                        (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
                                                        WHERE PAB.PtypeId=p.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=3) AS UserDefined3,
                                                        (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
                                                        WHERE PAB.PtypeId=p.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=4) AS UserDefined4,
                                                        (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
                                                        WHERE PAB.PtypeId=p.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=5) AS UserDefined5,
                                                        (SELECT PAB.AttributeId FROM Belrator_PTypeUserDefined WPUD,PtypeAttribute PAB,AssistAttribute AAB
                                                        WHERE PAB.PtypeId=p.TypeID AND PAB.AttributeID=AAB.AttributeId AND AAB.TypeID=WPUD.AssistTypeID AND WPUD.SysID=6) AS UserDefined6
                                              From  PType p ");

            // The LEFT JOIN keeps products with no matching barcode plan, and their BarPlan is
            // NULL. Type '00000', stopped products and deleted products are excluded. Only
            // products whose updatetag exceeds the timestamp are returned, and updatetag comes
            // back as XiWaMaxNumber.
            strSqlCmd.Append(@"  LEFT JOIN BarCodePlan ON  p.FormatID=BarCodePlan.PlanId where TypeID<>'00000' and stop='0' and deleted='0' AND p.updatetag>" + SqlNumber(strWhere));

            DataTable dataTable = new DataTable();
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSqlCmd.ToString(), dataTable);
        }
        #endregion
        #region 客户坐标（CY)

        /// <summary>
        /// 客户坐标（CY)
        /// </summary>
        /// <param name="DbName">数据库信息</param>
        /// <param name="strWhere">时间戳</param>
        /// <returns></returns>
        public override DataTable GetBelratorLatitudeCYList(string DbName, string strWhere)
        {
            StringBuilder strSqlCmd = new StringBuilder();
            // This pull compares BType.xiwamaxnumber, not updatetag. A coordinate row whose
            // customer is missing from BType has NULL TypeID, fails TypeID<>'00000' and drops out
            // even though the join is LEFT.
            strSqlCmd.Append(@" select btypeid,Longitude,Latitude,xiwamaxtime from  Belrator_Latitude a  left join  BType b ON a.Btypeid=b.typeId WHERE TypeID<>'00000' and deleted='0' and b.xiwamaxnumber>" + SqlNumber(strWhere));
            DataTable dataTable = new DataTable();
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSqlCmd.ToString(), dataTable);
        }
        #endregion

        #region 法正获取客户接口
        /// <summary>
        /// 客户获取接口
        /// </summary>
        /// <param name="DbName">数据库连接字符串</param>
        /// <param name="strWhere">时间戳</param>
        /// <returns></returns>
        public override DataTable GetBTypeCYList(string DbName, string strWhere)
        {
            StringBuilder strSqlCmd = new StringBuilder();
            // DiscountType falls back to '0' when the customer has no BtypeDistribute row.
            strSqlCmd.Append(@"  Select isnull(bb.DiscountTypeId,'0')  AS DiscountType,b.BranchId as STypeID_,TypeID as TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address as Area,tel1 as Tel,Person,tel2 as MoPhone,PostCode,taxno as TaxNumber,Account as BankAccount,");

            // Maps the stored "LSSJ1" back to "RetailPrice", reversing the mapping made in
            // AddBtype. Other price type ids pass through unchanged.
            strSqlCmd.Append(@"  Bank as BankName,faxno as Fax,Email,NamePy,Case bb.PriceTypeid When 'LSSJ1' Then 'RetailPrice' ELSE bb.PriceTypeid   End  AS PriceType,Comment,ARTotal,APTotal,'0' AS ArApDate,'0' as IsClient ");
            // ZT is derived from the id prefix. For example, typeid '000070012' matches '00007%'
            // and gives '2', while '000060003' gives '1'. Only ids under the four prefixes in the
            // WHERE clause are returned, and deleted or stopped customers are left out.
            strSqlCmd.Append(@"  ,CASE WHEN typeid LIKE '00001%' OR TypeId LIKE '00007%' THEN '2' WHEN typeid LIKE '00002%' OR TypeId LIKE '00006%' THEN '1' ELSE  '3' END AS ZT ,0 ROWINDEX,Address,b.updatetag XiWaMaxNumber,'' ETypeID,b.ARWarnUp ARLimit From BType b LEFT JOIN BtypeDistribute bb  ON b.TypeId=bb.BtypeId    where TypeID<>'00000' and (  TypeId LIKE '00001%' OR TypeId LIKE '00002%' ");
            // SqlNumber throws for a non-numeric strWhere before any SQL runs.
            strSqlCmd.Append(@"  OR TypeId LIKE '00006%' OR TypeId LIKE '00007%') and deleted='0' and stop='0'  AND b.updatetag>  " + SqlNumber(strWhere));
            DataTable dataTable = new DataTable();
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSqlCmd.ToString(), dataTable);
        }
        #endregion

        #region 获取操作人接口
        /// <summary>
        /// 法正获取操作人接口
        /// </summary>
        /// <param name="DbName">数据库名称及服务器信息</param>
        /// <param name="strWhere">时间戳（未使用）</param>
        /// <returns></returns>
        public override DataTable GetCYListDealers(string DbName, string strWhere)
        {
            // strWhere is not used, so every call returns the full set of dealer users.
            DataTable dataTable = new DataTable();

            string sqlstr = "";
            // Keeps users who are not stopped, whose row is not deleted and whose SysType is not
            // '8'. The left join to BType supplies Btypename. BTypePriceType is always returned
            // empty.
            sqlstr = @" Select num,STypeID_,LoginID,LoginName,TypeID_,PassWord,SysType as SysID,IsStop,LoginSet,Deleted,xiwamaxtime,Btypeid,Btypename,''  AS   BTypePriceType,loginuserid ETypeID_ ,loginusername EFullName    From Belrator_DealersUser left join BType on  Belrator_DealersUser.Btypeid=BType.typeid Where  IsStop ='0' and deleted='0' and SysType<>'8'";

            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(sqlstr.ToString(), dataTable);
        }

        #endregion

        #region 获取SizeGroup
        /// <summary>
        /// 获取SizeGroup
        /// </summary>
        /// <param name="DbName">数据库名称及服务器信息</param>
        /// <param name="xiwamaxnumber">时间戳</param>
        /// <returns></returns>
        public override DataTable GetSizeGroupRelationCYList(string DbName, string xiwamaxnumber)
        {
            DataTable dataTable = new DataTable();
            StringBuilder strSqlCmd = new StringBuilder();
            // The filter is on the group's UpdateTag, so a changed group returns all of its size
            // relations, not just the changed ones.
            strSqlCmd.Append(@" select sizegroupid,sizeid,rec  from SizeGroupRelation
                                                 where   SizeGroupId IN ( SELECT SizeGroupId FROM   SizeGroup WHERE  UpdateTag > " + SqlNumber(xiwamaxnumber) + " )");
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSqlCmd.ToString(), dataTable);
        }

        /// <summary>
        /// 获取SizeGroup
        /// </summary>
        /// <param name="DbName">数据库名称及服务器信息</param>
        /// <param name="strWhere">时间戳</param>
        /// <returns></returns>
        public override DataTable GetSizeGroupCYList(string DbName, string strWhere)
        {
            DataTable dataTable = new DataTable();
            StringBuilder strSqlCmd = new StringBuilder();
            // Size groups changed since the timestamp, with updatetag returned as xiwamaxnumber.
            strSqlCmd.Append(@"  select sizegroupid,name,remark,  updatetag xiwamaxnumber from sizegroup where updatetag>" + SqlNumber(strWhere));
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSqlCmd.ToString(), dataTable);
        }


        /// <summary>
        /// 获取颜色
        /// </summary>
        /// <param name="DbName">数据库名称及服务器信息</param>
        /// <param name="strWhere">时间戳</param>
        /// <returns></returns>
        public override DataTable GetColorCYList(string DbName, string strWhere)
        {
            DataTable dataTable = new DataTable();
            StringBuilder strSqlCmd = new StringBuilder();
            // Colors changed since the timestamp. [Order] is bracketed because ORDER is a reserved
            // word.
            strSqlCmd.Append(@"  Select ColorID,Name as ColorName,BarCode,SysRow,Remark as Comment,UpdateTag xiwamaxnumber,[Order] From Color where updatetag>" + SqlNumber(strWhere));
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSqlCmd.ToString(), dataTable);
        }


        /// <summary>
        /// 获取尺码
        /// </summary>
        /// <param name="DbName">数据库名称及服务器信息</param>
        /// <param name="strWhere">时间戳</param>
        /// <returns></returns>
        public override DataTable GetSIZECYList(string DbName, string strWhere)
        {
            DataTable dataTable = new DataTable();
            StringBuilder strSqlCmd = new StringBuilder();
            // Sizes changed since the timestamp, shaped like the color pull with SizeID and
            // SizeName.
            strSqlCmd.Append(@"  Select SizeID,Name as SizeName,BarCode,SysRow,Remark as Comment,  updatetag xiwamaxnumber,[Order] From SIZE where updatetag>" + SqlNumber(strWhere));
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSqlCmd.ToString(), dataTable);
        }


        /// <param name="DbName">数据库名称及服务器信息</param>
        /// <param name="strWhere">时间戳</param>
        /// <returns></returns>
        public override DataTable GetPTypeBarCodeCYList(string DbName, string strWhere)
        {
            DataTable dataTable = new DataTable();
            StringBuilder strSqlCmd = new StringBuilder();

            // All joins here are inner joins. A barcode is returned only if its color, its size
            // and at least one unit row exist. A barcode on a product with two units appears
            // twice, once per UnitID_.
            strSqlCmd.Append(@"  select b.PtypeID as  PTypeID_,b.FullBarCode as FullBarCode,b.ColorID as ColorID,c.Name as ColorName,e.UnitID_, ");
            strSqlCmd.Append(@" '' as ColorBar,b.SizeID as SizeID,d.Name as SizeName,'' as SizeBar,Pri AS SysRow,'' as Comment");
            strSqlCmd.Append(@" from PType A,PtypeBar B,Color c,Size d,Belrator_PTypeUnits e ");
            strSqlCmd.Append(@" where b.ColorID=c.ColorID and b.SizeID=d.SizeId and e.PTypeID_=a.TypeID ");
            // Change detection uses the product's updatetag. Editing only a PtypeBar row does not
            // bring it into this pull.
            strSqlCmd.Append(@" and a.Stop='0' and a.deleted='0' and a.TypeID=b.PtypeID AND A.updatetag>" + SqlNumber(strWhere));

            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(strSqlCmd.ToString(), dataTable);
        }
        #endregion
        #region 条码计量单位
        /// <summary>
        /// 条码计量单位
        /// </summary>
        /// <param name="DbName">数据库名称及服务器信息</param>
        /// <param name="strWhere">时间戳</param>
        /// <returns></returns>
        public override DataTable GetPTypeUnitCYList(string DbName, string strWhere)
        {
            DataTable dataTable = new DataTable();

            // The procedure runs through sql_table, so its result set is returned as the table. It
            // uses the same SysType '1' as the call in GetPTypeCYList.
            string sqlCmd = @"EXEC dbo.PR_Belrator_UpdateUnitsPrice @SysType = '1',
                                                @XiWaMaxNum = " + SqlNumber(strWhere);

            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(sqlCmd, dataTable);
        }
        #endregion

        /// <summary>
        /// 将时间戳转换为SQL数值文本
        /// </summary>
        private static string SqlNumber(string value)
        {
            // Null becomes "", and decimal.Parse then throws FormatException. Invariant culture
            // takes '.' as the decimal point and rejects '12,5' because thousands separators are
            // not allowed. For example " 0012.50 " parses to 12.50 and is returned as "12.50". The
            // text placed in the SQL is therefore always a plain invariant decimal.
            decimal number = decimal.Parse((value ?? string.Empty).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
            return number.ToString(CultureInfo.InvariantCulture);
        }
    }
}
