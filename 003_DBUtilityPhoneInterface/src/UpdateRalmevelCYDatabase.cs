/*
 * Answers a request for one named table and returns its rows as typed objects.
 * GetRalmevelCYDatabase switches on the Table string, asks the matching data helper for that
 * table's rows, copies them into Model objects with SetGetList, and returns them inside one of the
 * nested holder classes, each of which exposes a single list property. Helpers come from two
 * routes: RalmevelBtype and the DbBelrator_* classes are created directly, while other cases get a
 * BasePhoneInterface chosen by editionname through PhoneInterfaceManger. Which of DbName,
 * xiwamaxtime, xiwamaxnumber, LoginID and editionname is forwarded differs from case to case. The
 * class has no fields, so each call builds its own helpers, tables and holders and nothing carries
 * over between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SQLite;
using Model;
using DBUtility.PhoneInterface;
using DBUtility;
using System.Reflection;
using System.Data.Common;
using Newtonsoft.Json;

namespace DBUtility.PhoneInterface
{
   /// <summary>
   /// Every table request goes through GetRalmevelCYDatabase; SetGetList does the row-to-object
   /// copying for it, and the nested classes below only give each result its shape.
   /// </summary>
   public class UpdateRalmevelCYDatabase
    {
        /// <summary>
        /// 泛型表转对象
        /// </summary>
        ///<typeparam name="T">对象类型 </typeparam>
        ///<param name="table">DataTable</param>
        ///<returns></returns>
        public IList<T> SetGetList<T>(DataTable table)
        {
            // One model is added per row, in row order; a table with no rows gives an empty list,
            // never null.
            IList<T> modelList = new List<T>();
            T model = default(T);
            PropertyInfo[] pi = null;
            foreach (DataRow dr in table.Rows)
            {
                // T needs a public parameterless constructor for Activator.CreateInstance<T>. Each
                // row gets a fresh instance, so no value from the previous row can leak into the
                // next model.
                model = Activator.CreateInstance<T>();
                // The property list is read again for every row, but it depends only on T, so
                // every pass walks the same properties.
                pi = model.GetType().GetProperties();
                foreach (PropertyInfo item in pi)
                {
                    string name = item.Name;

                    // Only properties that have a column of the upper-cased name are filled; a
                    // property with no such column keeps whatever its constructor gave it. The
                    // cell is then read through dr[name] with the property's own spelling.
                    if (table.Columns.Contains(name.ToUpper()))
                    {

                        // These four names are handled as amounts. Their properties must accept a
                        // decimal, because SetValue is handed a Decimal and does no conversion of
                        // its own.
                        if (name == "ARTotal" || name == "APTotal" || name == "ARLimit" || name == "APLimit")
                        {
                            // An empty cell, including DBNull, whose ToString gives an empty
                            // string, is written back into the DataRow as "0". The source table is
                            // therefore changed as well as the model: a null ARLimit ends up as 0m
                            // on the object and "0" in the row.
                            if (dr[name].ToString() == "")
                            {
                                dr[name] = "0";
                            }
                            // The text is parsed with the current culture, and a cell that is not
                            // a number, such as "abc", makes Convert.ToDecimal throw a
                            // FormatException, which stops the whole mapping with no list
                            // returned.
                            Decimal decValue = Convert.ToDecimal(dr[name]);
                            item.SetValue(model, decValue, null);

                        }
                        else
                        {
                            // Every other mapped property gets the cell as trimmed text, so " A01
                            // " becomes "A01" and a null cell becomes an empty string. Such a
                            // property must therefore accept a string, since SetValue is given one
                            // whatever the column type.
                            Object value = Convert.ToString(dr[name]).Trim();
                            if (value is System.DBNull)
                                value = "";

                            item.SetValue(model, value, null);
                        }
                    }
                }
                modelList.Add(model);

            }

            return modelList;
        }


        /// <summary>
        /// 同步数据
        /// </summary>
        /// <param name="editionname">版本</param>
        /// <param name="DbName">云请求的数据库名称</param>
        /// <param name="Table">请求的表名</param>
        /// <param name="LoginID">请求的用户帐号Pub.sLoginID</param>
        /// <returns></returns>
        public object GetRalmevelCYDatabase(string editionname,string DbName,string xiwamaxtime,string xiwamaxnumber,string Table, string LoginID)
        {
            // Six tables are created here, but each case fills at most one of them. Only dt is
            // read after the switch, and for an unknown Table name it is still the empty table
            // made on this line.
            DataTable dt = new DataTable();
            DataTable dts = new DataTable();
            DataTable dtrd = new DataTable();
            DataTable dtusers = new DataTable();
            DataTable dtlimit = new DataTable();
            DataTable dtunits = new DataTable();
            // Table is matched exactly and case-sensitively. Each case returns its own holder
            // straight away, so one call answers one table only.
            switch (Table)
            {

                case "Belrator_PtypeImage":
                {
                    PtypeImage ptype = new PtypeImage();
                    // picture comes from the bare name Belrator_PtypeImage and supplies CYGetList,
                    // which returns a DataTable directly rather than a DataSet. The list and
                    // SetGetList name Model.Belrator_PtypeImage in full for the row objects.
                    Belrator_PtypeImage picture = new Belrator_PtypeImage();
                    dt = picture.CYGetList(DbName, xiwamaxtime);
                    // The list is created before AddRange because a holder's property starts out
                    // null; the same step appears in every case below.
                    ptype.Belrator_PtypeImage = new List<Model.Belrator_PtypeImage>();
                    ptype.Belrator_PtypeImage.AddRange(SetGetList<Model.Belrator_PtypeImage>(dt));                   
                    return ptype;
                }
                case "Belrator_BtypeLode":
                    {
                        // Inside this class the bare name Belrator_BtypeLode means the nested
                        // wrapper class declared below, which hides Model.Belrator_BtypeLode. Row
                        // and list types must therefore keep the Model. prefix, or they would
                        // resolve to the wrapper.
                        Belrator_BtypeLode btype = new Belrator_BtypeLode();
                        RalmevelBtype BlodeGet = new RalmevelBtype();
                        // Only the first table of the returned DataSet is read, and any later
                        // tables in it are ignored. The same holds for every case that reads
                        // .Tables[0].
                        dt = BlodeGet.GetAllCYLodeList(DbName, xiwamaxtime).Tables[0];
                        btype.BelratorBtypeLode = new List<Model.Belrator_BtypeLode>();
                        btype.BelratorBtypeLode.AddRange(SetGetList<Model.Belrator_BtypeLode>(dt));                        
                        return btype;
                    }
                   
                    
                case "Belrator_BtypeCusLode":
                    {
                        // The same rule applies here: the bare Belrator_BtypeCusLode is the nested
                        // wrapper, and the row type needs its Model. prefix.
                        Belrator_BtypeCusLode btype = new Belrator_BtypeCusLode();
                        RalmevelBtype BlodeGet = new RalmevelBtype();

                        dt = BlodeGet.GetAllCYCusLodeList(DbName, xiwamaxtime).Tables[0];                      
                        btype.BelratorBtypeCusLode = new List<Model.Belrator_BtypeCusLode>();
                        btype.BelratorBtypeCusLode.AddRange(SetGetList<Model.Belrator_BtypeCusLode>(dt));
                        return btype;
                    }
                case "Belrator_BRight":
                    {
                        ralmevel_brightt BRight = new ralmevel_brightt();
                        RalmevelBtype BlodeGet = new RalmevelBtype();

                        // BRight rows are selected by DbName and LoginID only; xiwamaxtime is not
                        // passed to this query.
                        dtrd = BlodeGet.GetwltbrightCYList(DbName, LoginID).Tables[0];                        
                        BRight.Belrator_BRight = new List<Model.Belrator_BRight>();
                        BRight.Belrator_BRight.AddRange(SetGetList<Model.Belrator_BRight>(dtrd));
                        return BRight;
                    }
                case "Belrator_PRight":
                    {
                        ralmevel_prightt wltpright = new ralmevel_prightt();
                        DbBelrator_PRight spright = new DbBelrator_PRight();
                        // PRight, like KRight below, forwards LoginID and no time value, while
                        // ERight forwards only xiwamaxtime.
                        dts = spright.GetCYList(DbName, LoginID).Tables[0];
                        wltpright.Belrator_PRight = new List<Model.Belrator_PRight>();
                        // Belrator_PRight has no Model. prefix here. No nested class of that name
                        // exists, unlike Belrator_BtypeLode, so it fills the
                        // List<Model.Belrator_PRight>. The unprefixed row types in the cases that
                        // follow work the same way.
                        wltpright.Belrator_PRight.AddRange(SetGetList<Belrator_PRight>(dts));
                        return wltpright;
                    }
                case "Belrator_KRight":
                    {
                        ralmevel_krightt wltkright = new ralmevel_krightt();
                        DbBelrator_PRight skright = new DbBelrator_PRight();
                        // KRight rows come from GetCYkTYPEList on the same DbBelrator_PRight
                        // helper class that serves PRight, ERight, ARight and SRight.
                        dts = skright.GetCYkTYPEList(DbName, LoginID).Tables[0];
                        wltkright.Belrator_KRight = new List<Model.Belrator_KRight>();
                        wltkright.Belrator_KRight.AddRange(SetGetList<Belrator_KRight>(dts));
                        return wltkright;
                    }
                case "Belrator_ERight":
                    {
                        ralmevel_erightt wlterright = new ralmevel_erightt();
                        DbBelrator_PRight serolerightset = new DbBelrator_PRight();
                        // ERight forwards xiwamaxtime but not LoginID, so these rows are not
                        // selected by user.
                        dts = serolerightset.GetCYeTYPEList(DbName, xiwamaxtime).Tables[0];
                        wlterright.Belrator_ERight = new List<Model.Belrator_ERight>();
                        wlterright.Belrator_ERight.AddRange(SetGetList<Belrator_ERight>(dts));
                        return wlterright;
                    }
                case "Belrator_ARight":
                    {
                        ralmevel_arightt wltaright = new ralmevel_arightt();
                        DbBelrator_PRight saright = new DbBelrator_PRight();
                        // ARight and SRight both pass xiwamaxtime and LoginID together.
                        dts = saright.GetCYATYPEList(DbName, xiwamaxtime, LoginID).Tables[0];
                        wltaright.Belrator_ARight = new List<Model.Belrator_ARight>();
                        wltaright.Belrator_ARight.AddRange(SetGetList<Belrator_ARight>(dts));
                        return wltaright;
                    }
                case "Belrator_SRight":
                    {
                        ralmevel_srightt ralmevelSright = new ralmevel_srightt();
                        DbBelrator_PRight sSright = new DbBelrator_PRight();
                        dts = sSright.GetCYsTYPEList(DbName, xiwamaxtime, LoginID).Tables[0];
                        ralmevelSright.Belrator_SRight = new List<Model.Belrator_SRight>();
                        ralmevelSright.Belrator_SRight.AddRange(SetGetList<Belrator_SRight>(dts));
                        return ralmevelSright;
                    }
                case "Belrator_SysData":
                    {
                        sysdata wltsysdatet = new sysdata();
                        DBBelrator_Sysdata stsysdatet = new DBBelrator_Sysdata();
                        // Besides DbName and xiwamaxtime, this query receives editionname. The
                        // UserSet case below fills the same sysdata holder from a different query.
                        dts = stsysdatet.GetCYList(DbName, xiwamaxtime, editionname).Tables[0];
                        wltsysdatet.belrator_sysdata = new List<Model.Belrator_SysData>();
                        wltsysdatet.belrator_sysdata.AddRange(SetGetList<Belrator_SysData>(dts));
                        return wltsysdatet;
                    }
                case "Belrator_UserLimitMain":
                    {
                        DbBelrator_UserLimit suserlimitt = new DbBelrator_UserLimit();
                        // This result is passed through exactly as GetCYList returns it, without
                        // going through SetGetList. The anonymous object keeps the property name
                        // Belrator_UserLimit, the same name the Users wrapper uses.
                        return new { Belrator_UserLimit = suserlimitt.GetCYList(DbName, LoginID) };
                       
                    }
                case "Belrator_UserPriceLimit":
                    {
                        Belrator_UserPriceLimitt ralmevelUserPriceLimitt = new Belrator_UserPriceLimitt();
                        DbBelrator_UserLimit sserPriceLimitt = new DbBelrator_UserLimit();
                        // Price limits are selected by both the time value and LoginID.
                        dts = sserPriceLimitt.GetPriceCYList(DbName, xiwamaxtime, LoginID).Tables[0];
                        ralmevelUserPriceLimitt.Belrator_UserPriceLimit = new List<Model.Belrator_UserPriceLimit>();
                        ralmevelUserPriceLimitt.Belrator_UserPriceLimit.AddRange(SetGetList<Belrator_UserPriceLimit>(dts));
                        return ralmevelUserPriceLimitt;
                    }                   
                case "Belrator_AutoSignSet":
                    {
                        Belrator_AutoSignSett wltautoSignSet = new Belrator_AutoSignSett();
                        DbBelrator_AutoSignSet swltautoSignSet = new DbBelrator_AutoSignSet();
                        // AutoSignSet and the promotion cases below forward only DbName and
                        // xiwamaxtime.
                        dts = swltautoSignSet.GetCYList(DbName,xiwamaxtime).Tables[0];
                        wltautoSignSet.Belrator_AutoSignSet = new List<Model.Belrator_AutoSignSet>();
                        wltautoSignSet.Belrator_AutoSignSet.AddRange(SetGetList<Belrator_AutoSignSet>(dts));
                        return wltautoSignSet;
                    }

                case "Belrator_PromoBtype":
                    {
                        Belrator_PromoBtypee ralmevelPromoBtype = new Belrator_PromoBtypee();
                        // The Promo, PtypeClass, PtypeCollection and UserRight cases each create a
                        // new DbBelrator_PromoBtype and call a different query method on it.
                        DbBelrator_PromoBtype sltPromoBtype = new DbBelrator_PromoBtype();
                        dts = sltPromoBtype.GetCYList(DbName,xiwamaxtime).Tables[0];
                        ralmevelPromoBtype.Belrator_PromoBtype = new List<Model.Belrator_PromoBtype>();
                        ralmevelPromoBtype.Belrator_PromoBtype.AddRange(SetGetList<Belrator_PromoBtype>(dts));
                        return ralmevelPromoBtype;
                    }
                case "Belrator_PromoEtype":
                    {
                        Belrator_PromoEtypee ralmevelPromoEtype = new Belrator_PromoEtypee();
                        DbBelrator_PromoBtype sltPromoEtype = new DbBelrator_PromoBtype();
                        dts = sltPromoEtype.GetBelratorPromoEtypeCYList(DbName, xiwamaxtime).Tables[0];
                        ralmevelPromoEtype.Belrator_PromoEtype = new List<Model.Belrator_PromoEtype>();
                        ralmevelPromoEtype.Belrator_PromoEtype.AddRange(SetGetList<Belrator_PromoEtype>(dts));
                        return ralmevelPromoEtype;
                    }
                case "Belrator_PromoPtype":
                    {
                        Belrator_PromoPtypee ralmevelPromoPtype = new Belrator_PromoPtypee();
                        DbBelrator_PromoBtype sltPromoPtype = new DbBelrator_PromoBtype();
                        dts = sltPromoPtype.GetBelratorPromoPtypeCYList(DbName, xiwamaxtime).Tables[0];
                        ralmevelPromoPtype.Belrator_PromoPtype = new List<Model.Belrator_PromoPtype>();
                        ralmevelPromoPtype.Belrator_PromoPtype.AddRange(SetGetList<Belrator_PromoPtype>(dts));
                        return ralmevelPromoPtype;
                    }
                case "Belrator_PromoRule":
                    {
                        Belrator_PromoRulee ralmevelPromoRule = new Belrator_PromoRulee();
                        DbBelrator_PromoBtype sltPromoRule = new DbBelrator_PromoBtype();
                        dts = sltPromoRule.GetBelratorPromoRuleCYList(DbName, xiwamaxtime).Tables[0];
                        ralmevelPromoRule.Belrator_PromoRule = new List<Model.Belrator_PromoRule>();
                        ralmevelPromoRule.Belrator_PromoRule.AddRange(SetGetList<Belrator_PromoRule>(dts));
                        return ralmevelPromoRule;
                    }
                case "Belrator_PromoRule_list":
                    {
                        Belrator_PromoRule_listt ralmevelPromoRulelist = new Belrator_PromoRule_listt();
                        DbBelrator_PromoBtype sltPromoRulelist = new DbBelrator_PromoBtype();
                        dts = sltPromoRulelist.GetBelratorPromoRulelistCYList(DbName,xiwamaxtime).Tables[0];
                        ralmevelPromoRulelist.Belrator_PromoRule_list = new List<Model.Belrator_PromoRule_list>();
                        ralmevelPromoRulelist.Belrator_PromoRule_list.AddRange(SetGetList<Belrator_PromoRule_list>(dts));
                        return ralmevelPromoRulelist;
                    }
                    
                case "Belrator_PromoStock":
                    {
                        Belrator_PromoStockk ralmevelPromoStock = new Belrator_PromoStockk();
                        DbBelrator_PromoBtype sltPromoStock = new DbBelrator_PromoBtype();
                        dts = sltPromoStock.GetBelratorPromoStockCYList(DbName, xiwamaxtime).Tables[0];
                        ralmevelPromoStock.Belrator_PromoStock = new List<Model.Belrator_PromoStock>();
                        ralmevelPromoStock.Belrator_PromoStock.AddRange(SetGetList<Belrator_PromoStock>(dts));
                        return ralmevelPromoStock;
                    }
                case "Belrator_PtypeClass":
                    {
                        Belrator_PtypeClasss ralmevelPtypeClass = new Belrator_PtypeClasss();
                        DbBelrator_PromoBtype sltPtypeClass = new DbBelrator_PromoBtype();
                        // These cases keep their table in dtrd instead of dts. The choice has no
                        // effect, because each case returns before any other code reads that
                        // variable.
                        dtrd = sltPtypeClass.GetBelratorPtypeClassCYList(DbName, xiwamaxtime).Tables[0];
                        ralmevelPtypeClass.Belrator_PtypeClass = new List<Model.Belrator_PtypeClass>();
                        ralmevelPtypeClass.Belrator_PtypeClass.AddRange(SetGetList<Belrator_PtypeClass>(dtrd));
                        return ralmevelPtypeClass;
                    }
                case "Belrator_PtypeCollection":
                    {
                        Belrator_PtypeCollectionn ralmevelPtypecollection = new Belrator_PtypeCollectionn();
                        DbBelrator_PromoBtype sltPtypecollection = new DbBelrator_PromoBtype();
                        dtrd = sltPtypecollection.GetPtypeCollectionCYList(DbName, xiwamaxtime).Tables[0];
                        ralmevelPtypecollection.Belrator_PtypeCollection = new List<Model.Belrator_PtypeCollection>();
                        ralmevelPtypecollection.Belrator_PtypeCollection.AddRange(SetGetList<Belrator_PtypeCollection>(dtrd));
                        return ralmevelPtypecollection;
                    }
                 
                case "Belrator_UserRight":
                    {
                        Belrator_UserRightt ralmevelUserRight = new Belrator_UserRightt();
                        DbBelrator_PromoBtype sltUserRight = new DbBelrator_PromoBtype();
                        dtrd = sltUserRight.GetBelratorUserRightCYList(DbName, xiwamaxtime).Tables[0];
                        ralmevelUserRight.Belrator_UserRight = new List<Model.Belrator_UserRight>();
                        ralmevelUserRight.Belrator_UserRight.AddRange(SetGetList<Belrator_UserRight>(dtrd));
                        return ralmevelUserRight;
                    }
                case "Belrator_Latitude":
                    {
                        Belrator_Latitudee wltlatitudein = new Belrator_Latitudee();
                        // The helper is picked by editionname through PhoneInterfaceManger, and
                        // the query gets xiwamaxnumber rather than xiwamaxtime. BType, PType,
                        // PTypeUnit, PTypeBarCode, SIZE, Color and SizeGroupRelation follow the
                        // same pattern.
                        BasePhoneInterface Bs = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        dt = Bs.GetBelratorLatitudeCYList(DbName, xiwamaxnumber);
                        wltlatitudein.Belrator_Latitude = new List<Model.Belrator_Latitude>();
                        wltlatitudein.Belrator_Latitude.AddRange(SetGetList<Belrator_Latitude>(dt));
                        return wltlatitudein;
                    }
                case "BType":
                    {
                        Btypes Btype = new Btypes();
                        BasePhoneInterface Bs = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        dt = Bs.GetBTypeCYList(DbName, xiwamaxnumber);
                        // The holder's list property is the lower-case btype, and that spelling is
                        // what the caller receives.
                        Btype.btype = new List<Model.BType>();
                        Btype.btype.AddRange(SetGetList<Model.BType>(dt));
                        return Btype;
                    }
               
                case "PType":
                    {
                        PTypes Ptype = new PTypes();
                        BasePhoneInterface pptype = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        dt = pptype.GetPTypeCYList(DbName, xiwamaxnumber);
                        Ptype.PType = new List<Model.PType>();
                        Ptype.PType.AddRange(SetGetList<Model.PType>(dt));
                        return Ptype;
                    }
               
                case "Belrator_User":
                    {
                        Belrator_Userr Warehouses = new Belrator_Userr();
                        RalmevelBtype ralmevelBtype = new RalmevelBtype();
                        // User rows come from RalmevelBtype with xiwamaxtime, not from the
                        // edition-specific helper.
                        dtusers = ralmevelBtype.GetBelratorUserCYList(DbName, xiwamaxtime).Tables[0];
                        Warehouses.Belrator_User = new List<Model.Belrator_User>();
                        Warehouses.Belrator_User.AddRange(SetGetList<Belrator_User>(dtusers));

                        return Warehouses;
                    }
              
                case "PTypeUnit":
                    {
                        PTypeUnitt Warehouses = new PTypeUnitt();
                        BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        // Belrator_PriceType_BasicInfoData_FillSqlite runs and finishes before
                        // GetPTypeUnitCYList is called, and nothing it returns is kept. The Units
                        // case makes the same call first.
                        phoneInterface.Belrator_PriceType_BasicInfoData_FillSqlite(DbName, "", "1", editionname);
                        dt = phoneInterface.GetPTypeUnitCYList(DbName, xiwamaxnumber);
                        Warehouses.PTypeUnit = new List<Model.PTypeUnit>();
                        Warehouses.PTypeUnit.AddRange(SetGetList<PTypeUnit>(dt));

                        return Warehouses;
                    }
            
                case "PTypeBarCode":
                    {
                        PTypeBarCodee Warehouses = new PTypeBarCodee();
                        BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        dt = phoneInterface.GetPTypeBarCodeCYList(DbName, xiwamaxnumber);
                        Warehouses.PTypeBarCode = new List<Model.PTypeBarCode>();
                        Warehouses.PTypeBarCode.AddRange(SetGetList<PTypeBarCode>(dt));
                        return Warehouses;
                    }
                    
              
                case "Units":
                    {
                        // Units 类别
                        BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        // The fill call goes through the edition helper, but the unit rows
                        // themselves come from RalmevelBtype with xiwamaxtime.
                        phoneInterface.Belrator_PriceType_BasicInfoData_FillSqlite(DbName, "", "1", editionname);
                        unitts Warehouses = new unitts();
                        RalmevelBtype ralmevelBtype = new RalmevelBtype();
                        dtunits = ralmevelBtype.GetBelratorUnitsCYList(DbName, xiwamaxtime).Tables[0];
                        Warehouses.Units = new List<Model.Belrator_Units>();
                        Warehouses.Units.AddRange(SetGetList<Belrator_Units>(dtunits));
                        return Warehouses;
                    }
                    
                case "UserSet":
                    {
                        // UserSet 用户设置
                        sysdata Warehouses = new sysdata();
                        RalmevelBtype ralmevelBtype = new RalmevelBtype();
                        // UserSet reuses the sysdata holder but queries RalmevelBtype with
                        // xiwamaxnumber and no editionname. Both cases therefore return the same
                        // shape from different sources.
                        dt = ralmevelBtype.GetBelratorSysdataCYList(DbName, xiwamaxnumber).Tables[0];
                        Warehouses.belrator_sysdata = new List<Model.Belrator_SysData>();
                        Warehouses.belrator_sysdata.AddRange(SetGetList<Belrator_SysData>(dt));
                        return Warehouses;
                    }
                    
                case "Belrator_DealersUser":
                    {
                        // Belrator_DealersUser 经销商类型
                        Belrator_DealersUserr Warehouses = new Belrator_DealersUserr();
                        BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        // The second argument here is editionname, not a max number or time;
                        // SizeGroup passes it the same way.
                        dt = phoneInterface.GetCYListDealers(DbName, editionname);
                        Warehouses.Belrator_DealersUser = new List<Model.Belrator_DealersUser>();
                        Warehouses.Belrator_DealersUser.AddRange(SetGetList<Belrator_DealersUser>(dt));
                        return Warehouses;
                    }
                   
                case "Belrator_DealersUserLimit":
                    {
                        // Belrator_DealersUserLimit 经销商限权
                        Belrator_DealersUserlimitt Warehouses = new Belrator_DealersUserlimitt();
                        RalmevelBtype ralmevelBtype = new RalmevelBtype();
                        // The dealer limit, settings and right cases all use RalmevelBtype with
                        // DbName and xiwamaxtime.
                        dtlimit = ralmevelBtype.BelratorDealersUserlimitGetCYList(DbName, xiwamaxtime).Tables[0];
                        Warehouses.Belrator_DealersUserlimit = new List<Model.Belrator_DealersUserlimit>();
                        Warehouses.Belrator_DealersUserlimit.AddRange(SetGetList<Belrator_DealersUserlimit>(dtlimit));
                        return Warehouses;
                    }
                  
                case "Belrator_DealersSysData":
                    {
                        // Belrator_DealersSysData 经销商设置
                        Dealerssysdata Warehouses = new Dealerssysdata();
                        RalmevelBtype ralmevelBtype = new RalmevelBtype();
                        dt = ralmevelBtype.GetBelrator_DealersSysdataListDealers(DbName,xiwamaxtime).Tables[0];
                        Warehouses.belrator_Dealerssysdata = new List<Model.Belrator_DealersSysData>();
                        Warehouses.belrator_Dealerssysdata.AddRange(SetGetList<Belrator_DealersSysData>(dt));
                        return Warehouses;
                    }
                   
                case "Belrator_DealersPRight":
                    {
                        //Belrator_DealersPRight 经销商单据限权
                        ralmevel_Dprightt Warehouses = new ralmevel_Dprightt();
                        RalmevelBtype ralmevelBtype = new RalmevelBtype();
                        dt = ralmevelBtype.BelratorDealersPRightGetCYList(DbName, xiwamaxtime).Tables[0];
                        Warehouses.Belrator_DealersPRight = new List<Model.Belrator_DealersPRight>();
                        Warehouses.Belrator_DealersPRight.AddRange(SetGetList<Belrator_DealersPRight>(dt));
                        return Warehouses;
                    }
                   
                case "Belrator_DealersARight":
                    {
                        ralmevel_Dealersarightt Warehouses = new ralmevel_Dealersarightt();
                        RalmevelBtype ralmevelBtype = new RalmevelBtype();
                        dt = ralmevelBtype.BelratorDealersARightDealers(DbName, xiwamaxtime).Tables[0];
                        Warehouses.Belrator_DealersARight = new List<Model.Belrator_DealersARight>();
                        Warehouses.Belrator_DealersARight.AddRange(SetGetList<Belrator_DealersARight>(dt));
                        return Warehouses;
                    }
                   
                case "Belrator_DealersSRight":
                    {
                        //主页面工具栏显示权限
                        ralmevel_Dealerssrightt Warehouses = new ralmevel_Dealerssrightt();
                        RalmevelBtype ralmevelBtype = new RalmevelBtype();
                        dt = ralmevelBtype.Belrator_DealersSRightDealers(DbName, xiwamaxtime).Tables[0];
                        Warehouses.Belrator_DealersSRight = new List<Model.Belrator_DealersSRight>();
                        Warehouses.Belrator_DealersSRight.AddRange(SetGetList<Belrator_DealersSRight>(dt));
                        return Warehouses;
                    }

                case "SIZE":
                    {
                        //尺码
                        Sizee size = new Sizee();
                        BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        dt = phoneInterface.GetSIZECYList(DbName, xiwamaxnumber);
                        size.SIZE = new List<Model.SIZE>();
                        // Model.SIZE is named in full on both the list and SetGetList, and the
                        // holder's property shares that name.
                        size.SIZE.AddRange(SetGetList<Model.SIZE>(dt));
                        return size;
                    }
                    
                case "Color":
                    {
                        //颜色
                        Colorr color = new Colorr();
                        BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        dt = phoneInterface.GetColorCYList(DbName, xiwamaxnumber);
                        color.Color = new List<Model.Color>();
                        color.Color.AddRange(SetGetList<Model.Color>(dt));
                        return color;
                    }
                    
                case "SizeGroup":
                    {
                        //尺码组
                        sizegroupp size = new sizegroupp();
                        BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        // GetSizeGroupCYList gets editionname as its second argument, and its rows
                        // go into the lower-case sizegroup property.
                        dt = phoneInterface.GetSizeGroupCYList(DbName, editionname);
                        size.sizegroup = new List<Model.SizeGroup>();
                        size.sizegroup.AddRange(SetGetList<Model.SizeGroup>(dt));
                        return size;
                    }
                    
                case "SizeGroupRelation":
                    {
                        //尺码组关系表
                        SizeGroupRelationn size = new SizeGroupRelationn();
                        BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
                        dt = phoneInterface.GetSizeGroupRelationCYList(DbName, xiwamaxnumber);
                        // The bare SizeGroupRelation resolves to the Model type. No nested type
                        // here has that name, and the property of the same name inside
                        // SizeGroupRelationn does not hide it.
                        size.SizeGroupRelation = new List<SizeGroupRelation>();
                        size.SizeGroupRelation.AddRange(SetGetList<Model.SizeGroupRelation>(dt));
                        return size;
                    }           
            }
                   
            // This is reached only when Table matches none of the cases. The caller then gets the
            // empty DataTable from the top instead of a holder, so the result's type shows whether
            // the name was known.
            return dt;
        }

        /// <summary>
        /// 更新库存表
        /// </summary>
        public class Stocks
        {
            /// <summary>
            /// Holds Model.Stock rows; like every holder here, the list is null until something
            /// assigns it.
            /// </summary>
            public List<Model.Stock> stock { get; set; }
        }

        /// <summary>
        /// 更新部门表
        /// </summary>
        public class dEPARTMENTs
        {
            /// <summary>
            /// Holds Model.Department rows under the property name Department; null until assigned.
            /// </summary>
            public List<Model.Department> Department { get; set; }
        }


        /// <summary>
        /// 更新源单类型表
        /// </summary>
        public class Atypes
        {
            /// <summary>
            /// Holds AType rows under the lower-case name atype; null until assigned.
            /// </summary>
            public List<AType> atype { get; set; }
        }

        /// <summary>
        /// 更新费用科目表
        /// </summary>
        public class friyong
        {
            /// <summary>
            /// Holds Model.Feiyong rows under the property name FeiYong; null until assigned.
            /// </summary>
            public List<Model.Feiyong> FeiYong { get; set; }
        }

        /// <summary>
        /// 更新往来单位表
        /// </summary>
        public class Btypes
        {
            /// <summary>
            /// Filled by the BType case from the edition helper's GetBTypeCYList.
            /// </summary>
            public List<Model.BType> btype { get; set; }
        }

        /// <summary>
        /// 更新雇员表
        /// </summary>
        public class eMPLOYEEes
        {
            /// <summary>
            /// Holds Model.Employee rows under the property name Employee; null until assigned.
            /// </summary>
            public List<Model.Employee> Employee { get; set; }
        }
        /// <summary>
        /// 自动标识设置表
        /// </summary>
        public class Belrator_AutoSignSett
        {
            /// <summary>
            /// Filled by the Belrator_AutoSignSet case from DbBelrator_AutoSignSet.GetCYList.
            /// </summary>
            public List<Model.Belrator_AutoSignSet> Belrator_AutoSignSet { get; set; }

        }
        /// <summary>
        /// 促销单身-送货对象表
        /// </summary>
        public class Belrator_PromoEtypee
        {
            /// <summary>
            /// Filled by the Belrator_PromoEtype case through GetBelratorPromoEtypeCYList.
            /// </summary>
            public List<Model.Belrator_PromoEtype> Belrator_PromoEtype { get; set; }

        }
        /// <summary>
        /// 促销单身送货城市表
        /// </summary>
        public class Belrator_PromoPtypee
        {
            /// <summary>
            /// Filled by the Belrator_PromoPtype case through GetBelratorPromoPtypeCYList.
            /// </summary>
            public List<Model.Belrator_PromoPtype> Belrator_PromoPtype { get; set; }

        }
        /// <summary>
        /// 促销单身-对象表
        /// </summary>
        public class Belrator_PromoBtypee
        {
            /// <summary>
            /// Filled by the Belrator_PromoBtype case through DbBelrator_PromoBtype.GetCYList.
            /// </summary>
            public List<Model.Belrator_PromoBtype> Belrator_PromoBtype { get; set; }

        }
        /// <summary>
        /// 促销单身-满送货品表
        /// </summary>
        public class Belrator_PromoRulee
        {
            /// <summary>
            /// Filled by the Belrator_PromoRule case through GetBelratorPromoRuleCYList.
            /// </summary>
            public List<Model.Belrator_PromoRule> Belrator_PromoRule { get; set; }

        }
        /// <summary>
        /// 促销货品单身-送货货品类别表
        /// </summary>
        public class Belrator_PtypeClasss
        {
            /// <summary>
            /// Filled by the Belrator_PtypeClass case through GetBelratorPtypeClassCYList.
            /// </summary>
            public List<Model.Belrator_PtypeClass> Belrator_PtypeClass { get; set; }

        }
        /// <summary>
        /// 促销货品单身-送货货品系列表
        /// </summary>
        public class Belrator_PtypeCollectionn
        {
            /// <summary>
            /// Filled by the Belrator_PtypeCollection case through GetPtypeCollectionCYList.
            /// </summary>
            public List<Model.Belrator_PtypeCollection> Belrator_PtypeCollection { get; set; }

        }
        /// <summary>
        /// 促销单身-满送货品列表
        /// </summary>
        public class Belrator_PromoRule_listt
        {
            /// <summary>
            /// Filled by the Belrator_PromoRule_list case; the property keeps the underscore and
            /// lower-case list of the Table name.
            /// </summary>
            public List<Model.Belrator_PromoRule_list> Belrator_PromoRule_list { get; set; }

        }
        /// <summary>
        /// 促销单身-满送货品库存限制表
        /// </summary>
        public class Belrator_PromoStockk
        {
            /// <summary>
            /// Filled by the Belrator_PromoStock case through GetBelratorPromoStockCYList.
            /// </summary>
            public List<Model.Belrator_PromoStock> Belrator_PromoStock { get; set; }

        }

        

        /// <summary>
        /// 客户价格标签表
        /// </summary>
        public class Belrator_BtypeLode
        {
            /// <summary>
            /// The property is spelled BelratorBtypeLode, without the underscore used by the Table
            /// name and the class. The returned object carries this spelling, so renaming it
            /// changes what the caller receives.
            /// </summary>
            public List<Model.Belrator_BtypeLode> BelratorBtypeLode { get; set; }

        }
        /// <summary>
        /// 客户价格标签货品价
        /// </summary>
        public class Belrator_BtypeCusLode
        {
            /// <summary>
            /// The property is spelled BelratorBtypeCusLode, without the underscore. The caller
            /// sees this spelling.
            /// </summary>
            public List<Model.Belrator_BtypeCusLode> BelratorBtypeCusLode { get; set; }

        }
        /// <summary>
        /// 计量单位
        /// </summary>
        public class unitts
        {
            /// <summary>
            /// Filled by the Units case. The property is named Units while its items are
            /// Model.Belrator_Units.
            /// </summary>
            public List<Model.Belrator_Units> Units { get; set; }

        }

        /// <summary>
        /// 类别
        /// </summary>
        public class PTypes
        {
            /// <summary>
            /// Filled by the PType case from the edition helper's GetPTypeCYList.
            /// </summary>
            public List<Model.PType> PType { get; set; }

        }

        /// <summary>
        /// 货品单位设置表
        /// </summary>
        public class PTypeUnitt
        {
            /// <summary>
            /// Filled by the PTypeUnit case after the fill call has run.
            /// </summary>
            public List<Model.PTypeUnit> PTypeUnit { get; set; }

        }

        /// <summary>
        /// 货品_价格
        /// </summary>
        public class PTypePricee
        {
            /// <summary>
            /// Holds Model.PTypePrice rows under the property name PTypePrice; null until assigned.
            /// </summary>
            public List<Model.PTypePrice> PTypePrice { get; set; }

        }

        /// <summary>
        /// 货品_条码
        /// </summary>
        public class PTypeBarCodee
        {
            /// <summary>
            /// Filled by the PTypeBarCode case from the edition helper's GetPTypeBarCodeCYList.
            /// </summary>
            public List<Model.PTypeBarCode> PTypeBarCode { get; set; }

        }

        /// <summary>
        /// 用户限权
        /// </summary>
        public class Users
        {
            /// <summary>
            /// Holds Model.Belrator_UserLimit rows; null until assigned.
            /// </summary>
            public List<Model.Belrator_UserLimit> Belrator_UserLimit { get; set; }

        }
        /// <summary>
        /// 经销商类型
        /// </summary>
        public class Belrator_DealersUserr
        {
            /// <summary>
            /// Filled by the Belrator_DealersUser case, whose query receives editionname.
            /// </summary>
            public List<Model.Belrator_DealersUser> Belrator_DealersUser { get; set; }

        }

        /// <summary>
        /// 经销商限权
        /// </summary>
        public class Belrator_DealersUserlimitt
        {
            /// <summary>
            /// Filled by the Belrator_DealersUserLimit case. The property ends in a lower-case
            /// limit, unlike the Table name.
            /// </summary>
            public List<Model.Belrator_DealersUserlimit> Belrator_DealersUserlimit { get; set; }

        }
        /// <summary>
        /// 用户表
        /// </summary>
        public class Belrator_Userr
        {
            /// <summary>
            /// Filled by the Belrator_User case from RalmevelBtype.GetBelratorUserCYList.
            /// </summary>
            public List<Model.Belrator_User> Belrator_User { get; set; }
        }
        /// <summary>
        ///操作人员对应的权限
        /// </summary>
        public class Belrator_UserRightt
        {
            /// <summary>
            /// Filled by the Belrator_UserRight case through GetBelratorUserRightCYList.
            /// </summary>
            public List<Model.Belrator_UserRight> Belrator_UserRight { get; set; }

        }
        /// <summary>
        ///图片
        /// </summary>
        public class PtypeImage
        {
            /// <summary>
            /// Filled by the Belrator_PtypeImage case; the property is named after the Model type,
            /// not after this holder.
            /// </summary>
            public List<Model.Belrator_PtypeImage> Belrator_PtypeImage { get; set; }
        }
        /// <summary>
        ///pad定位
        /// </summary>
        public class Belrator_Latitudee
        {
            /// <summary>
            /// Filled by the Belrator_Latitude case from the edition helper, selected by
            /// xiwamaxnumber.
            /// </summary>
            public List<Model.Belrator_Latitude> Belrator_Latitude { get; set; }
        }

        /// <summary>
        /// 经销商价格限权
        /// </summary>
        public class Belrator_UserPriceLimitt
        {
            /// <summary>
            /// Filled by the Belrator_UserPriceLimit case, selected by time value and LoginID.
            /// </summary>
            public List<Model.Belrator_UserPriceLimit> Belrator_UserPriceLimit { set; get; }

        }
        /// <summary>
        /// 用户设置表
        /// </summary>
        public class sysdata
        {
            /// <summary>
            /// This wrapper is shared by the Belrator_SysData and UserSet cases. The lower-case
            /// property name belrator_sysdata is part of the returned shape.
            /// </summary>
            public List<Model.Belrator_SysData> belrator_sysdata { get; set; }

        }
        /// <summary>
        /// 经销商设置表
        /// </summary>
        public class Dealerssysdata
        {
            /// <summary>
            /// The property name belrator_Dealerssysdata, with its mixed casing, is the name the
            /// caller receives.
            /// </summary>
            public List<Model.Belrator_DealersSysData> belrator_Dealerssysdata { get; set; }

        }

        /// <summary>
        /// 主页面工具栏显示权限
        /// </summary>
        public class ralmevel_brightt
        {
            /// <summary>
            /// Filled by the Belrator_BRight case, selected by DbName and LoginID.
            /// </summary>
            public List<Model.Belrator_BRight> Belrator_BRight { get; set; }

        }
        /// <summary>
        /// 特定报表操作权限
        /// </summary>
        public class ralmevel_erightt
        {
            /// <summary>
            /// Filled by the Belrator_ERight case, selected by xiwamaxtime.
            /// </summary>
            public List<Model.Belrator_ERight> Belrator_ERight { get; set; }
        }
        /// <summary>
        /// 单据操作权限
        /// </summary>
        public class ralmevel_prightt
        {
            /// <summary>
            /// Filled by the Belrator_PRight case, selected by LoginID.
            /// </summary>
            public List<Model.Belrator_PRight> Belrator_PRight { get; set; }

        }

        /// <summary>
        /// 经销商单据操作权限
        /// </summary>
        public class ralmevel_Dprightt
        {
            /// <summary>
            /// Filled by the Belrator_DealersPRight case from RalmevelBtype.
            /// </summary>
            public List<Model.Belrator_DealersPRight> Belrator_DealersPRight { get; set; }

        }

        /// <summary>
        /// 系统参数控制权限
        /// </summary>
        public class ralmevel_krightt
        {
            /// <summary>
            /// Filled by the Belrator_KRight case through GetCYkTYPEList.
            /// </summary>
            public List<Model.Belrator_KRight> Belrator_KRight { get; set; }

        }

        /// <summary>
        /// 经销商报表权限
        /// </summary>    
        public class ralmevel_Dealersarightt
        {
            /// <summary>
            /// Filled by the Belrator_DealersARight case from RalmevelBtype.
            /// </summary>
            public List<Model.Belrator_DealersARight> Belrator_DealersARight { get; set; }

        }

        /// <summary>
        /// 报表权限
        /// </summary>
        public class ralmevel_arightt
        {
            /// <summary>
            /// Filled by the Belrator_ARight case, selected by time value and LoginID.
            /// </summary>
            public List<Model.Belrator_ARight> Belrator_ARight { get; set; }

        }

        /// <summary>
        /// 经销商主页面工具栏显示权限
        /// </summary>
        public class ralmevel_Dealerssrightt
        {
            /// <summary>
            /// Filled by the Belrator_DealersSRight case from RalmevelBtype.
            /// </summary>
            public List<Model.Belrator_DealersSRight> Belrator_DealersSRight { get; set; }

        }

        /// <summary>
        /// 主页面工具栏显示权限
        /// </summary>
        public class ralmevel_srightt
        {
            /// <summary>
            /// Filled by the Belrator_SRight case, selected by time value and LoginID.
            /// </summary>
            public List<Model.Belrator_SRight> Belrator_SRight { get; set; }

        }
        /// <summary>
        /// 尺码
        /// </summary>
        public class Sizee
        {
            /// <summary>
            /// Filled by the SIZE case; the property name is all upper-case, like the Table name.
            /// </summary>
            public List<Model.SIZE> SIZE { get; set; }
        }
        /// <summary>
        /// 颜色
        /// </summary>
        public class Colorr
        {
            /// <summary>
            /// Filled by the Color case from the edition helper's GetColorCYList.
            /// </summary>
            public List<Model.Color> Color { get; set; }
        }

        /// <summary>
        /// 尺码组
        /// </summary>
        public class sizegroupp
        {
            /// <summary>
            /// Filled by the SizeGroup case; the property name starts with a lower-case letter.
            /// </summary>
            public List<Model.SizeGroup> sizegroup { get; set; }
        }

        /// <summary>
        /// 尺码组关系表
        /// </summary>
        public class SizeGroupRelationn
        {
            /// <summary>
            /// Filled by the SizeGroupRelation case from the edition helper, selected by
            /// xiwamaxnumber.
            /// </summary>
            public List<Model.SizeGroupRelation> SizeGroupRelation { get; set; }
        }
    }
}
