/*
 * Exposes an ASMX script service for a mobile client. Most methods take one JSON string (usually
 * BelratorValue), deserialize it with Newtonsoft.Json into a request model, pass its fields to a
 * class under BLL.Interface, and return the result as JSON. Bill submission is the longest path:
 * UpLoadBelratorBillServer runs the edit and stock-count checks, stores the bill through
 * SaveRalmevelData, submits it with ExecProduceGjpData, and then sends it to auditing, adds a
 * deposit with SaleOrderDeposit, or posts it with IsAuditing. The image endpoints decode base64
 * bitmaps into JPEG files under the application's UserData folder. None of the methods here reads
 * or writes instance fields.
 */
namespace EVTAVIA
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Web.Script.Services;
    using System.Web.Services;
    using System.Xml;
    using Model;
    using Model.JsonClass;
    using Newtonsoft.Json;

    [WebService(Namespace="http://tempuri.org/")]
    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    [ScriptService, System.ComponentModel.ToolboxItem(false)]
    public partial class AndroidWebSevice : WebService
    {
        /// <summary>
        /// Rewrites a string before it is used as an account-set code or database name. Single
        /// quotes and double hyphens are removed, and several symbols become full-width characters
        /// or HTML entities. Example: "a'b--c;d" loses its quote and its hyphens, then the
        /// semicolon becomes the full-width one, giving "abc；d". TestZT is the only caller in this
        /// class.
        /// </summary>
        private string FilterVal(string Val)
        {
            // Null and empty input both come back as string.Empty, so the caller always gets a
            // non-null string.
            if (Val == null)
            {
                return string.Empty;
            }
            if (Val == string.Empty)
            {
                return string.Empty;
            }
            string str = Val;
            // Quotes are removed before the "--" step, so "-'-" first becomes "--" and is then
            // removed as well, leaving an empty string.
            str = str.Replace("'", "");
            str = str.Replace("--", "");
            str = str.Replace(";", "；");
            str = str.Replace(",", ",");
            str = str.Replace("?", "?");
            str = str.Replace("(", "(");
            str = str.Replace(")", ")");
            // From here most ASCII symbols are replaced by their full-width forms: @, =, +, *, #
            // and % map to their full-width twins, and $ becomes the full-width yen sign.
            str = str.Replace("@", "＠");
            str = str.Replace("=", "＝");
            str = str.Replace("+", "＋");
            str = str.Replace("*", "＊");
            str = str.Replace("#", "＃");
            str = str.Replace("%", "％");
            str = str.Replace("$", "￥");
            // The ampersand has to be escaped before < and >. Escaping it afterwards would turn
            // the new "&lt;" and "&gt;" into "&amp;lt;" and "&amp;gt;".
            str = str.Replace("&", "&amp;");
            str = str.Replace("<", "&lt;");
            return str.Replace(">", "&gt;");
        }

        /// <summary>
        /// Builds a DataTable from a list of objects by reflection: one column per public property
        /// of the first element, with the property's name and type, then one row per element. An
        /// empty list gives a table with no columns and no rows, and a null list throws at
        /// list.Count. Every later element must be of the first element's type or a subclass of it,
        /// because GetValue reuses the first element's PropertyInfo objects and throws
        /// TargetException for an unrelated type.
        /// </summary>
        public static DataTable ToDataTable(IList list)
        {
            DataTable table2 = new DataTable();
            if (list.Count > 0)
            {
                // The column set is fixed from list[0], so properties that only later elements
                // have are never read. A property typed Nullable<T> makes Columns.Add throw
                // NotSupportedException, because DataColumn does not accept nullable types.
                PropertyInfo[] p = list[0].GetType().GetProperties();
                foreach (PropertyInfo pi in p)
                {
                    // Columns carry the property names, and callers read rows by those names.
                    // DataColumnCollection falls back to a case-insensitive match, so a lookup
                    // such as "detailRowID" finds a column whose name differs only in case. A name
                    // that matches no column throws ArgumentException.
                    table2.Columns.Add(pi.Name, pi.PropertyType);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    // Values are gathered in PropertyInfo order, which is also the column order,
                    // so each value lands in its own column.
                    ArrayList tempList = new ArrayList();
                    foreach (PropertyInfo pi in p)
                    {
                        object obj2 = pi.GetValue(list[i], null);
                        tempList.Add(obj2);
                    }
                    object[] array = tempList.ToArray();
                    // LoadDataRow with fAcceptChanges set to true adds the row and marks it
                    // Unchanged. The table has no primary key, so every call appends a new row and
                    // never updates an existing one.
                    table2.LoadDataRow(array, true);
                }
            }
            return table2;
        }

        /// <summary>
        /// Submits a bill and replies with a JSON list of UpLoadBelratorBillServerData. The steps
        /// run in order: refuse an edit whose original cannot be replaced; refuse a stock count
        /// while count preparation is off; return early if the bill number is already stored; store
        /// the header and lines; submit the bill; call UpdateBelrator_BillArApTotal; then send the
        /// bill to auditing, add a deposit and post, or report a draft. Any exception gives one
        /// element with the exception message and Success "0".
        /// </summary>
        [WebMethod(Description="提交单据"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string UpLoadBelratorBillServer(string BelratorValue)
        {
            // Every reply is built in this list. Each exit adds one element and serializes the
            // list, except the deposit failure, which adds an element and then lets the DlyAccount
            // branch add a second one.
            List<UpLoadBelratorBillServerData> list = new List<UpLoadBelratorBillServerData>();
            try
            {
                // msgtype holds IfEditBill's rejection text or a status word. Only the
                // edit-rejection reply sends it back; the later branches write fixed texts
                // instead.
                string msgtype = "FAI";
                // A null BelratorValue makes DeserializeObject throw, and an empty one yields
                // null, which fails at the next member access. Both cases end in the outer catch
                // as a failure reply.
                RootObject rootObject = (RootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (RootObject));
                Belrator_BillIndex model = new Belrator_BillIndex();
                BLL.Interface.Belrator_BillIndex index = new BLL.Interface.Belrator_BillIndex();
                BLL.Interface.SubmitBill bill = new BLL.Interface.SubmitBill();
                // The existence check and the voucher lookup use the header's BillNumberID, while
                // UpdateBelrator_BillArApTotal below receives rootObject.BillNumberID from the
                // request root.
                string billNumberID = rootObject.Billndex.BillNumberID;
                // Only the exact string "1" marks an edit. Any other value, including null, skips
                // the edit checks.
                if (rootObject.Billndex.IfEditBill == "1")
                {
                    // IfEditBill returns an empty string when the edit may go ahead, and by then
                    // it has already cleared the original. Otherwise it returns a message, which
                    // is sent back as MsgType with Success "0".
                    msgtype = this.IfEditBill(rootObject);
                    if (!string.IsNullOrEmpty(msgtype))
                    {
                        list.Add(new UpLoadBelratorBillServerData { Detail="原单不可编辑", MsgType=msgtype, ReValue="", Success="0" });
                        return JsonConvert.SerializeObject(list);
                    }
                }
                // A stock-count bill needs FzGetData to confirm count preparation for the header
                // warehouse (KTypeID_) before anything is written. A false result stops here with
                // nothing stored, and the reply uses the same message that ExecProduceGjpData's
                // "StockCheck" result gets later.
                if (rootObject.Billndex.BillType == "StockCheck")
                {
                    if (!bill.FzGetData(rootObject.DbName, rootObject.Billndex.KTypeID_))
                    {
                        list.Add(new UpLoadBelratorBillServerData { Detail="盘点准备未开启", MsgType="盘点准备未开启", ReValue="", Success="0" });
                        return JsonConvert.SerializeObject(list);
                    }
                }
                // A stored bill number is not saved again. State "3" is answered as success, any
                // other state as failure with the state appended to the message, and in both cases
                // no further step runs.
                if (index.Exists(rootObject.DbName, billNumberID))
                {
                    string str3 = index.GetState(rootObject.DbName, billNumberID);
                    // State "3" counts as a finished bill, so repeating an already completed
                    // submission gives Success "1" instead of an error.
                    if (str3 == "3")
                    {
                        msgtype = "SUC";
                        list.Add(new UpLoadBelratorBillServerData { Detail="", MsgType="单据已存在", ReValue="", Success="1" });
                        return JsonConvert.SerializeObject(list);
                    }
                    msgtype = "FAI";
                    list.Add(new UpLoadBelratorBillServerData { Detail="", MsgType="单据已存在，state："+str3, ReValue="", Success="0" });
                    return JsonConvert.SerializeObject(list);
                }
                else
                {
                    msgtype = "FAI";
                    // SaveRalmevelData returns 1 when header and lines were inserted, -1 when the
                    // insert returned -1, and 0 for any other result or an exception. The three
                    // branches below follow these values.
                    int num = this.SaveRalmevelData(rootObject);
                    if (num > 0)
                    {
                        // Submits the bill that was just stored. "ok" continues. "StockCheck"
                        // means count preparation was found off at this second check. Any other
                        // value is reported as a stored-procedure failure.
                        string str4 = this.ExecProduceGjpData(rootObject, ref msgtype);
                        if (str4 == "ok")
                        {
                            // Chooses the data-access implementation from the client's edition
                            // name and passes it the header's sumTotal. This runs for every bill
                            // that reached "ok", before the audit, deposit and posting branches.
                            global::DBUtility.PhoneInterface.BasePhoneInterface instance = global::DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(rootObject.EditionName);
                            instance.UpdateBelrator_BillArApTotal(rootObject.BillNumberID, rootObject.DbName, rootObject.Billndex.sumTotal);
                            // Voucher code looked up by the header's bill number. The success and
                            // draft replies below return it in ReValue.
                            String vchcode = bill.GerVchcodeById(rootObject.DbName, billNumberID);
                            // Case-insensitive edition check: editions whose names contain FZNET
                            // or FZSIIV are offered to the audit flow first.
                            if (rootObject.EditionName.ToUpper().Contains("FZNET") || rootObject.EditionName.ToUpper().Contains("FZSIIV"))
                            {
                                BLL.Interface.GetApproved approved = new BLL.Interface.GetApproved();
                                // IsUserAudits returns 0 when entering the audit flow failed and 1
                                // when the bill entered it. Both values end the request with the
                                // voucher code; any other value falls through to the deposit and
                                // posting steps.
                                int ret = approved.IsUserAudits(vchcode, rootObject.Billndex.BillType, rootObject.Billndex.UserTypeID, rootObject.DbName,rootObject.EditionName);
                                if (ret == 0)
                                {
                                    // Both audit outcomes report Success "1", so only the message
                                    // text tells a failed entry from a successful one.
                                    list.Add(new UpLoadBelratorBillServerData { Detail = "单据进入审核流程失败", MsgType = "单据进入审核流程失败", ReValue = vchcode, Success = "1" });
                                    return JsonConvert.SerializeObject(list);
                                }
                                else if (ret == 1)
                                {
                                    list.Add(new UpLoadBelratorBillServerData { Detail = "单据进入审核", MsgType = "单据进入审核流程", ReValue = vchcode, Success = "1" });
                                    return JsonConvert.SerializeObject(list);
                                }
                            }
                            /*销售订单的订金处理*/
                            if (rootObject.Billndex.BillType == "SaleOrder" && !string.IsNullOrEmpty(rootObject.Billndex.PayATypeID_) && !string.IsNullOrEmpty(rootObject.Billndex.PayMoney)
                                    && rootObject.EditionName.Contains("FZSII"))
                            {
                                // SaleOrderDeposit deserializes the raw JSON again instead of
                                // using rootObject. A failure adds a Success "0" element but does
                                // not return, so the reply also gets the element from the
                                // DlyAccount branch below.
                                if (!this.SaleOrderDeposit(BelratorValue))
                                {
                                    list.Add(new UpLoadBelratorBillServerData { Detail="订金,收款单生成失败", MsgType="", ReValue=vchcode, Success="0" });
                                }
                            }
                            // DlyAccount "1" asks for immediate posting through IsAuditing. Any
                            // other value leaves the bill as a draft and reports that with the
                            // voucher code.
                            if (rootObject.Billndex.DlyAccount == "1")
                            {
                                list.Add(this.IsAuditing(rootObject, vchcode));
                                return JsonConvert.SerializeObject(list);
                            }
                            else
                            {
                                // Draft replies carry the voucher code in ReValue, in the same
                                // place as a successful posting reply.
                                list.Add(new UpLoadBelratorBillServerData { Detail="", MsgType="单据草稿提交成功", ReValue=vchcode, Success="1" });
                                return JsonConvert.SerializeObject(list);
                            }
                        }
                        else
                        {
                            // A "StockCheck" result puts the count-preparation message in both
                            // Detail and MsgType. Any other non-"ok" result gets an empty Detail
                            // and the procedure-failure text.
                            list.Add(new UpLoadBelratorBillServerData { Detail=str4=="StockCheck"?"盘点准备未开启":"", MsgType=str4=="StockCheck"?"盘点准备未开启":"存储过程执行失败", ReValue="", Success="0" });
                            return JsonConvert.SerializeObject(list);
                        }
                    }
                    else if (num == -1)
                    {
                        // -1 comes from the insert when no account information was found. The raw
                        // request is written to the log through WriteLog before the reply.
                        this.WriteLog("UpLoadBelratorBillServer", BelratorValue);
                        list.Add(new UpLoadBelratorBillServerData { Detail="", MsgType="未获取到账户信息,请联系代理商处理或重新编辑后提交。", ReValue="", Success="0" });
                        return JsonConvert.SerializeObject(list);
                    }
                    else
                    {
                        // A 0 from SaveRalmevelData covers both an insert that returned 0 and an
                        // exception during mapping or inserting.
                        list.Add(new UpLoadBelratorBillServerData { Detail="", MsgType="物联通单据保存失败", ReValue="", Success="0" });
                        return JsonConvert.SerializeObject(list);
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions from any step end here. Nothing written by earlier steps is undone in
                // this method, so a stored bill stays stored.
                list.Add(new UpLoadBelratorBillServerData { Detail="", MsgType=exception.Message, ReValue="", Success="0" });
                return JsonConvert.SerializeObject(list);
            }
        }

        /// <summary>
        /// Creates and submits a collection bill for a sale order's deposit. The header is copied
        /// from the order, gets its own bill number and type CollectionBill, and totals PayMoney.
        /// It has one line whose product id is the payment account, with quantity 1 and price
        /// PayMoney. Returns true only when Insert_BillIndex returns a positive count and
        /// SubmitBillSKD succeeds; any exception gives false.
        /// </summary>
        private bool SaleOrderDeposit(string BelratorValue)
        {
            // Deserialized again from the raw JSON, so this method works on its own object graph
            // and never changes the caller's rootObject.
            RootObject rootObject = (RootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (RootObject));
            Belrator_BillIndex model = new Belrator_BillIndex();
            BLL.Interface.Belrator_BillIndex index = new BLL.Interface.Belrator_BillIndex();
            try
            {
                // The new bill number is the order's number followed by " _OrderCollection",
                // including the leading space. The line below uses the same value, so header and
                // line refer to the same bill.
                model.BillNumberID = rootObject.Billndex.BillNumberID + " _OrderCollection";
                model.LoginId = rootObject.Billndex.LoginId;
                model.LoginName = rootObject.Billndex.LoginName;
                model.BarterType = rootObject.Billndex.BarterType;
                // Every "XSDD" in the order's code is replaced with "SKD"; for example "XSDD0001"
                // becomes "SKD0001". A code without "XSDD" is kept unchanged. A null BillCode
                // throws here, and the catch turns that into false.
                model.BillCode = rootObject.Billndex.BillCode.Replace("XSDD", "SKD");
                model.UserTypeID = rootObject.Billndex.UserTypeID;
                model.UserFullName = rootObject.Billndex.UserFullName;
                model.LoginDate = rootObject.Billndex.LoginDate;
                model.BillType = "CollectionBill";
                model.BillDate = rootObject.Billndex.BillDate;
                model.BTypeID_ = rootObject.Billndex.BTypeID_;
                // The header records one unit of the deposit amount, matching the single line
                // added below.
                model.SumQty = "1";
                model.SumTotal = rootObject.Billndex.PayMoney;
                model.Stypeid = rootObject.Billndex.STypeID_;
                model.Stypeid2 = "";
                model.KTypeID_ = "";
                model.KTypeID2_ = "";
                model.ETypeID_ = rootObject.Billndex.ETypeID_;
                model.DTypeID_ = rootObject.Billndex.DTypeID_;
                // The comment embeds the source order's bill number.
                model.Comment = "由销售订单，编号:" + rootObject.Billndex.BillNumberID + "生成;";
                model.PriceTrack = rootObject.Billndex.PriceTrack;
                model.State = "1";
                model.PreferenceMoney = "0";
                model.VipCardID = rootObject.Billndex.VipCardID;
                model.PayATypeID_ = rootObject.Billndex.PayATypeID_;
                model.PayATypeName = rootObject.Billndex.PayATypeName;
                model.PayMoney = rootObject.Billndex.PayMoney;
                model.OrderCode = rootObject.Billndex.OrderCode;
                // As in SaveRalmevelData, the checker id is the submitting login id.
                model.BillCheckID = rootObject.Billndex.LoginId;
                model.IfEditBill = rootObject.Billndex.IfEditBill;
                model.CargoID = rootObject.Billndex.CargoID;
                model.CargoID2 = rootObject.Billndex.CargoID2;
                model.CargoName = rootObject.Billndex.CargoName;
                model.CargoName2 = rootObject.Billndex.CargoName2;
                model.PosID = rootObject.Billndex.PosID;
                model.BillImage = "";
                model.Explain = "";
                model.PHID = "5";
                List<Belrator_BillIndex_List> list = new List<Belrator_BillIndex_List>();
                Belrator_BillIndex_List item = new Belrator_BillIndex_List();
                item.BillNumberID = rootObject.Billndex.BillNumberID + " _OrderCollection";
                item.STypeID_ = rootObject.Billndex.STypeID_;
                // The line reuses the payment account's id and name as product id and name.
                // Quantity, unit rate and discount are 1, and both price fields are PayMoney, so
                // quantity times price equals the deposit.
                item.PTypeID_ = rootObject.Billndex.PayATypeID_;
                item.PTypeName = rootObject.Billndex.PayATypeName;
                item.PDAQty = "1";
                item.UintRate = "1";
                item.PDAPrice = rootObject.Billndex.PayMoney;
                item.PDADiscount = "1";
                item.PDADistPrice = rootObject.Billndex.PayMoney;
                item.DetailRowID = "1";
                list.Add(item);

                // The order's whole BillPayList is stored together with the new header and line.
                int num = index.Insert_BillIndex(rootObject.DbName, model, list, rootObject.EditionName, rootObject.BillPayList);
                if (num > 0)
                {
                    // Submission runs only after a positive insert result. Zero, -1 or any other
                    // non-positive result returns false without submitting.
                    return index.SubmitBillSKD(model.BillNumberID, rootObject.DbName);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks whether the original of an edited bill (EditBillID) may be replaced and clears it
        /// if so. Returns an empty string on success, or one of three messages: the original is
        /// missing, the order was already referenced, or the order is already finished. The
        /// referenced and finished checks apply only to BuyOrder and SaleOrder. ClearBill runs only
        /// after all checks pass, so a refused edit leaves the original unchanged.
        /// </summary>
        private string IfEditBill(RootObject back)
        {
            string str = "";
            BLL.Interface.belrator_cusstock belrator_cusstock = new BLL.Interface.belrator_cusstock();
            // The existence check comes first, so a missing original is reported before the
            // order-specific checks run.
            if (!belrator_cusstock.IfztExists(back.DbName, back.EditionName, back.Billndex.BillType, back.Billndex.EditBillID))
            {
                str = "提交修改的单据，原始单据已不存在！";
                return str;
            }
            if ((back.Billndex.BillType == "BuyOrder") || (back.Billndex.BillType == "SaleOrder"))
            {
                if (belrator_cusstock.IfusedExists(back.DbName, back.EditionName, back.Billndex.BillType, back.Billndex.EditBillID))
                {
                    str = "提交修改的订单，原始单据已经引用过！";
                    return str;
                }
                if (belrator_cusstock.IfoverExists(back.DbName, back.EditionName, back.Billndex.BillType, back.Billndex.EditBillID))
                {
                    str = "提交修改的订单，原始单据已经完成！";
                    return str;
                }
            }
            // ClearBill receives both the original's id and the new bill's BillNumberID from the
            // request root.
            belrator_cusstock.ClearBill(back.DbName, back.Billndex.BillType, back.Billndex.EditBillID, back.BillNumberID);
            return str;
        }

        /// <summary>
        /// Copies the request header and its BillList lines into Belrator_BillIndex and
        /// Belrator_BillIndex_List models, fills defaults for blank values, and stores everything
        /// in one Insert_BillIndex call together with BillPayList. Returns 1 for a positive insert
        /// result, -1 when the insert returned -1, and 0 for any other result or any exception.
        /// UpLoadBelratorBillServer and UpLoadPrintBelratorBillServer both branch on these three
        /// values.
        /// </summary>
        private int SaveRalmevelData(RootObject back)
        {
            int num = 0;
            Belrator_BillIndex model = new Belrator_BillIndex();
            BLL.Interface.Belrator_BillIndex index = new BLL.Interface.Belrator_BillIndex();
            BLL.Interface.SubmitBill bill = new BLL.Interface.SubmitBill();
            Model.JsonClass.BillPayList billPayList = new Model.JsonClass.BillPayList();
            try
            {
                model.EditBillID = back.Billndex.EditBillID;
                model.BillCheckCode = back.Billndex.BillCheckCode;
                model.BillNumberID = back.Billndex.BillNumberID;
                model.LoginId = back.Billndex.LoginId;
                model.LoginName = back.Billndex.LoginName;
                model.BarterType = back.Billndex.BarterType;
                model.BillCode = back.Billndex.BillCode;
                model.UserTypeID = back.Billndex.UserTypeID;
                model.UserFullName = back.Billndex.UserFullName;
                model.LoginDate = back.Billndex.LoginDate;
                model.BillType = back.Billndex.BillType;
                model.BillDate = back.Billndex.BillDate;
                model.BTypeID_ = back.Billndex.BTypeID_;
                // Null, empty or whitespace-only totals are stored as "0". Other values are passed
                // through as text and are not checked to be numbers.
                model.SumQty = (string.IsNullOrWhiteSpace(back.Billndex.sumQty)) ? "0" : back.Billndex.sumQty;
                model.SumTotal = (string.IsNullOrWhiteSpace(back.Billndex.sumTotal)) ? "0" : back.Billndex.sumTotal;
                model.Stypeid = back.Billndex.STypeID_;
                model.Stypeid2 = back.Billndex.STypeID2_;
                model.KTypeID_ = back.Billndex.KTypeID_;
                model.KTypeID2_ = back.Billndex.KTypeID2_;
                model.ETypeID_ = back.Billndex.ETypeID_;
                model.DTypeID_ = back.Billndex.DTypeID_;
                model.Comment = back.Billndex.Comment;
                model.PriceTrack = back.Billndex.PriceTrack;
                // Each bill stored here starts in state "1". The existence check in
                // UpLoadBelratorBillServer treats state "3" as finished.
                model.State = "1";
                model.PreferenceMoney = back.Billndex.PreferenceMoney;
                model.VipCardID = back.Billndex.VipCardID;
                model.PayATypeID_ = back.Billndex.PayATypeID_;
                model.PayATypeName = back.Billndex.PayATypeName;
                model.PayMoney = back.Billndex.PayMoney;
                model.OrderCode = back.Billndex.OrderCode;
                // The checker id is copied from the login id, not from a separate request field.
                model.BillCheckID = back.Billndex.LoginId;
                model.IfEditBill = back.Billndex.IfEditBill;
                model.CargoID = back.Billndex.CargoID;
                model.CargoID2 = back.Billndex.CargoID2;
                model.CargoName = back.Billndex.CargoName;
                model.CargoName2 = back.Billndex.CargoName2;
                model.PosID = back.Billndex.PosID;
                model.BillImage = back.Billndex.BillImage;
                model.SourceBillType = back.Billndex.SourceBillType;
                model.Explain = back.Billndex.Explain;
                model.PHID = back.Billndex.PHID;
                model.OrderLink = back.Billndex.OrderLink;
                try
                {
                    Belrator_BillIndex_List list2 = new Belrator_BillIndex_List();
                    BLL.Interface.Belrator_BillIndex_List list3 = new BLL.Interface.Belrator_BillIndex_List();
                    // BillList goes through ToDataTable so each line can be read by column name. A
                    // missing column throws ArgumentException, and the catch below then returns 0,
                    // except for the columns that have their own try blocks: StockQty, ParBarcode,
                    // PackQty, PreferenTotal and DistTotal. A null BillList also ends in that
                    // catch.
                    DataTable dataTable = AndroidWebSevice.ToDataTable(back.BillList);
                    int count = dataTable.Rows.Count;
                    List<Belrator_BillIndex_List> list = new List<Belrator_BillIndex_List>();
                    for (int i = 0; i < count; i++)
                    {
                        // A fresh model is needed for each row because list keeps references.
                        // Reusing one instance would leave every entry holding the last row's
                        // values.
                        list2 = new Belrator_BillIndex_List();
                        // A blank VipDiscount becomes "1". This column is read without Trim,
                        // unlike most of the others.
                        list2.VipDiscount = (string.IsNullOrEmpty(dataTable.Rows[i]["VipDiscount"].ToString())) ? "1" : dataTable.Rows[i]["VipDiscount"].ToString();
                        list2.BillNumberID = back.Billndex.BillNumberID;
                        list2.DetailRowID = dataTable.Rows[i]["detailRowID"].ToString().Trim();
                        list2.PTypeID_ = dataTable.Rows[i]["pTypeID_"].ToString().Trim();
                        list2.PTypeName = dataTable.Rows[i]["pTypeName"].ToString().Trim();
                        list2.KTypeID_ = dataTable.Rows[i]["kTypeID_"].ToString().Trim();
                        list2.KTypeID2_ = dataTable.Rows[i]["KTypeID2_"].ToString().Trim();
                        list2.STypeID_ = dataTable.Rows[i]["sTypeID_"].ToString().Trim();
                        list2.UnitID_ = dataTable.Rows[i]["unitID_"].ToString().Trim();
                        list2.UintNum = dataTable.Rows[i]["unitNum"].ToString().Trim();
                        list2.UintName = dataTable.Rows[i]["uintName"].ToString().Trim();
                        list2.UintRate = dataTable.Rows[i]["uintRate"].ToString().Trim();
                        // Unit-rate rules: "0" and "" become "1". The literal text "(null)" also
                        // clears the unit: rate and number become "1", and name and unit id become
                        // empty. Example: rate "(null)", unitNum "3", unitID_ "U2" end as rate
                        // "1", num "1", name "" and unit "". Any other text, such as "12", is
                        // kept.
                        if (list2.UintRate == "0")
                        {
                            list2.UintRate = "1";
                        }
                        if (list2.UintRate == "")
                        {
                            list2.UintRate = "1";
                        }
                        if (list2.UintRate == "(null)")
                        {
                            list2.UintRate = "1";
                            list2.UintNum = "1";
                            list2.UintName = "";
                            list2.UnitID_ = "";
                        }
                        // A blank quantity becomes "1" while a blank price becomes "0", so a line
                        // with neither value counts as one unit at price zero.
                        list2.PDAQty = (dataTable.Rows[i]["pDAQty"].ToString().Trim() != "") ? dataTable.Rows[i]["pDAQty"].ToString().Trim() : "1";
                        list2.PDAPrice = dataTable.Rows[i]["pDAPrice"].ToString().Trim();
                        if (list2.PDAPrice == "")
                        {
                            list2.PDAPrice = "0";
                        }
                        // StockQty is optional in the payload. If the column is absent, the
                        // indexer throws, the empty catch swallows it, and StockQty keeps whatever
                        // the new model holds. A blank value becomes "0".
                        try
                        {
                            if (string.IsNullOrEmpty(dataTable.Rows[i]["StockQty"].ToString().Trim()))
                                list2.StockQty = "0";
                            else
                                list2.StockQty = dataTable.Rows[i]["StockQty"].ToString().Trim();
                        }
                        catch { }
                        // A blank discount becomes "1", the same value SaleOrderDeposit writes for
                        // a line with no discount.
                        list2.PDADiscount = dataTable.Rows[i]["pDADiscount"].ToString().Trim();
                        if (list2.PDADiscount == "")
                        {
                            list2.PDADiscount = "1";
                        }
                        // The discounted price is read from the pDADiscountPrice column and
                        // becomes "0" when blank.
                        list2.PDADistPrice = dataTable.Rows[i]["pDADiscountPrice"].ToString().Trim();
                        if (list2.PDADistPrice == "")
                        {
                            list2.PDADistPrice = "0";
                        }
                        list2.Comment = dataTable.Rows[i]["comment"].ToString().Trim();
                        list2.DetailType_ = dataTable.Rows[i]["detailType"].ToString().Trim();
                        list2.UsedType = dataTable.Rows[i]["usedType"].ToString().Trim();
                        list2.ColorID = dataTable.Rows[i]["colorID"].ToString().Trim();
                        list2.ColorName = dataTable.Rows[i]["colorName"].ToString().Trim();
                        list2.SizeID = dataTable.Rows[i]["sizeID"].ToString().Trim();
                        list2.SizeName = dataTable.Rows[i]["sizeName"].ToString().Trim();
                        list2.Stockuniqueid = dataTable.Rows[i]["Stockuniqueid"].ToString().Trim();
                        list2.Serial = dataTable.Rows[i]["serial"].ToString().Trim();
                        list2.OrderID = dataTable.Rows[i]["orderID"].ToString().Trim();
                        list2.GoodSorder = dataTable.Rows[i]["goodsorder"].ToString().Trim();
                        list2.GoodsNumber = dataTable.Rows[i]["goodsnumber"].ToString().Trim();
                        list2.ProduceDate = dataTable.Rows[i]["producedate"].ToString().Trim();
                        list2.ValidDate = dataTable.Rows[i]["validdate"].ToString().Trim();
                        list2.SourceNoticeBillID = dataTable.Rows[i]["SourceNoticeBillID"].ToString().Trim();
                        list2.SourceNoticeDlyOrder = dataTable.Rows[i]["SourceNoticeDlyOrder"].ToString().Trim();
                        list2.SourceOrderBillID = dataTable.Rows[i]["SourceOrderBillID"].ToString().Trim();
                        list2.SourceOrderDlyOrder = dataTable.Rows[i]["SourceOrderDlyOrder"].ToString().Trim();
                        // ParBarcode and PackQty share one outer try, so if ParBarcode is missing,
                        // PackQty, PreferenTotal and DistTotal are not read either. PreferenTotal
                        // becomes "0" when blank or missing. DistTotal stays unset when its column
                        // is missing.
                        try
                        {
                            list2.ParBarcode = dataTable.Rows[i]["ParBarcode"].ToString();
                            list2.PackQty = dataTable.Rows[i]["PackQty"].ToString();
                            try
                            {
                                list2.PreferenTotal = (dataTable.Rows[i]["PreferenTotal"].ToString() == "") ? "0" : dataTable.Rows[i]["PreferenTotal"].ToString();
                            }
                            catch
                            {
                                list2.PreferenTotal = "0";
                            }
                            try
                            {
                                list2.DistTotal = dataTable.Rows[i]["DistTotal"].ToString();
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                        list.Add(list2);
                    }
                    // The return code is mapped this way: any positive count becomes 1, -1 stays
                    // -1, and 0 or any other negative value becomes 0. For example, 3 gives 1 and
                    // -2 gives 0.
                    num = index.Insert_BillIndex(back.DbName, model, list, back.EditionName, back.BillPayList);
                    if (num > 0)
                    {
                        return 1;
                    }
                    if (num == -1)
                    {
                        return -1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Submits an already stored bill with IsSubmitBill and reduces the outcome to "ok" or
        /// "FAI". A stock-count bill first re-checks FzGetData for the header warehouse and returns
        /// "StockCheck" without submitting when that check is false.
        /// </summary>
        private string ExecProduceGjpData(RootObject back, ref string Msg)
        {
            BLL.Interface.SubmitBill bill = new BLL.Interface.SubmitBill();
            Belrator_BillIndex x = new Belrator_BillIndex();
            bool flag = false;
            string billtype = back.Billndex.BillType;
            string billnumberid = back.Billndex.BillNumberID;
            // This FzGetData check runs after SaveRalmevelData has stored the bill. A "StockCheck"
            // result here therefore leaves the stored bill in place while the caller reports
            // failure.
            if (billtype == "StockCheck")
            {
                if (bill.FzGetData(back.DbName, back.Billndex.KTypeID_))
                {
                    flag = bill.IsSubmitBill(back.DbName, billnumberid, billtype, back.EditionName, x.BillImage);
                }
                else
                {
                    return "StockCheck";
                }
            }
            else
            {
                flag = bill.IsSubmitBill(back.DbName, billnumberid, billtype, back.EditionName, x.BillImage);
            }
            if (flag)
            {
                return "ok";
            }
            return "FAI";
        }
        /// <summary>
        /// 是否过账
        /// </summary>
        /// <param name="back"></param>
        /// <param name="vchcode"></param>
        /// <returns></returns>
        private UpLoadBelratorBillServerData IsAuditing(RootObject back,string vchcode)
        {
            // Posts a stored bill and describes the outcome in one reply object. Every branch,
            // including the failures and the catch, sets Success to "1", so callers have to read
            // Detail, MsgType and ReValue; ReValue holds the voucher code only after a successful
            // post or on the dealer path. The checks run in order: already posted, dealer
            // shortcut, data check, VIP card balances, then the posting call.
            UpLoadBelratorBillServerData Msg = new UpLoadBelratorBillServerData();
            try
            {
                    BLL.Interface.SubmitBill bill = new BLL.Interface.SubmitBill();
                    BLL.Interface.BillPosting posting = new BLL.Interface.BillPosting();
                    // A bill number that IfEXistsBillcode already finds for this bill type is
                    // refused with a message instead of being posted a second time.
                    if (posting.IfEXistsBillcode(back.DbName, back.EditionName, back.BillNumberID, back.Billndex.BillType))
                    {
                        Msg.Detail = "过账失败！";
                        Msg.MsgType = "该单据编号已经过账,不能过账！";
                        Msg.ReValue = "";
                        Msg.Success = "1";
                    }
                    else
                    {
                       
                        // For isDEALER "1" nothing is posted; the reply only returns the voucher
                        // code looked up by the header's bill number.
                        if (back.Billndex.isDEALER == "1")
                        {
                            Msg.Detail = "";
                            Msg.MsgType = "";
                            Msg.ReValue = bill.GerVchcodeById(back.DbName, back.Billndex.BillNumberID);
                            Msg.Success = "1";
                        }
                        else
                        {
                            // A true result from IfDataTrue leads to the invalid-data reply, so
                            // true means the check found a problem, and posting is skipped.
                            if (posting.IfDataTrue(back.DbName, back.EditionName, back.BillNumberID, back.Billndex.BillType))
                            {
                                Msg.Detail = "过账失败！";
                                Msg.MsgType = "数据有误，无法过账！";
                                Msg.ReValue = "";
                                Msg.Success = "1";
                            }
                            else
                            {
                                // Any row returned by CheckVipBalance blocks posting. Each row's
                                // CardNo is added to Detail, followed by the insufficient-balance
                                // text and a semicolon; two rows A1 and B2 give both card numbers
                                // in that order, each with its own suffix. A null table or one
                                // with no rows lets posting go on.
                                DataTable dtvip = posting.CheckVipBalance(back.DbName, back.EditionName, vchcode, back.Billndex.BillType);
                                if (dtvip != null && dtvip.Rows.Count > 0)
                                {
                                    string cardmessage = "";
                                    foreach (DataRow dr in dtvip.Rows)
                                    {
                                        cardmessage += dr["CardNo"] + "余额不足;";
                                    }
                                    Msg.Detail = cardmessage;
                                    Msg.MsgType = "";
                                    Msg.ReValue = "";
                                    Msg.Success = "1";
                                    return Msg;
                                }
                                //计算单据的CUID
                                string cuid = "0";
                                // A CUID is fetched from CuidOcx only for SamePick and
                                // DistinctPick bills. Every other bill type posts with "0".
                                if (back.Billndex.BillType == "SamePick" || back.Billndex.BillType == "DistinctPick")
                                {
                                    CuidOcx.CuidOcx ocx = new CuidOcx.CuidOcx();
                                    cuid = ocx.GetCuid();
                                }

                                // The voucher code is looked up again by bill number here instead
                                // of using the vchcode argument. Posting returns a table whose
                                // first cell is a status number: a negative value is failure, with
                                // the reason in the second cell, and zero or more is success. A
                                // non-numeric first cell makes int.Parse throw, which ends in the
                                // catch.
                                DataTable dt = bill.Posting(back.DbName, bill.GerVchcodeById(back.DbName, back.Billndex.BillNumberID), cuid);
                                if (dt.Rows.Count > 0)
                                {
                                    if (int.Parse(dt.Rows[0][0].ToString()) < 0)
                                    {
                                        Msg.Detail = dt.Rows[0][1].ToString();
                                        Msg.MsgType = "";
                                        Msg.ReValue = "";
                                        Msg.Success = "1";
                                    }
                                    else
                                    {
                                        Msg.Detail = "过账成功！";
                                        Msg.MsgType = "";
                                        Msg.ReValue = bill.GerVchcodeById(back.DbName, back.Billndex.BillNumberID);
                                        Msg.Success = "1";
                                    }
                                }
                                else
                                {
                                    // An empty result table is reported as a plain posting failure
                                    // without a reason.
                                    Msg.Detail = "过账失败！";
                                    Msg.MsgType = "";
                                    Msg.ReValue = "";
                                    Msg.Success = "1";
                                }
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                // On exception, the exception message goes into MsgType while Success still reads
                // "1".
                Msg.Detail = "过账失败";
                Msg.MsgType = ex.Message;
                Msg.ReValue = "";
                Msg.Success = "1";
            }
            return Msg;
        }

        /// <summary>
        /// Stores a bill for printing. It skips the existence check, submission, audit and posting
        /// that UpLoadBelratorBillServer performs. UpdateBelrator_BillArApTotal runs right after
        /// SaveRalmevelData, whatever that returned. The reply is a one-element list whose
        /// ReturnValues is "SUC" only when SaveRalmevelData returned 1; -1, 0 and any exception
        /// give "FAI".
        /// </summary>
        [WebMethod(Description="打印接口"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string UpLoadPrintBelratorBillServer(string BelratorValue)
        {
            List<ReturnValue> list = new List<ReturnValue>();
            string returnValues = "FAI";
            try
            {
                RootObject rootObject = (RootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (RootObject));
                int num = this.SaveRalmevelData(rootObject);
                global::DBUtility.PhoneInterface.BasePhoneInterface instance = global::DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(rootObject.EditionName);
                instance.UpdateBelrator_BillArApTotal(rootObject.BillNumberID, rootObject.DbName, rootObject.Billndex.sumTotal);
                
                if (num == 1)
                {
                    returnValues = "SUC";
                }
                else
                {
                    returnValues = "FAI";
                }
                list.Add(new ReturnValue { ReturnValues = returnValues });
                return JsonConvert.SerializeObject(list);
            }
            catch (Exception)
            {
                list.Add(new ReturnValue { ReturnValues = returnValues });
                return JsonConvert.SerializeObject(list);
            }
        }

        /// <summary>
        /// Stores an acceptance bill (YanhuoRootObject) header and its lines, replacing any earlier
        /// copy with the same bill number, then submits it. The reply is a one-element list holding
        /// "SUC", "FAI", or for some editions an already-accepted message. Each stage has its own
        /// try. A failure at any stage answers "FAI", and whatever the earlier stages wrote stays
        /// stored.
        /// </summary>
        [WebMethod, ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string UpLoadBillAcceptanceServer(string BelratorValue)
        {
            List<ReturnValue> list = new List<ReturnValue>();
            string returnValues = "FAI";
            try
            {
                int result = 0;
                int num2 = 0;
                string state = string.Empty;
                YanhuoRootObject rootObject = (YanhuoRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (YanhuoRootObject));
                Belrator_BillIndex model = new Belrator_BillIndex();
                BLL.Interface.Belrator_BillIndex index = new BLL.Interface.Belrator_BillIndex();
                BLL.Interface.Belrator_BillIndex_List list2 = new BLL.Interface.Belrator_BillIndex_List();
                string sBillNumberID = "";
                string sUserTypeID = "";
                // Only these five exact edition names check whether the source order (OrderCode)
                // was already accepted. Any other edition goes straight to storing.
                if (((((rootObject.EditionName == "FZSIIV54") || (rootObject.EditionName == "FZSIIV30")) || (rootObject.EditionName == "FZSIIV80")) || (rootObject.EditionName == "FZSIIV87")) || (rootObject.EditionName == "FZBANV30"))
                {
                    if (index.Ifyanhuobyvchcode(rootObject.DbName, rootObject.Billndex.OrderCode))
                    {
                        // This reply carries the message text itself in ReturnValues instead of
                        // "FAI".
                        returnValues = "此单据已经验收！";
                        list.Add(new ReturnValue { ReturnValues = returnValues });
                        return JsonConvert.SerializeObject(list);
                    }
                }
                try
                {
                    sBillNumberID = rootObject.Billndex.BillNumberID;
                    state = rootObject.Billndex.BillType;
                    sUserTypeID = rootObject.Billndex.UserTypeID;
                    string editionName = rootObject.EditionName;
                    model.BillNumberID = sBillNumberID;
                    // On resubmission, a stored header in state "3" is treated as done and
                    // answered "SUC". A header in any other state is deleted so it can be written
                    // again, and a failed delete answers "FAI".
                    if (index.Exists(rootObject.DbName, sBillNumberID))
                    {
                        string str4 = index.GetState(rootObject.DbName, sBillNumberID);
                        if (str4 == "3")
                        {
                            returnValues = "SUC";
                            list.Add(new ReturnValue { ReturnValues = returnValues });
                            return JsonConvert.SerializeObject(list);
                        }
                        if (!index.Delete(rootObject.DbName, sBillNumberID))
                        {
                            list.Add(new ReturnValue { ReturnValues = returnValues });
                            return JsonConvert.SerializeObject(list);
                        }
                    }
                    // Old lines are deleted in a separate step, which runs even when no header row
                    // was found for the number.
                    if (list2.Exists(rootObject.DbName, sBillNumberID))
                    {
                        if (!list2.Delete(rootObject.DbName, sBillNumberID))
                        {
                            list.Add(new ReturnValue { ReturnValues = returnValues });
                            return JsonConvert.SerializeObject(list);
                        }
                    }
                    model.LoginId = rootObject.Billndex.LoginId;
                    model.LoginName = rootObject.Billndex.LoginName;
                    model.BarterType = rootObject.Billndex.BarterType;
                    model.BillCode = rootObject.Billndex.BillCode;
                    model.UserTypeID = rootObject.Billndex.UserTypeID;
                    model.UserFullName = rootObject.Billndex.UserFullName;
                    model.LoginDate = rootObject.Billndex.Logindate;
                    model.BillType = rootObject.Billndex.BillType;
                    model.BillDate = rootObject.Billndex.BillDate;
                    model.BTypeID_ = rootObject.Billndex.BTypeID_;
                    // Only null totals become "0" here. An empty or whitespace total is passed
                    // through, unlike in SaveRalmevelData, which also defaults blank totals.
                    model.SumQty = (rootObject.Billndex.sumQty == null) ? "0" : rootObject.Billndex.sumQty;
                    model.SumTotal = (rootObject.Billndex.sumTotal == null) ? "0" : rootObject.Billndex.sumTotal;
                    model.Stypeid = rootObject.Billndex.STypeID_;
                    model.Stypeid2 = rootObject.Billndex.STypeID2_;
                    model.KTypeID_ = rootObject.Billndex.KTypeID_;
                    model.KTypeID2_ = rootObject.Billndex.KTypeID2_;
                    model.ETypeID_ = rootObject.Billndex.ETypeID_;
                    model.DTypeID_ = rootObject.Billndex.DTypeID_;
                    model.Comment = rootObject.Billndex.Comment;
                    model.PriceTrack = rootObject.Billndex.PriceTrack;
                    model.State = "1";
                    model.PreferenceMoney = rootObject.Billndex.PreferenceMoney;
                    model.VipCardID = rootObject.Billndex.VipCardID;
                    model.PayATypeID_ = rootObject.Billndex.PayATypeID_;
                    model.PayATypeName = rootObject.Billndex.PayATypeName;
                    model.PayMoney = rootObject.Billndex.PayMoney;
                    model.OrderCode = rootObject.Billndex.OrderCode;
                    model.BillCheckID = rootObject.Billndex.LoginId;
                    // The header is stored on its own with index.Add. The lines are stored one at
                    // a time below, so no single call covers both.
                    result = index.Add(rootObject.DbName, model, rootObject.EditionName);
                }
                catch (Exception)
                {
                    list.Add(new ReturnValue { ReturnValues = returnValues });
                    return JsonConvert.SerializeObject(list);
                }
                try
                {
                    // One model instance is refilled for each row and handed to list2.Add before
                    // the next row overwrites it.
                    Belrator_BillIndex_List list3 = new Belrator_BillIndex_List();
                    DataTable dataTable = AndroidWebSevice.ToDataTable(rootObject.BillList);
                    int count = dataTable.Rows.Count;
                    for (int i = 0; i < count; i++)
                    {
                        list3.BillNumberID = sBillNumberID;
                        list3.DetailRowID = dataTable.Rows[i]["detailRowID"].ToString().Trim();
                        list3.PTypeID_ = dataTable.Rows[i]["pTypeID_"].ToString().Trim();
                        list3.PTypeName = dataTable.Rows[i]["pTypeName"].ToString().Trim();
                        list3.KTypeID_ = dataTable.Rows[i]["kTypeID_"].ToString().Trim();
                        list3.KTypeID2_ = dataTable.Rows[i]["kTypeID2_"].ToString().Trim();
                        list3.STypeID_ = dataTable.Rows[i]["sTypeID_"].ToString().Trim();
                        list3.UnitID_ = dataTable.Rows[i]["unitID_"].ToString().Trim();
                        list3.UintNum = dataTable.Rows[i]["unitNum"].ToString().Trim();
                        list3.UintName = dataTable.Rows[i]["uintName"].ToString().Trim();
                        list3.UintRate = dataTable.Rows[i]["uintRate"].ToString().Trim();
                        // Quantities are cross-mapped: the line's PDAQty comes from the SourceQty
                        // column, and its SourceQty from the pDAQty column.
                        list3.PDAQty = dataTable.Rows[i]["SourceQty"].ToString().Trim();
                        list3.SourceQty = dataTable.Rows[i]["pDAQty"].ToString().Trim();
                        // A rate of "0" or "" becomes "1". The "(null)" text that SaveRalmevelData
                        // handles is stored here as given.
                        if (list3.UintRate == "0")
                        {
                            list3.UintRate = "1";
                        }
                        if (list3.UintRate == "")
                        {
                            list3.UintRate = "1";
                        }
                        list3.PDAPrice = dataTable.Rows[i]["pDAPrice"].ToString().Trim();
                        if (list3.PDAPrice == "")
                        {
                            list3.PDAPrice = "0";
                        }
                        list3.PDADiscount = dataTable.Rows[i]["pDADiscount"].ToString().Trim();
                        if (list3.PDADiscount == "")
                        {
                            list3.PDADiscount = "1";
                        }
                        list3.PDADistPrice = dataTable.Rows[i]["pDADiscountPrice"].ToString().Trim();
                        if (list3.PDADistPrice == "")
                        {
                            list3.PDADistPrice = "0";
                        }
                        list3.Comment = dataTable.Rows[i]["comment"].ToString().Trim();
                        list3.DetailType_ = dataTable.Rows[i]["detailType"].ToString().Trim();
                        list3.UsedType = dataTable.Rows[i]["usedType"].ToString().Trim();
                        list3.ColorID = dataTable.Rows[i]["colorID"].ToString().Trim();
                        list3.ColorName = dataTable.Rows[i]["colorName"].ToString().Trim();
                        list3.SizeID = dataTable.Rows[i]["sizeID"].ToString().Trim();
                        list3.SizeName = dataTable.Rows[i]["sizeName"].ToString().Trim();
                        list3.Stockuniqueid = dataTable.Rows[i]["Stockuniqueid"].ToString().Trim();
                        list3.Serial = dataTable.Rows[i]["serial"].ToString().Trim();
                        list3.OrderID = dataTable.Rows[i]["orderID"].ToString().Trim();
                        list3.GoodSorder = dataTable.Rows[i]["goodsorder"].ToString().Trim();
                        list3.GoodsNumber = dataTable.Rows[i]["goodsnumber"].ToString().Trim();
                        list3.ProduceDate = dataTable.Rows[i]["producedate"].ToString().Trim();
                        list3.ValidDate = dataTable.Rows[i]["validdate"].ToString().Trim();
                        // Acceptance lines always store a StockQty of "0".
                        list3.StockQty = "0";
                        // Missing optional columns are skipped silently. A missing ParBarcode also
                        // skips PackQty and PreferenTotal, and PreferenTotal is not defaulted when
                        // blank.
                        try
                        {
                            list3.ParBarcode = dataTable.Rows[i]["ParBarcode"].ToString();
                            list3.PackQty = dataTable.Rows[i]["PackQty"].ToString();
                            list3.PreferenTotal = dataTable.Rows[i]["PreferenTotal"].ToString();
                        }
                        catch
                        {
                        }
                        // Each line is stored as soon as it is read. An exception part-way through
                        // leaves the earlier lines stored and answers "FAI".
                        num2 = list2.Add(rootObject.EditionName, rootObject.DbName, list3);
                    }
                }
                catch (Exception)
                {
                    list.Add(new ReturnValue { ReturnValues = returnValues });
                    return JsonConvert.SerializeObject(list);
                }
                try
                {

                    BLL.Interface.SubmitBill submitBill = new BLL.Interface.SubmitBill(); 

                    // Editions whose names contain "FZS", including the FZSIIV names above, go
                    // through SubmitSendCheckBill and are reported "SUC" without checking a
                    // result. Other editions post with FZPosting, and its boolean decides the
                    // reply.
                    if (rootObject.EditionName.Contains("FZS"))
                    {
                        submitBill.SubmitSendCheckBill(rootObject);
                        returnValues = "SUC";
                    }
                    else
                    {
                        bool flag2 = submitBill.FZPosting(rootObject.DbName, rootObject.Billndex.STypeID_, rootObject.Billndex.OrderCode,
                            rootObject.Billndex.ETypeID_, rootObject.Billndex.UserTypeID, rootObject.EditionName, rootObject.BillNumberID);
                        if (flag2)
                        {
                            returnValues = "SUC";
                        }
                        else
                        {
                            returnValues = "FAI";
                        }
                    }
                    list.Add(new ReturnValue { ReturnValues = returnValues });
                    return JsonConvert.SerializeObject(list);
                }
                catch (Exception)
                {
                    list.Add(new ReturnValue { ReturnValues = returnValues });
                    return JsonConvert.SerializeObject(list);
                }
            }
            catch (Exception)
            {
                list.Add(new ReturnValue { ReturnValues = returnValues });
                return JsonConvert.SerializeObject(list);
            }
        }

        /// <summary>
        /// Stock status report. A blank product id becomes "00000" with sort id 0, and a given id
        /// keeps its value with sort id 5; for example "" gives ("00000", 0) and "P01" gives
        /// ("P01", 5). A non-blank PTypeCondition or ClassLinear "1" switches to the linear list,
        /// which is not given sortID. A null PTypeID_ throws at Trim; that and any other exception
        /// return an empty string instead of JSON.
        /// </summary>
        [WebMethod(Description="库存状况报表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetStockReport(string BelratorValue)
        {
            try
            {
                GetStockReportRootObject rootObject = (GetStockReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetStockReportRootObject));
                int sortID = 0;
                if (rootObject.PTypeID_.Trim() == "")
                {
                    rootObject.PTypeID_ = "00000";
                }
                else
                {
                    sortID = 5;
                }
                BLL.Interface.GetStockReport stockReport = new BLL.Interface.GetStockReport();
                if (!string.IsNullOrWhiteSpace(rootObject.PTypeCondition)  ||rootObject.ClassLinear =="1")
                {
                    return JsonConvert.SerializeObject(stockReport.GetLinearList(rootObject));
                }
                return JsonConvert.SerializeObject(stockReport.GetList(rootObject, sortID));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Detail stock report: the request goes straight to GetStockMXReport.GetList. Any
        /// exception, including a malformed request, returns an empty string.
        /// </summary>
        [WebMethod(Description="库存状况明细报表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetStockMXReport(string BelratorValue)
        {
            try
            {
                GetStockFZReportRootObject rootObject = (GetStockFZReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetStockFZReportRootObject));
                return JsonConvert.SerializeObject(new BLL.Interface.GetStockMXReport().GetList(rootObject));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Uses the same request type as GetStockReport but always calls the linear list, without
        /// defaulting the product id. Errors return an empty string.
        /// </summary>
        [WebMethod(Description="库存状况线性报表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetStockLinearReport(string BelratorValue)
        {
            try
            {
                GetStockReportRootObject rootObject = (GetStockReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetStockReportRootObject));
                return JsonConvert.SerializeObject(new BLL.Interface.GetStockReport().GetLinearList(rootObject));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Stock distribution report. Eleven request fields, ending with cargo, colour and size
        /// ids, are passed positionally to GetStockAreaReport; errors return an empty string.
        /// </summary>
        [WebMethod(Description="库存分布表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetStockAreaReport(string BelratorValue)
        {
            try
            {
                GetStockAreaReportRootObject rootObject = (GetStockAreaReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetStockAreaReportRootObject));
                return JsonConvert.SerializeObject(new BLL.Interface.GetStockReport().GetStockAreaReport(rootObject.EditionName, rootObject.SortID, rootObject.KTypeID_, rootObject.PTypeID_, rootObject.STypeID_, rootObject.CountNub, rootObject.LoginID, rootObject.DbName,rootObject.CargoID,rootObject.ColorID,rootObject.SizeID));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Customer receivable/payable totals. IsNullOrWhiteSpace is used, so a null BTypeID_ is
        /// defaulted like a blank one instead of throwing: blank becomes "00000" with sort 0, and a
        /// given id gets sort 5. ClassLinear "1" selects the linear report, which also receives
        /// sortID. There is no try block, so deserialization or backend exceptions leave the web
        /// method and reach the ASMX runtime.
        /// </summary>
        [WebMethod(Description = "应收应付报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBTypeAPTotalReport(string BelratorValue)
        {
            GetBTypeAPTotalReportRootObject rootObject = (GetBTypeAPTotalReportRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetBTypeAPTotalReportRootObject));
            int sortID = 0;
            if (string.IsNullOrWhiteSpace(rootObject.BTypeID_))
            {
                rootObject.BTypeID_ = "00000";
            }
            else
            {
                sortID = 5;
            }
            BLL.Interface.GetStockReport stockReport = new BLL.Interface.GetStockReport();
            if (rootObject.ClassLinear == "1")
            { return JsonConvert.SerializeObject(stockReport.GetBTypeAPTotalLinerReport(rootObject, sortID)); }
            else       
            return JsonConvert.SerializeObject(stockReport.GetBTypeAPTotalReport(rootObject, sortID));
        }

        /// <summary>
        /// Receivable detail report. Fields are passed positionally to GetReceivableListfz, so the
        /// order here (edition, branch, dates, customer, CountNub, database) must match that
        /// method's parameters.
        /// </summary>
        [WebMethod(Description=" 应收明细报表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetReceivableListReportfz(string BelratorValue)
        {
            GetReceivableListReportRootObject rootObject = (GetReceivableListReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetReceivableListReportRootObject));
            return JsonConvert.SerializeObject(new BLL.Interface.GetStockReport().GetReceivableListfz(rootObject.EditionName, rootObject.STypeID_, rootObject.BeginDate, rootObject.EndDate, rootObject.BTypeID_, rootObject.CountNub,rootObject.DbName));
        }

        /// <summary>
        /// Uses the same request type and argument order as the receivable report above, but calls
        /// GetPayableListfz.
        /// </summary>
        [WebMethod(Description=" 服装应付明细报表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetPayableListReportfz(string BelratorValue)
        {
            GetReceivableListReportRootObject rootObject = (GetReceivableListReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetReceivableListReportRootObject));
            return JsonConvert.SerializeObject(new BLL.Interface.GetStockReport().GetPayableListfz(rootObject.EditionName, rootObject.STypeID_, rootObject.BeginDate, rootObject.EndDate, rootObject.BTypeID_, rootObject.CountNub,rootObject.DbName));
        }

        /// <summary>
        /// Cash and bank balance report. A blank account id defaults to "00001", not "00000" as in
        /// the stock and customer reports, and no sort id is derived; the request's SortID and a
        /// literal "1" are passed instead. A null ATypeID_ throws at Trim, and nothing here catches
        /// it.
        /// </summary>
        [WebMethod(Description="现金银行余额报表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetATypeTotalReport(string BelratorValue)
        {
            GetATypeTotalReportRootObject rootObject = (GetATypeTotalReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetATypeTotalReportRootObject));
            if (rootObject.ATypeID_.Trim() == "")
            {
                rootObject.ATypeID_ = "00001";
            }
            BLL.Interface.GetATypeTotalReport report = new BLL.Interface.GetATypeTotalReport();
            return JsonConvert.SerializeObject(report.GetList(rootObject.EditionName, rootObject.SortID, rootObject.STypeID_, rootObject.ATypeID_, rootObject.CountNub, "1", rootObject.LoginID, rootObject.DbName));
        }

        /// <summary>
        /// Account detail ledger with the same "00001" default. In this argument list CountNub sits
        /// between BeginDate and EndDate, in the order GetDetailList expects.
        /// </summary>
        [WebMethod(Description="银行帐户明细帐功能"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetATypeDetailTotalReport(string BelratorValue)
        {
            GetATypeTotalDetailReportRootObject rootObject = (GetATypeTotalDetailReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetATypeTotalDetailReportRootObject));
            if (rootObject.ATypeID_.Trim() == "")
            {
                rootObject.ATypeID_ = "00001";
            }
            BLL.Interface.GetATypeTotalReport report = new BLL.Interface.GetATypeTotalReport();
            return JsonConvert.SerializeObject(report.GetDetailList(rootObject.EditionName, rootObject.BeginDate, rootObject.CountNub, rootObject.EndDate,rootObject.STypeID_, rootObject.ATypeID_, "1", rootObject.LoginID, rootObject.DbName));
        }

        /// <summary>
        /// Product sales report. Defaulting happens only when ClassLinear is exactly "0": a blank
        /// product id becomes "00000" with sort 0, and a given id gets sort 5. With any other
        /// ClassLinear value, PTypeID_ is passed unchanged and sortID stays 0.
        /// </summary>
        [WebMethod(Description="商品销售统计表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetPTypeSaleReport(string BelratorValue)
        {
            GetPTypeSaleReportRootObject rootObject = (GetPTypeSaleReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetPTypeSaleReportRootObject));
            int sortID = 0;
            if (rootObject.ClassLinear == "0")
            {
                if (rootObject.PTypeID_.Trim() == "")
                {
                    rootObject.PTypeID_ = "00000";
                }
                else
                {
                    sortID = 5;
                }
            }
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetList(rootObject, sortID));
        }

        /// <summary>
        /// Customer sales report. It uses the same ClassLinear-gated defaulting as the product
        /// report, but on BTypeID_, and is served by GetBTypeSaleReport.
        /// </summary>
        [WebMethod(Description="客户销售统计表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetBTypeSaleReport(string BelratorValue)
        {
            GetPTypeSaleReportRootObject rootObject = (GetPTypeSaleReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetPTypeSaleReportRootObject));
            int sortID = 0;
            if (rootObject.ClassLinear == "0")
            {
                if (rootObject.BTypeID_.Trim() == "")
                {
                    rootObject.BTypeID_ = "00000";
                }
                else
                {
                    sortID = 5;
                }
            }
            BLL.Interface.GetBTypeSaleReport report = new BLL.Interface.GetBTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetList(rootObject, sortID));
        }

        /// <summary>
        /// Warehouse sales report. KTypeID_ is defaulted regardless of ClassLinear, then
        /// GetStockList on the product sales class is called.
        /// </summary>
        [WebMethod(Description="仓库销售统计表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetStockSaleReport(string BelratorValue)
        {
            GetPTypeSaleReportRootObject rootObject = (GetPTypeSaleReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetPTypeSaleReportRootObject));
            int sortID = 0;
            if (rootObject.KTypeID_.Trim() == "")
            {
                rootObject.KTypeID_ = "00000";
            }
            else
            {
                sortID = 5;
            }
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetStockList(rootObject, sortID));
        }

        /// <summary>
        /// Sales detail report. Three literal "1" arguments, NotZreo and DTypeID_ are passed
        /// positionally to GetList, after CountNub and LoginID.
        /// </summary>
        [WebMethod(Description="销售明细报表"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetSaleDetailReport(string BelratorValue)
        {
            GetSaleDetailReportRootObject rootObject = (GetSaleDetailReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetSaleDetailReportRootObject));
            BLL.Interface.GetSaleDetailReport saleDetailReport = new BLL.Interface.GetSaleDetailReport();
            return JsonConvert.SerializeObject(saleDetailReport.GetList(rootObject.EditionName, rootObject.SortID, rootObject.STypeID_, rootObject.BeginDate, rootObject.EndDate, rootObject.KTypeID_, rootObject.PTypeID_, rootObject.ETypeID_, rootObject.BTypeID_, rootObject.CountNub, rootObject.LoginID, "1", "1", "1", rootObject.DbName, rootObject.NotZreo,rootObject.DTypeID_));
        }
        /// <summary>
        /// Historical sales. It uses the same request type as the detail report but calls GetlxList
        /// with two literal "1" arguments and without NotZreo or DTypeID_.
        /// </summary>
        [WebMethod(Description = "历销"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetSaleReport(string BelratorValue)
        {
            GetSaleDetailReportRootObject rootObject = (GetSaleDetailReportRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetSaleDetailReportRootObject));
            BLL.Interface.GetSaleDetailReport saleDetailReport = new BLL.Interface.GetSaleDetailReport();
            return JsonConvert.SerializeObject(saleDetailReport.GetlxList(rootObject.EditionName, rootObject.SortID, rootObject.STypeID_, rootObject.BeginDate, rootObject.EndDate, rootObject.KTypeID_, rootObject.PTypeID_, rootObject.ETypeID_, rootObject.BTypeID_, rootObject.CountNub, rootObject.LoginID, "1", "1", rootObject.DbName));
        }
        /// <summary>
        /// Apparel sales detail: the whole request object is passed together with three literal "1"
        /// arguments.
        /// </summary>
        [WebMethod(Description="服装商品销售数据"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetFZSaleDetailReport(string BelratorValue)
        {
            GetSaleDetailReportRootObject rootObject = (GetSaleDetailReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetSaleDetailReportRootObject));
            BLL.Interface.GetSaleDetailReport saleDetailReport = new BLL.Interface.GetSaleDetailReport();
            return JsonConvert.SerializeObject(saleDetailReport.GetFZSaleDetailReport(rootObject, "1", "1", "1"));
        }
        /// <summary>
        /// Apparel historical sales. Request fields go positionally to GetFZlxList, followed by
        /// three literal "1" arguments and the database name.
        /// </summary>
        [WebMethod(Description = "服装--历销"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetFZlxSaleDetailReport(string BelratorValue)
        {
            GetSaleDetailReportRootObject rootObject = (GetSaleDetailReportRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetSaleDetailReportRootObject));
            BLL.Interface.GetSaleDetailReport saleDetailReport = new BLL.Interface.GetSaleDetailReport();
            return JsonConvert.SerializeObject(saleDetailReport.GetFZlxList(rootObject.EditionName, rootObject.SortID, rootObject.STypeID_, rootObject.BeginDate, rootObject.EndDate, rootObject.KTypeID_, rootObject.PTypeID_, rootObject.ETypeID_, rootObject.BTypeID_, rootObject.CountNub, rootObject.LoginID, "1", "1", "1", rootObject.DbName));
        }
        /// <summary>
        /// Searches distribution request bills. Fifteen request fields, including the bill date
        /// range and a separate save-date range, are passed positionally.
        /// </summary>
        [WebMethod(Description="服装查询配货申请单"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string FZSearchFZGetBillCourse(string BelratorValue)
        {
            FZSearchFZGetBillCourseRootObject rootObject = (FZSearchFZGetBillCourseRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (FZSearchFZGetBillCourseRootObject));
            BLL.Interface.GetSaleDetailReport saleDetailReport = new BLL.Interface.GetSaleDetailReport();
            return JsonConvert.SerializeObject(saleDetailReport.GetFZFZGetBillCourse(rootObject.EditionName, rootObject.BeginDate, rootObject.EndDate, rootObject.State, rootObject.EtypeID_, rootObject.BillCode, rootObject.KtypeID_, rootObject.KtypeID2_, rootObject.PtypeID_, rootObject.SaveBeginDate, rootObject.SaveEnddate, rootObject.CountNub, rootObject.LoginID, rootObject.StypeID_, rootObject.DbName));
        }

        /// <summary>
        /// Lines of one distribution bill, selected by voucher code (Vchcode) and limited by
        /// CountNub.
        /// </summary>
        [WebMethod(Description="服装查询配货单验收查询明细接口"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string FZSearchFZGetBillCourseDetail(string BelratorValue)
        {
            GetFZFZGetBillCourseDetailRootObject rootObject = (GetFZFZGetBillCourseDetailRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetFZFZGetBillCourseDetailRootObject));
            BLL.Interface.GetSaleDetailReport saleDetailReport = new BLL.Interface.GetSaleDetailReport();
            return JsonConvert.SerializeObject(saleDetailReport.GetFZFZGetBillCourseDetail(rootObject.EditionName, rootObject.Vchcode, rootObject.CountNub, rootObject.DbName));
        }

        /// <summary>
        /// First of three business-history calls; it lists the bills that match the filters. The
        /// second call (GetBusinessBillReport) returns one bill's header and the third
        /// (GetBusinessBillListReport) its lines, both keyed by IsBusiness, BillTypeID and
        /// BillNumberID.
        /// </summary>
        [WebMethod(Description="经营历程状况报表OR业务草稿报表 第一部分--查询相关所有订单"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetBusinessInReport(string BelratorValue)
        {
            GetBusinessInReportRootObject rootObject = (GetBusinessInReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetBusinessInReportRootObject));
            BLL.Interface.GetBusinessInReport report = new BLL.Interface.GetBusinessInReport();
            return JsonConvert.SerializeObject(report.GetList(rootObject.EditionName, rootObject.SortID, rootObject.STypeID_, rootObject.IsBusiness, rootObject.BTypeID_, rootObject.ETypeID_, rootObject.ETypeID2_, rootObject.KTypeID_, rootObject.DTypeID_, rootObject.BillCode, rootObject.BillType, rootObject.Comment, rootObject.BeginDate, rootObject.EndDate, rootObject.JHBeginDate, rootObject.JHEndDate, rootObject.ZT, rootObject.DJTQ, rootObject.CountNub, rootObject.LoginID, rootObject.PTypeID_, rootObject.DbName));
        }

        /// <summary>
        /// Second part: returns the header of the bill identified by BillTypeID and BillNumberID.
        /// </summary>
        [WebMethod(Description="经营历程状况报表OR业务草稿报表 第二部分--根据类型ID和单据ID查表头"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetBusinessBillReport(string BelratorValue)
        {
            GetBusinessBillReportRootObject rootObject = (GetBusinessBillReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetBusinessBillReportRootObject));
            BLL.Interface.GetBusinessBillReport report = new BLL.Interface.GetBusinessBillReport();
            return JsonConvert.SerializeObject(report.GetList(rootObject.EditionName, rootObject.SortID, rootObject.IsBusiness, rootObject.BillTypeID, rootObject.BillNumberID, rootObject.DbName));
        }

        /// <summary>
        /// Third part: returns the lines of the same bill, with UsedType and CountNub passed along.
        /// </summary>
        [WebMethod(Description="经营历程状况报表OR业务草稿报表 第三部分---------根据类型ID和单据ID查表身"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetBusinessBillListReport(string BelratorValue)
        {
            GetBusinessBillListReportRootObject rootObject = (GetBusinessBillListReportRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetBusinessBillListReportRootObject));
            BLL.Interface.GetBusinessBillListReport report = new BLL.Interface.GetBusinessBillListReport();
            return JsonConvert.SerializeObject(report.GetList(rootObject.EditionName, rootObject.SortID, rootObject.UsedType, rootObject.IsBusiness, rootObject.BillTypeID, rootObject.BillNumberID, rootObject.CountNub, rootObject.DbName));
        }

        /// <summary>
        /// Image data package update. The request must carry Version "1" and the fixed code word,
        /// both compared after Trim; otherwise the reply is [{"Success":"-1"}] and the backend is
        /// not called. When both match, xiwamaxtime is passed with the database and edition names,
        /// and the backend's string is returned in the same one-element shape. A null Version or
        /// CodeWord throws at Trim, and nothing here catches it.
        /// </summary>
        [WebMethod(Description="商品图片数据包更新接口"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string UpdateRalmevelPicDatabase(string BelratorValue)
        {
            UpdateRalmevelDatabaseRootObject rootObject = (UpdateRalmevelDatabaseRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (UpdateRalmevelDatabaseRootObject));
            List<Successs> list = new List<Successs>();
            string item = "";
            if (rootObject.Version.Trim() != "1")
            {
                item = "-1";
                list.Add(new Successs { Success = item });
                return JsonConvert.SerializeObject(list);
            }
            if (rootObject.CodeWord.Trim() != "RalmevelWord")
            {
                item = "-1";
                list.Add(new Successs { Success = item });
                return JsonConvert.SerializeObject(list);
            }
            BLL.Interface.UpdateRalmevelDatabase database = new BLL.Interface.UpdateRalmevelDatabase();
            string str2 = "-1";
            str2 = database.UpdateRalmevelPicDatabases(rootObject.DbName, rootObject.EditionName,rootObject.xiwamaxtime);
            list.Add(new Successs { Success = str2 });
            return JsonConvert.SerializeObject(list);
        }

        /// <summary>
        /// Applies the same version and code-word gate as the image package update, then calls
        /// UpdateRalmevelDatabases without a time argument.
        /// </summary>
        [WebMethod(Description="数据包更新接口"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string UpdateRalmevelDatabase(string BelratorValue)
        {
            UpdateRalmevelDatabaseRootObject rootObject = (UpdateRalmevelDatabaseRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (UpdateRalmevelDatabaseRootObject));
            List<Successs> list = new List<Successs>();
            string item = "";
            if (rootObject.Version.Trim() != "1")
            {
                item = "-1";
                list.Add(new Successs { Success = item });
                return JsonConvert.SerializeObject(list);
            }
            if (rootObject.CodeWord.Trim() != "RalmevelWord")
            {
                item = "-1";
                list.Add(new Successs { Success = item });
                return JsonConvert.SerializeObject(list);
            }
            BLL.Interface.UpdateRalmevelDatabase database = new BLL.Interface.UpdateRalmevelDatabase();
            string str2 = "-1";
            str2 = database.UpdateRalmevelDatabases(rootObject.DbName, rootObject.EditionName);
            list.Add(new Successs { Success = str2 });
            return JsonConvert.SerializeObject(list);
        }

        /// <summary>
        /// Differential download. There is no version or code-word gate; the request goes straight
        /// to GetRalmevelCYDatabase.
        /// </summary>
        [WebMethod(Description="数据差异化下载"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string UpdateRalmevelCYDatabase(string BelratorValue)
        {
            UpdateRalmevelCYDatabaseRootObject rootObject = (UpdateRalmevelCYDatabaseRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (UpdateRalmevelCYDatabaseRootObject));
            BLL.Interface.UpdateRalmevelDatabase database = new BLL.Interface.UpdateRalmevelDatabase();
            return JsonConvert.SerializeObject(database.GetRalmevelCYDatabase(rootObject));
        }

        /// <summary>
        /// Returns the image data for one product id, with NubCount passed through.
        /// </summary>
        [WebMethod(Description="增加获取某个商品图片的接口"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetPTypeImage(string BelratorValue)
        {
            GetPTypeImageRootObject rootObject = (GetPTypeImageRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetPTypeImageRootObject));
            BLL.Interface.UpdateRalmevelDatabase database = new BLL.Interface.UpdateRalmevelDatabase();
            return JsonConvert.SerializeObject(database.GetPTypeImage(rootObject.DbName, rootObject.EditionName, rootObject.PtypeID_, rootObject.NubCount));
        }

        /// <summary>
        /// Returns the database package's build time. A wrong version or code word gives "-2",
        /// where the package update methods use "-1".
        /// </summary>
        [WebMethod(Description="获取DB包生成时间"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetDBtime(string BelratorValue)
        {
            GetDBtimeRootObject rootObject = (GetDBtimeRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetDBtimeRootObject));
            List<Successs> list = new List<Successs>();
            string times = string.Empty;
            if (rootObject.Version.Trim() != "1" || rootObject.CodeWord.Trim() != "RalmevelWord")
            {
                times = "-2";
                list.Add(new Successs { Success = times });
                return JsonConvert.SerializeObject(list);
            }
            else
            {
                BLL.Interface.GetDBtime dBtime = new BLL.Interface.GetDBtime();
                times = dBtime.GetTimes(rootObject.DbName);
                list.Add(new Successs { Success = times });
                return JsonConvert.SerializeObject(list);
            }
        }

        /// <summary>
        /// Account-set uniqueness check, delegated to UploadImageData.ZtUnique with the edition and
        /// database names.
        /// </summary>
        [WebMethod(Description="帐套唯一性"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string ZtUnique(string BelratorValue)
        {
            ZtUniqueRootObject rootObject = (ZtUniqueRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (ZtUniqueRootObject));
            BLL.Interface.UploadImageData data = new BLL.Interface.UploadImageData();
            return JsonConvert.SerializeObject(data.ZtUnique(rootObject.EditionName, rootObject.DbName));
        }

        /// <summary>
        /// Records a map sign-in. State "0" stores a sign record with LoadTime, State "1" stores a
        /// customer visit with BetweenTime, and both also create or advance a per-employee daily
        /// counter. Returns the bare text "true" only when both the record write and the counter
        /// step succeeded, and "false" otherwise. A wrong code word or an exception gives the JSON
        /// string "error", quotes included.
        /// </summary>
        [WebMethod(Description="百度地图签到"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string BaiduSign(string BelratorValue)
        {
            BaiduSignRootObject rootObject = (BaiduSignRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (BaiduSignRootObject));
            bool flag = false;
            bool flag2 = false;
            string str = "false";
            Belrator_Signing model = new Belrator_Signing();
            BLL.Interface.Belrator_Signing signing = new BLL.Interface.Belrator_Signing();
            Belrator_SignCount count = new Belrator_SignCount();
            // The request's edition name is replaced by a fixed value, so every BLL call below
            // uses that edition whatever the client sent.
            rootObject.EditionName = "HHIIOrTop101";
            string str2 = string.Empty;
            if (rootObject.CodeWord.Trim() != "RalmevelWord")
            {
                return JsonConvert.SerializeObject("error");
            }
            try
            {
                model.EmployeeID = rootObject.LoginID;
                model.EmployeeName = rootObject.LoginName;
                model.DepartmentID = rootObject.DepartmentID;
                model.DepartmentName = rootObject.DepartmentName;
                // OnLinetype "1" keeps the client's timestamp. Any other value stamps server time
                // as yyyy-MM-dd HH:mm:ss, a 19-character form that GetBaiduSign later compares
                // with substring(time,1,19).
                if (rootObject.OnLinetype == "1")
                {
                    model.Time = rootObject.Datetime;
                }
                else
                {
                    model.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                model.longitude = rootObject.Longitude;
                model.latitude = rootObject.Latitude;
                model.Address = rootObject.Address;
                model.Accuracy = rootObject.Accuracy;
                model.obligate = rootObject.IMEI;
                model.obligate1 = rootObject.Phonenub;
                model.QianType = rootObject.QianType;
                model.obligate2 = rootObject.Obligate;
                model.obligate3 = rootObject.Obligate1;
                model.Comment = rootObject.Comment;
                model.BtypeId = rootObject.BTypeID_;
                model.Lodeid = rootObject.LodeID;
                model.OnLinetype = rootObject.OnLinetype;

                // The first record of the day for this model gets zero mileage. Later records take
                // distance and day mileage from GetDistanceAndDayMileage, whose array must have at
                // least two elements.
                if (!signing.TodayExists(rootObject.EditionName, rootObject.DbName, model))
                {
                    model.Mileage = "0";
                    model.DayMileage = "0";
                }
                else
                {
                    string[] distanceAndDayMileage = signing.GetDistanceAndDayMileage(rootObject.EditionName, rootObject.DbName, model);
                    model.Mileage = distanceAndDayMileage[0].ToString();
                    model.DayMileage = distanceAndDayMileage[1].ToString();
                }
                //根据签到签退关系计算出时间
                if (rootObject.State == "0")
                {
                    // For check-in records, QianType "0" gets LoadTime "0". QianType "1" gets a
                    // computed LoadTime only when TodayendtimeExists finds an earlier end time,
                    // and "0" otherwise. Other QianType values leave LoadTime unset. The record
                    // counts as written when BelratorSigningAdd returns more than zero.
                    if (model.QianType == "0")
                    {
                        model.LoadTime = "0";
                    }
                    else if (model.QianType == "1")
                    {
                        if (!signing.TodayendtimeExists(rootObject.EditionName, rootObject.DbName, model))
                        {
                            model.LoadTime = "0";
                        }
                        else
                        {
                            model.LoadTime = signing.GetLoadTime(rootObject.EditionName, rootObject.DbName, model);
                        }
                    }
                    flag = (signing.BelratorSigningAdd(rootObject.EditionName, rootObject.DbName, model) > 0);
                }
                if (rootObject.State == "1")
                {
                    // Visit records handle BetweenTime the same way, based on TodayExists. They
                    // are stored with AddBtypeSign, whose boolean becomes flag.
                    if (model.QianType == "0")
                    {
                        model.BetweenTime = "0";
                    }
                    else if (model.QianType == "1")
                    {
                        if (!signing.TodayExists(rootObject.EditionName, rootObject.DbName, model))
                        {
                            model.BetweenTime = "0";
                        }
                        else
                        {
                            model.BetweenTime = signing.GetBetweenTime(rootObject.EditionName, rootObject.DbName, model);
                        }
                    }

                    flag = signing.AddBtypeSign(rootObject.EditionName, rootObject.DbName, rootObject.LoginID, rootObject.BTypeID_, model.BetweenTime,rootObject.Address);
                }
                // The daily counter is keyed by employee and today's server date (yyyy-MM-dd),
                // regardless of which timestamp the record above used.
                count.EmployeeID = rootObject.LoginID;
                count.EmployeeName = rootObject.LoginName;
                count.DepartmentID = rootObject.DepartmentID;
                count.DepartmentName = rootObject.DepartmentName;
                count.Time = DateTime.Now.ToString("yyyy-MM-dd");
                // Counter rules: no row yet means insert with obligate "1". An existing row with
                // State other than "1" gets GetMaxId + 1, so 3 becomes "4". An existing row with
                // State "1" is left alone and counts as success. Visits therefore never advance an
                // existing counter, but the first visit of the day still creates it with "1".
                if (!signing.BelratorSignCountExists(rootObject.EditionName, rootObject.DbName, count))
                {
                    count.obligate = "1";
                    flag2 = (signing.Belrator_SignCountAdd(rootObject.EditionName, rootObject.DbName, count) > 0);

                }
                else
                {
                    if (rootObject.State != "1")
                    {
                        string strPDAQty = (signing.GetMaxId(rootObject.EditionName, rootObject.DbName, count.EmployeeID, count.Time, "obligate") + 1).ToString();
                        flag2 = signing.BelratorSignCountUpdate(rootObject.EditionName, rootObject.DbName, count.EmployeeID, count.Time, strPDAQty);
                    }
                    else
                    {
                        flag2 = true;
                    }
                }
                // A State other than "0" or "1" leaves flag false, so the reply is "false" even
                // though the counter may have been created or advanced.
                if (flag2 && flag)
                {
                    str = "true";
                }
                else
                {
                    str = "false";
                }
            }
            catch (Exception)
            {
                return JsonConvert.SerializeObject("error");
            }
            // str is returned without serialization, unlike the "error" replies, so success is the
            // plain text true and not a JSON string.
            return str;
        }

        /// <summary>
        /// Lists sign records between BeginDate and EndDate, optionally for one employee. The
        /// filter is SQL text passed to BelratorSigningGetList. Single quotes in each value are
        /// doubled so the value stays inside its quoted literal, for example a'b becomes a''b, and
        /// null dates become empty strings. The first 19 characters of each time are compared as
        /// strings, which orders correctly for values in the fixed-width form BaiduSign writes.
        /// </summary>
        [WebMethod(Description="获取百度地图签到"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetBaiduSign(string BelratorValue)
        {
            GetBaiduSignRootObject rootObject = (GetBaiduSignRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetBaiduSignRootObject));
            BLL.Interface.Belrator_Signing signing = new BLL.Interface.Belrator_Signing();
            string sWhere = string.Empty;
            sWhere = " substring(time,1,19)>='" + (rootObject.BeginDate ?? "").Replace("'", "''") + "' and substring(time,1,19)<='" + (rootObject.EndDate ?? "").Replace("'", "''") + "' ";
            // An empty LoginID means all employees. A null LoginID throws at Length, and this
            // method has no try block.
            if (rootObject.LoginID.Length != 0)
            {
                sWhere = sWhere + " and EmployeeID='" + rootObject.LoginID.Replace("'", "''") + "' ";
            }
            return JsonConvert.SerializeObject(signing.BelratorSigningGetList(rootObject.EditionName, rootObject.DbName, sWhere));
        }

        /// <summary>
        /// Price tracking for a product, customer and branch, limited by CountNub.
        /// </summary>
        [WebMethod(Description="价格跟踪"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetPriceTrackOnLine(string BelratorValue)
        {
            GetPriceTrackOnLineRootObject rootObject = (GetPriceTrackOnLineRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetPriceTrackOnLineRootObject));
            BLL.Interface.GetPriceTrack track = new BLL.Interface.GetPriceTrack();
            return JsonConvert.SerializeObject(track.GetPriceTrackOnLine(rootObject.DbName, rootObject.EditionName, rootObject.PTypeID_, rootObject.BTypeID_, rootObject.STypeID_, rootObject.CountNub));
        }

        /// <summary>
        /// VIP points query; the whole request goes to GetVipCard.GetList.
        /// </summary>
        [WebMethod(Description="会员积分查询"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetVipCard(string BelratorValue)
        {
            GetVipCardRootObject rootObject = (GetVipCardRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (GetVipCardRootObject));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.GetList(rootObject));
        }

        /// <summary>
        /// Adds a customer with up to three base64 photos. Each non-null, non-empty image is
        /// decoded and saved as JPEG under UserData/KeHu, named after the trimmed full name,
        /// today's date as yyyyMMdd, and "01", "02" or "03". Those relative paths go to AddBtype.
        /// An exception while handling images is swallowed, so the customer is still added with
        /// whichever paths were assigned before the failure. AddBtype's string is returned without
        /// serialization.
        /// </summary>
        [WebMethod(Description="客户基本信息新增"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string AddNewBtype(string BelratorValue)
        {
            AddNewBtypeRootObject rootObject = (AddNewBtypeRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (AddNewBtypeRootObject));
            string str6 = "";
            string str7 = "";
            string str8 = "";
            BLL.Interface.AddBtypeBLL btypeBLL = new BLL.Interface.AddBtypeBLL();
            string msgType;
            try
            {
                int num = 0;
                if ((rootObject.Image1 != "") && (rootObject.Image1 != null))
                {
                    // Invalid base64 makes FromBase64String throw FormatException, and bytes that
                    // are not an image make Image.FromStream throw ArgumentException; both end in
                    // the empty catch below.
                    byte[] buffer = Convert.FromBase64String(rootObject.Image1);
                    MemoryStream stream = new MemoryStream(buffer);
                    Bitmap bitmap = (Bitmap)Image.FromStream(stream);
                    // The folder is created on demand. CreateDirectory also creates a missing
                    // UserData parent.
                    string str9 = HttpRuntime.AppDomainAppPath + @"UserData\KeHu";
                    if (!Directory.Exists(str9))
                    {
                        Directory.CreateDirectory(str9);
                    }
                    num++;
                    string filename = HttpRuntime.AppDomainAppPath + @"UserData//KeHu//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";
                    // Example: FullName "Shop" gives UserData/KeHu/Shop, eight date digits and
                    // 01.jpg. The same name on the same day maps to the same file, so a later
                    // upload replaces the earlier image.
                    str6 = "UserData/KeHu/" + btypeBLL.Trim(rootObject.FullName) + DateTime.Now.ToString("yyyy-MM-dd").Replace("-", "").Replace(":", "").Replace(" ", "") + "01.jpg";
                    // MapPath turns the relative path into a physical one, and Bitmap.Save writes
                    // it as JPEG.
                    bitmap.Save(HttpContext.Current.Server.MapPath(str6), ImageFormat.Jpeg);
                    bitmap.Dispose();
                }
                // The second and third images go through the same steps, with suffixes 02 and 03.
                if ((rootObject.Image2 != "") && (rootObject.Image2 != null))
                {
                    byte[] buffer2 = Convert.FromBase64String(rootObject.Image2);
                    MemoryStream stream2 = new MemoryStream(buffer2);
                    Bitmap bitmap2 = (Bitmap)Image.FromStream(stream2);
                    string str10 = HttpRuntime.AppDomainAppPath + @"UserData\KeHu";
                    num++;
                    if (!Directory.Exists(str10))
                    {
                        Directory.CreateDirectory(str10);
                    }
                    string str11 = HttpRuntime.AppDomainAppPath + @"UserData//KeHu//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";
                    str7 = "UserData/KeHu/" + btypeBLL.Trim(rootObject.FullName) + DateTime.Now.ToString("yyyy-MM-dd").Replace("-", "").Replace(":", "").Replace(" ", "") + "02.jpg";
                    bitmap2.Save(HttpContext.Current.Server.MapPath(str7), ImageFormat.Jpeg);
                    bitmap2.Dispose();
                }
                if ((rootObject.Image3 != "") && (rootObject.Image3 != null))
                {
                    byte[] buffer3 = Convert.FromBase64String(rootObject.Image3);
                    MemoryStream stream3 = new MemoryStream(buffer3);
                    Bitmap bitmap3 = (Bitmap)Image.FromStream(stream3);
                    string str12 = HttpRuntime.AppDomainAppPath + @"UserData\KeHu";
                    if (!Directory.Exists(str12))
                    {
                        Directory.CreateDirectory(str12);
                    }
                    num++;
                    string str13 = HttpRuntime.AppDomainAppPath + @"UserData//KeHu//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";
                    str8 = "UserData/KeHu/" + btypeBLL.Trim(rootObject.FullName) + DateTime.Now.ToString("yyyy-MM-dd").Replace("-", "").Replace(":", "").Replace(" ", "") + "03.jpg";
                    bitmap3.Save(HttpContext.Current.Server.MapPath(str8), ImageFormat.Jpeg);
                    bitmap3.Dispose();
                }
            }
            catch
            {
            }
            msgType = "-1";
            // AddBtype receives the three paths, each empty when its image was absent or failed
            // before assignment. Location, route and price fields follow in positional order.
            msgType = btypeBLL.AddBtype(rootObject.DbName, rootObject.EditionName, rootObject.Parid, rootObject.UserCode, rootObject.FullName, rootObject.TelAndAddress, rootObject.LinkMan1, rootObject.LinkMobile1, rootObject.LinkTel1, rootObject.LinkComment1, rootObject.PriceType, rootObject.ETypeID, rootObject.UpdateReason, str6, str7, str8, rootObject.Longitude, rootObject.Latitude, rootObject.Distance, rootObject.LineID, rootObject.LoginID, rootObject.GatherBTypeID,rootObject.NamePY,rootObject.STypeID);
            return msgType;
        }

        /// <summary>
        /// Submits a customer's old and new address with up to three photos, named as in
        /// AddNewBtype but from BTypeName. An image is skipped only when it is exactly "", so a
        /// null image reaches Convert.FromBase64String and throws ArgumentNullException. There is
        /// no try block, so decoding or saving errors leave the web method as exceptions.
        /// UploadData's boolean is returned directly.
        /// </summary>
        [WebMethod(Description="提交客户新旧地址"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public bool UploadBtypeAddress(string BelratorValue)
        {
            BLL.Interface.AddBtypeBLL btypeBLL = new BLL.Interface.AddBtypeBLL();
            UploadBtypeDataRootObject rootObject = (UploadBtypeDataRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (UploadBtypeDataRootObject));
            bool flag = false;
            string str = "";
            string str2 = "";
            string str3 = "";
            if (rootObject.Image1 != "")
            {
                byte[] buffer = Convert.FromBase64String(rootObject.Image1);
                MemoryStream stream = new MemoryStream(buffer);
                Bitmap bitmap = (Bitmap)Image.FromStream(stream);
                string str4 = HttpRuntime.AppDomainAppPath + @"UserData\KeHu";
                if (!Directory.Exists(str4))
                {
                    Directory.CreateDirectory(str4);
                }
                string filename = HttpRuntime.AppDomainAppPath + @"UserData//KeHu//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";
                str = "UserData/KeHu/" + btypeBLL.Trim(rootObject.BTypeName) + DateTime.Now.ToString("yyyy-MM-dd").Replace("-", "").Replace(":", "").Replace(" ", "") + "01.jpg";
                bitmap.Save(HttpContext.Current.Server.MapPath(str), ImageFormat.Jpeg);
                bitmap.Dispose();
            }
            if (rootObject.Image2 != "")
            {
                byte[] buffer2 = Convert.FromBase64String(rootObject.Image2);
                MemoryStream stream2 = new MemoryStream(buffer2);
                Bitmap bitmap2 = (Bitmap) Image.FromStream(stream2);
                string str5 = HttpRuntime.AppDomainAppPath + @"UserData\KeHu";
                if (!Directory.Exists(str5))
                {
                    Directory.CreateDirectory(str5);
                }
                string str6 = HttpRuntime.AppDomainAppPath + @"UserData//KeHu//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";
                str2 = "UserData/KeHu/" + btypeBLL.Trim(rootObject.BTypeName) + DateTime.Now.ToString("yyyy-MM-dd").Replace("-", "").Replace(":", "").Replace(" ", "") + "02.jpg";
                bitmap2.Save(HttpContext.Current.Server.MapPath(str2), ImageFormat.Jpeg);
                bitmap2.Dispose();
            }
            if (rootObject.Image3 != "")
            {
                byte[] buffer3 = Convert.FromBase64String(rootObject.Image3);
                MemoryStream stream3 = new MemoryStream(buffer3);
                Bitmap bitmap3 = (Bitmap) Image.FromStream(stream3);
                string str7 = HttpRuntime.AppDomainAppPath + @"UserData\KeHu";
                if (!Directory.Exists(str7))
                {
                    Directory.CreateDirectory(str7);
                }
                string str8 = HttpRuntime.AppDomainAppPath + @"UserData//KeHu//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";
                str3 = "UserData/KeHu/" + btypeBLL.Trim(rootObject.BTypeName) + DateTime.Now.ToString("yyyy-MM-dd").Replace("-", "").Replace(":", "").Replace(" ", "") + "03.jpg";
                bitmap3.Save(HttpContext.Current.Server.MapPath(str3), ImageFormat.Jpeg);
                bitmap3.Dispose();
            }
            // The second argument is an empty string. The remaining fields are passed
            // positionally, ending with the new and old price types.
            flag = btypeBLL.UploadData(rootObject.DbName, "", rootObject.BTypeID_, rootObject.LoginID, rootObject.OldAddress, rootObject.NewAddress, rootObject.UpdateReason, rootObject.Person, rootObject.Mobile, str, str2, str3, rootObject.Longitude, rootObject.Latitude, rootObject.Distance, rootObject.LineID, rootObject.BTypeName, rootObject.Phone, rootObject.priceType, rootObject.oldPriceType);
            return flag;
        }
        /// <summary>
        /// Apparel variant of the address update. It handles no images, and FzUploadData's string
        /// result is returned without serialization.
        /// </summary>
        [WebMethod(Description = "提交客户新旧地址"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string FZUploadBtypeAddress(string BelratorValue)
        {
            BLL.Interface.AddBtypeBLL btypeBLL = new BLL.Interface.AddBtypeBLL();
            FZUploadBtypeDataRootObject rootObject = (FZUploadBtypeDataRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(FZUploadBtypeDataRootObject));
            string msgType = btypeBLL.FzUploadData(rootObject.DbName, rootObject.EditionName, rootObject.BTypeID_, rootObject.LoginID, rootObject.Address, rootObject.Person, rootObject.Mobile, rootObject.BTypeName, rootObject.Phone, rootObject.Comment, rootObject.PriceTypeid, rootObject.UserCode, rootObject.NamePY, rootObject.STypeID);
            return msgType;
        }
        /// <summary>
        /// Today's business figures for apparel editions, for a branch, a date range, a Type and a
        /// login.
        /// </summary>
        [WebMethod(Description = "服装今日在线报表--经营报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string TodayDataaFZ(string BelratorValue)
        {
            fzTodayDataaRootObject rootObject = (fzTodayDataaRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(fzTodayDataaRootObject));
            BLL.Interface.TodayData data = new BLL.Interface.TodayData();
            return JsonConvert.SerializeObject(data.GetListFZ(rootObject.DbName, rootObject.EditionName, rootObject.STypeID_, rootObject.BeginDate, rootObject.EndDate, rootObject.Type, rootObject.LoginID));
        }
        /// <summary>
        /// Checks a login against the database and builds the JSON reply by hand. bool.ToString()
        /// gives "True" or "False", so the reply reads {"success":"True"} or {"success":"False"}.
        /// </summary>
        [WebMethod(Description="登录--在线验证"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string Login(string BelratorValue)
        {
            LoginRootObject rootObject = (LoginRootObject) JsonConvert.DeserializeObject(BelratorValue, typeof (LoginRootObject));
            BLL.Interface.LoginIF fif = new BLL.Interface.LoginIF();
            bool bResult = fif.GetLogin(rootObject.DbName, rootObject.LoginID, rootObject.PassWord);
            return ("{\"success\":\"" + bResult.ToString() + "\"}");
        }

        /// <summary>
        /// Expense report filtered by branch, dates, employee and account, limited by CountNub.
        /// </summary>
        [WebMethod(Description = "费用报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetCostReport(string BelratorValue)
        {
            GetCostReportRootObject rootObject = (GetCostReportRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetCostReportRootObject));
            BLL.Interface.GetCostReport report = new BLL.Interface.GetCostReport();
            return JsonConvert.SerializeObject(report.GetList(rootObject.DbName, rootObject.EditionName, rootObject.STypeID_, rootObject.BeginDate, rootObject.EndDate, rootObject.ETypeID_, rootObject.ATypeID_, rootObject.CountNub, rootObject.LoginID));
        }

        /// <summary>
        /// Binds a push device: updates the binding when ExistsPigeon finds one and adds it
        /// otherwise, then returns the result of whichever call ran, serialized.
        /// </summary>
        [WebMethod(Description="推送设备绑定"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string Pigeon(string BelratorValue)
        {
            ReqJsonPigeon rootObject = (ReqJsonPigeon) JsonConvert.DeserializeObject(BelratorValue, typeof (ReqJsonPigeon));
            BLL.Interface.Pigeon pigeon = new BLL.Interface.Pigeon();
            if (pigeon.ExistsPigeon(rootObject))
            {
                return JsonConvert.SerializeObject(pigeon.UpdatePigeon(rootObject));
            }
            return JsonConvert.SerializeObject(pigeon.AddPigeon(rootObject));
        }

        /// <summary>
        /// Adds products. The raw BelratorValue string goes to InsertPtype.GetList without being
        /// deserialized here, and the database name comes from its own parameter. Any exception
        /// returns the JSON string "error".
        /// </summary>
        [WebMethod(Description = "新增商品信息"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string InsertPtype(string DBname, string BelratorValue, string CodeWord)
        {
            try
            {
                BLL.Interface.InsertPtype insertPtype = new BLL.Interface.InsertPtype();
                return JsonConvert.SerializeObject(insertPtype.GetList(DBname, BelratorValue));
            }
            catch (Exception)
            {
                return JsonConvert.SerializeObject("error");
            }
        }

        /// <summary>
        /// Apparel product update with the same shape as InsertPtype, calling UpdatePtypeFZ
        /// instead.
        /// </summary>
        [WebMethod(Description = "修改商品信息 服装"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string FZUpdatePtype(string DBname, string BelratorValue, string CodeWord)
        {
            try
            {
                BLL.Interface.InsertPtype insertPtype = new BLL.Interface.InsertPtype();
                return JsonConvert.SerializeObject(insertPtype.UpdatePtypeFZ(DBname, BelratorValue));
            }
            catch (Exception)
            {
                return JsonConvert.SerializeObject("error");
            }
        }
        /// <summary>
        /// Changes a login's password. UpdatePassword's status string is returned without JSON
        /// serialization, and nothing here catches a deserialization failure.
        /// </summary>
        [WebMethod(Description = "修改密码"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string LogUpdatePwd(string BelratorValue)
        {
            LogUpdatePwdRootObject rootObject = (LogUpdatePwdRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(LogUpdatePwdRootObject));
            BLL.Interface.LoginIF fif = new BLL.Interface.LoginIF();
            string status=fif.UpdatePassword(rootObject.DbName, rootObject.LoginID, rootObject.OldPassWord, rootObject.NewPassWord);
            return status;
        }

        /// <summary>
        /// Reverse-geocodes a coordinate with the Baidu geocoder. The base address comes from the
        /// GeocoderUrl app setting when present, and latitude comes before longitude in the
        /// location parameter. The reply is XML: a status other than "0" gives error 1, no
        /// formatted_address element gives error 3, and any exception (network, bad XML, missing
        /// status node) gives error 2.
        /// </summary>
        [WebMethod(Description="测试--根据经纬度获取地址"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetAddress(string lng, string lat)
        {
            try
            {
                string requestUri = (System.Configuration.ConfigurationManager.AppSettings["GeocoderUrl"] ?? "http://api.map.baidu.com/geocoder/v2/") + "?ak=YOUR_BAIDU_AK&callback=renderReverse&location=" + lat + "," + lng + "&output=xml&pois=1";
                WebRequest request = WebRequest.Create(requestUri);
                request.Method = "POST";
                // The POST body is the InnerXml of an empty XmlDocument, which is an empty string,
                // so zero bytes are written and the request data travels only in the query string.
                XmlDocument document = new XmlDocument();
                string xml = document.InnerXml;
                byte[] bytes = Encoding.Default.GetBytes(xml);
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();
                WebResponse response = request.GetResponse();
                requestStream = response.GetResponseStream();
                // The response is read as UTF-8, whatever charset the response declares.
                StreamReader reader2 = new StreamReader(requestStream, Encoding.GetEncoding("utf-8"));
                string str3 = reader2.ReadToEnd();
                XmlDocument document2 = new XmlDocument();
                document2.LoadXml(str3);
                string innerText = document2.DocumentElement.SelectSingleNode("status").InnerText;
                if (innerText != "0")
                {
                    return "未获取到位置信息,错误码1";
                }

                XmlNodeList elementsByTagName = document2.DocumentElement.GetElementsByTagName("formatted_address");
                if (elementsByTagName.Count > 0)
                {
                    return elementsByTagName[0].InnerText;
                }
                return "未获取到位置信息,错误码3";
            }
            catch (Exception)
            {
                return "未获取到位置信息,错误码2";
            }
        }

        /// <summary>
        /// Echo method: returns the argument wrapped in a fixed sentence.
        /// </summary>
        [WebMethod(Description="测试"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string text(string aa)
        {
            return ("this is " + aa + " test");
        }

        /// <summary>
        /// Returns TestVersion.GetList's string for the database name, without serialization.
        /// </summary>
        [WebMethod(Description="检测版本"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string TestVersion(string DbName)
        {
            BLL.Interface.TestVersion version = new BLL.Interface.TestVersion();

            return version.GetList(DbName);
        }

        /// <summary>
        /// Lists account sets and picks the data source from the deployment folders. slot is the
        /// last folder of the application root (~/), and slot2 the last folder of the site root
        /// (/). Example: an application at ...\Site\App on a site at ...\Site gives "App" and
        /// "Site"; they differ, so GetListvirtualData("App") is used. When the application is the
        /// site itself, both names match and GetListData is used. A folder name containing the
        /// marker text goes to GetListData directly.
        /// </summary>
        [WebMethod(Description="读取账套"), ScriptMethod(ResponseFormat=ResponseFormat.Json)]
        public string GetZTData(string CodeWord)
        {
            BLL.Interface.NewTestZT newt = new BLL.Interface.NewTestZT();
            // TrimEnd removes the trailing backslash that MapPath returns for a folder. Without
            // it, LastIndexOf would find that final backslash and Substring would return an empty
            // name.
            string file1 = HttpContext.Current.Server.MapPath("~/").TrimEnd(new char[] { '\\' });
            string file2 = HttpContext.Current.Server.MapPath("/").TrimEnd(new char[] { '\\' });
            int index = file1.LastIndexOf(@"\");
            int index2 = file2.LastIndexOf(@"\");
            string slot = file1.Substring(index + 1);
            string slot2 = file2.Substring(index2 + 1);

            if (slot.Contains("管家婆果易"))
            {
                return JsonConvert.SerializeObject(newt.GetListData());
            }
            else
            {

                // The names are compared after ToUpper and Trim, so folders that differ only in
                // case or surrounding spaces count as the same.
                if (slot.ToUpper().Trim() != slot2.ToUpper().Trim())
                {
                    return JsonConvert.SerializeObject(newt.GetListvirtualData(slot));
                }
                return JsonConvert.SerializeObject(newt.GetListData());
            }
        }

        [WebMethod(Description = "检测账套"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public bool TestZT(string ZTCode, string DbName)
        {
            // Both inputs go through FilterVal before use. Apart from that, the folder comparison
            // matches GetZTData, but the marker text tested below is a different one.
            ZTCode = FilterVal(ZTCode);
            DbName = FilterVal(DbName);
            BLL.Interface.NewTestZT newt = new BLL.Interface.NewTestZT();
            string file1 = HttpContext.Current.Server.MapPath("~/").TrimEnd(new char[] { '\\' });
            string file2 = HttpContext.Current.Server.MapPath("/").TrimEnd(new char[] { '\\' });
            int index = file1.LastIndexOf(@"\");
            int index2 = file2.LastIndexOf(@"\");
            string slot = file1.Substring(index + 1);
            string slot2 = file2.Substring(index2 + 1);

            // With the marker text present, the plain GetList check is used directly; otherwise a
            // mismatch between application and site folder selects GetListvirytual with the
            // application folder name.
            if (slot.Contains("管家婆物联通"))
            {
                return newt.GetList(ZTCode);
            }
            else
            {

                if (slot.ToUpper().Trim() != slot2.ToUpper().Trim())
                {
                    return newt.GetListvirytual(ZTCode, slot);
                }
                return newt.GetList(ZTCode);
            }
        }

        /// <summary>
        /// Registers a device for a login and turns the registration code into a status word. A
        /// wrong code word answers ServerFail at once. The same folder comparison as GetZTData
        /// chooses between Register and the virtual Registerstring. Every reply has Success "1",
        /// and only ResData carries the outcome.
        /// </summary>
        [WebMethod(Description = "检测手机"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string PhoneChecked(string BelratorValue)
        {
            string ReValue = "";
            ResponseJson ResData;
            try
            {
                PhoneCheckedRootObject rootObject = (PhoneCheckedRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(PhoneCheckedRootObject));
                if (rootObject.CodeWord.Trim() != "RalmevelWord")
                {
                    return JsonConvert.SerializeObject(new ResponseJson { Success = "1", ResData = "ServerFail" });  //验证失败
                }

                // Fallback when there is no HttpContext: both names come from the application
                // path, so slot equals slot2 and the non-virtual branch runs.
                string file = System.Web.HttpRuntime.AppDomainAppPath.TrimEnd(new char[] { '\\' });
                string file2 = System.Web.HttpRuntime.AppDomainAppPath.TrimEnd(new char[] { '\\' });
                HttpContext context = HttpContext.Current;
                if (context != null)
                {

                    file = context.Server.MapPath("~/").TrimEnd(new char[] { '\\' });
                    file2 = context.Server.MapPath("/").TrimEnd(new char[] { '\\' });
                }
                int index = file.LastIndexOf(@"\");
                int index2 = file2.LastIndexOf(@"\");
                string slot = file.Substring(index + 1);
                string slot2 = file2.Substring(index2 + 1);
                if (slot.Contains("管家婆物联通"))
                {
                    BLL.Interface.NEWBelrator_Data data = new BLL.Interface.NEWBelrator_Data();
                    ReValue = data.Register(rootObject.DbName, rootObject.DeviceID, rootObject.LoginID, rootObject.LoginName);
                }
                else
                {

                    if (slot.ToUpper().Trim() != slot2.ToUpper().Trim())
                    {
                        BLL.Interface.NEWBelrator_VirtualData newData = new BLL.Interface.NEWBelrator_VirtualData();
                        ReValue = newData.Registerstring(rootObject.DbName, rootObject.DeviceID, rootObject.LoginID, rootObject.LoginName, slot);
                    }
                    else
                    {
                        BLL.Interface.NEWBelrator_Data data = new BLL.Interface.NEWBelrator_Data();
                        ReValue = data.Register(rootObject.DbName, rootObject.DeviceID, rootObject.LoginID, rootObject.LoginName);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including a malformed request, is reported as code 003, which
                // maps to ServerFail.
                ReValue = "错误代码003";  //验证失败

            }
            // The codes ending 002, 001, 003, 005 and 006 become Success, ServerExpire,
            // ServerFail, MoreThanUserNum and DeviceLeave. Any other returned string leaves
            // ResData unset, and it serializes as null.
            ResData = new ResponseJson { Success = "1" };
            switch (ReValue)
            {
                case "错误代码002":
                    ResData.ResData = "Success"; break; //验证成功
                case "错误代码001":
                    ResData.ResData = "ServerExpire"; break;
                case "错误代码003":
                    ResData.ResData = "ServerFail"; break;
                case "错误代码005":
                    ResData.ResData = "MoreThanUserNum"; break; //超限 
                case "错误代码006":
                    ResData.ResData = "DeviceLeave"; break; //设备未分配证书
            }
            return JsonConvert.SerializeObject(ResData);
        }

        /// <summary>
        /// Tells whether filePath resolves to a location under baseFolder. Both paths go through
        /// Path.GetFullPath, which resolves ".." segments. The base gets exactly one trailing
        /// separator, so a sibling folder with a longer name does not match: with base ...\KaoQin,
        /// ...\KaoQin\a.jpg is inside but ...\KaoQinOld\a.jpg is not. Case is ignored, and the base
        /// folder itself, without a file name, does not count as inside.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string filePath)
        {
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a hexadecimal id from a new Guid: its 16 bytes, each plus one, are multiplied
        /// into a long, the current tick count is subtracted, and the result is formatted with
        /// {0:x}.
        /// </summary>
        private string GenerateId()
        {
            long uniqueId = 1;
            byte[] buff = Guid.NewGuid().ToByteArray();
            foreach (byte b in buff)
            {

                // Each factor lies between 1 and 256, so the product can reach 2^128. C#
                // arithmetic is unchecked by default, so it wraps modulo 2^64 instead of throwing.
                uniqueId *= (b + 1);
            }

            // A negative difference prints as its 64-bit two's complement, which is 16 hex digits
            // whose first digit is between 8 and f. A positive result prints without leading
            // zeros.
            return string.Format("{0:x}", uniqueId - DateTime.Now.Ticks);
        }

        /// <summary>
        /// Product images for one product. The edition name sent to the backend is a fixed value,
        /// not the request's.
        /// </summary>
        [WebMethod(Description = "获取商品图片"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPtypeImages(string BelratorValue)
        {
            GetPtypeImagesRootObject rootObject = (GetPtypeImagesRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetPtypeImagesRootObject));
            BLL.Interface.Belrator_PtypeImageBLL belrator_PtypeImage = new BLL.Interface.Belrator_PtypeImageBLL();
            return JsonConvert.SerializeObject(belrator_PtypeImage.GetPtypeImages(rootObject.DbName, "HHIIOrTop101", rootObject.CountNub, rootObject.PTypeID_));
        }

        /// <summary>
        /// Apparel stock-count preparation for a warehouse, passing the request's Time.
        /// </summary>
        [WebMethod(Description = "服装盘点准备"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string StockPDState(string BelratorValue)
        {
            StockPDStateRootObject rootObject = (StockPDStateRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(StockPDStateRootObject));
            BLL.Interface.GetStockPDState getStock = new BLL.Interface.GetStockPDState();
            return JsonConvert.SerializeObject(getStock.StockPDState(rootObject.DbName, rootObject.EditionName, rootObject.KTypeID_, rootObject.Time));
        }

        /// <summary>
        /// Reply element for the upload methods; it serializes as {"ReturnValues":"SUC"}, with
        /// "FAI" or a message in place of "SUC" in the other cases.
        /// </summary>
        public class ReturnValue
        {
            public string ReturnValues { get; set; }
        }

        /// <summary>
        /// Reply type for GetDateTime; it serializes as {"DateTime":"..."} with the formatted
        /// server time as a string.
        /// </summary>
        public class ServerTime
        {
            public string DateTime { get; set; }
        }

        /// <summary>
        /// Adds a VIP card. Database and edition names come from separate parameters, and only
        /// BelratorValue is deserialized, into InsertVip.
        /// </summary>
        [WebMethod(Description = "新增会员卡"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string InsertVipCard(string DbName, string EditionName, string BelratorValue, string CodeWord)
        {
            BLL.Interface.InsertVipCardBLL insertvip = new BLL.Interface.InsertVipCardBLL();
            InsertVip inser = (InsertVip)JsonConvert.DeserializeObject(BelratorValue, typeof(InsertVip));
          
            return JsonConvert.SerializeObject(insertvip.InsertVipCard(DbName,EditionName,inser));
        }
        /// <summary>
        /// Creates a VIP recharge bill from the card number, employee, branch, payment account,
        /// amount, preferential amount, comment, login and bill code, passed positionally.
        /// </summary>
        [WebMethod(Description = "会员的充值单")]
        public string VipCardRecharge(string BelratorValue)
        {
            VipCardRechargeoObject rootObject = (VipCardRechargeoObject)JsonConvert.DeserializeObject(BelratorValue, typeof(VipCardRechargeoObject));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.VipCardRecharge(rootObject.DbName,rootObject.EditionName,rootObject.CardNO, rootObject.ETypeID_, rootObject.STypeID_, rootObject.PayAtypeID_, rootObject.PayMoney, rootObject.Preferential, rootObject.Comment,rootObject.LoginID,rootObject.BillCode));
        }

        /// <summary>
        /// Recharge history for a card between StartDate and EndDate, limited by CountNub.
        /// </summary>
        [WebMethod(Description = "会员的充值明细")]
        public string GetVipCardRecharge(string BelratorValue)
        {
            VipCardRechargeObject rootObject = (VipCardRechargeObject)JsonConvert.DeserializeObject(BelratorValue, typeof(VipCardRechargeObject));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.GetVipCardRecharge(rootObject.DbName, rootObject.EditionName, rootObject.CardNO, rootObject.LoginId, rootObject.StartDate, rootObject.EndDate, rootObject.CountNub));
        }

        /// <summary>
        /// Consumption history for a card, also filterable by card type, holder name and phone.
        /// </summary>
        [WebMethod(Description = "会员的消费明细")]
        public string GetVipCardConsumption(string BelratorValue)
        {
            VipCardConsumptionObject rootObject = (VipCardConsumptionObject)JsonConvert.DeserializeObject(BelratorValue, typeof(VipCardConsumptionObject));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.GetVipCardConsumption(rootObject.DbName,rootObject.EditionName,rootObject.CardNO,rootObject.LoginId,rootObject.StartDate,rootObject.EndDate,rootObject.CardType,rootObject.VipCardName,rootObject.VipCardPhone,rootObject.CountNub));
        }

        /// <summary>
        /// VIP birthdays between BeginDate and EndDate for a branch.
        /// </summary>
        [WebMethod(Description = "会员生日查询")]
         public string GetVipCardBirthday(string BelratorValue)
        {
            GetVipCardBirthdayObject rootObject = (GetVipCardBirthdayObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetVipCardBirthdayObject));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.GetVipCardBirthday(rootObject.DbName, rootObject.EditionName, rootObject.STypeID_, rootObject.BeginDate, rootObject.EndDate, rootObject.CountNub));
        }

        /// <summary>
        /// Supplier purchase statistics. A blank supplier id becomes "00000" with sort 0, and a
        /// given id gets sort 5, as in the stock report. The request's start date is read from the
        /// lower-case beginDate field.
        /// </summary>
        [WebMethod(Description = "加入采购类报表，供应商采购统计"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetProcurementSupplierStat(string BelratorValue)
        {
            GetProcurementSupplierStatObject rootObject = (GetProcurementSupplierStatObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetProcurementSupplierStatObject));
            int sortID = 0;
            if (rootObject.BTypeID_.Trim() == "")
            {
                rootObject.BTypeID_ = "00000";
            }
            else
            {
                sortID = 5;
            }
            BLL.Interface.GetBusinessBillListReport report = new BLL.Interface.GetBusinessBillListReport();
            return JsonConvert.SerializeObject(report.GetProcurementSupplierStat(rootObject.EditionName, rootObject.DbName, rootObject.STypeID_, rootObject.beginDate, rootObject.EndDate, rootObject.KTypeID_, rootObject.PTypeID_, rootObject.ETypeID_, rootObject.BTypeID_, rootObject.DTypeID_, sortID, rootObject.CountNub, rootObject.LoginID));
        }
        /// <summary>
        /// Sign-in totals for a date range, passing both LoginID and UserID to GetSignTotalDatadal.
        /// </summary>
        [WebMethod(Description = "在轨迹中加入里程数，总里程；业务行程表加入合计服务时间、合计在途时间、合计里程数")]
        public string GetSignTotalData(string BelratorValue)
        {
            GetSignTotalDataObject rootObject = (GetSignTotalDataObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetSignTotalDataObject));
            BLL.Interface.Belrator_Signing Signing = new BLL.Interface.Belrator_Signing();
            return JsonConvert.SerializeObject(Signing.GetSignTotalDatadal(rootObject.DbName,rootObject.EditionName,rootObject.BeginDate, rootObject.EndDate, rootObject.LoginID, rootObject.UserID));
        }

        /// <summary>
        /// Department list under the parent id Parid. This and the list methods after it use
        /// WeChatBaseBll.
        /// </summary>
        [WebMethod(Description = "获取门部信息")]
        public string GetDepartmentList(string BelratorValue)
        {
            PBSGetObject rootObject = (PBSGetObject)JsonConvert.DeserializeObject(BelratorValue, typeof(PBSGetObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetDepartmentList(rootObject.DbName, rootObject.LoginID, rootObject.EditionName, rootObject.Parid,rootObject.CountNub));
        }
        /// <summary>
        /// Bill type list filtered by Billtype, Type and Typename.
        /// </summary>
        [WebMethod(Description="获取单据类型信息")]
        public string GetBillTypeList(string BelratorValue)
        {
            GetBillTypeObject rootObject = (GetBillTypeObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetBillTypeObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetBillTypeList(rootObject.DbName, rootObject.LoginID, rootObject.EditionName, rootObject.Billtype, rootObject.Type, rootObject.Typename));
        }
        /// <summary>
        /// Looks up user records by WechatID.
        /// </summary>
        [WebMethod(Description="根据微信号取得用户id信息")]
        public string GetUserInfoList(string BelratorValue)
        {
            Belrator_UserObject rootObject = (Belrator_UserObject)JsonConvert.DeserializeObject(BelratorValue, typeof(Belrator_UserObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetUserList(rootObject.EditionName,rootObject.DbName,rootObject.WechatID));
        }
        /// <summary>
        /// Today's summary for the given BeginDate and EndDate.
        /// </summary>
        [WebMethod(Description="今日抄单汇总数据")]
        public string GetReportDaySumMary(string BelratorValue)
        {
            ReportDaySumObject rootObject = (ReportDaySumObject)JsonConvert.DeserializeObject(BelratorValue, typeof(ReportDaySumObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetToDayReport(rootObject.EditionName,rootObject.DbName,rootObject.BeginDate,rootObject.EndDate));
        }

        /// <summary>
        /// Returns permission data from the edition-specific interface. An empty or null edition
        /// name is replaced by the fixed default "FZSIIV88" before the interface is chosen.
        /// </summary>
        [WebMethod(Description = "权限功能")]
        public string GetReportPower(string BelratorValue)
        {
            GetReportPowerObject rootObject = (GetReportPowerObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetReportPowerObject));


            string EditionName = rootObject.EditionName;
            if (string.IsNullOrEmpty(EditionName))
            {
                EditionName = "FZSIIV88";
            }
            global::DBUtility.PhoneInterface.BasePhoneInterface instance = global::DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return JsonConvert.SerializeObject(instance.GetListWeChat(rootObject.DbName, rootObject.UserLimitType, rootObject.YZM));
        }

        /// <summary>
        /// All permissions for an edition and database, keyed by YZM, through WeChatBaseBll.
        /// </summary>
        [WebMethod(Description="ALL权限功能")]
        public string GetReportALLPower(string BelratorValue)
        {
            GetReportPowerObject rootObject = (GetReportPowerObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetReportPowerObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetALLListWeChat(rootObject.EditionName,rootObject.DbName, rootObject.YZM));
        }

        /// <summary>
        /// Sale-order product summary. Product-id defaulting works as in the stock report, and the
        /// request and sort id are passed together.
        /// </summary>
        [WebMethod(Description = "销售订单商品汇总报表 果易"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetSaleOrderPTypeSumReport(string BelratorValue)
        {
            GetSaleOrderPTypeReportObject rootObject = (GetSaleOrderPTypeReportObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetSaleOrderPTypeReportObject));
            int sortID = 0;
            if (rootObject.PTypeID_.Trim() == "")
            {
                rootObject.PTypeID_ = "00000";
            }
            else
            {
                sortID = 5;
            }
            BLL.Interface.GetSaleOrderPTypeReport report = new BLL.Interface.GetSaleOrderPTypeReport();
            return JsonConvert.SerializeObject(report.GetSaleOrderPTypeSumReportList(rootObject, sortID));
        }

        /// <summary>
        /// Sale-order product detail with the same defaulting. Request fields are passed
        /// positionally, with sortID last.
        /// </summary>
        [WebMethod(Description = "销售订单商品汇总明细报表 果易"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetSaleOrderPTypeDetailReport(string BelratorValue)
        {
            GetSaleOrderPTypeReportObject rootObject = (GetSaleOrderPTypeReportObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetSaleOrderPTypeReportObject));
            int sortID = 0;
            if (rootObject.PTypeID_.Trim() == "")
            {
                rootObject.PTypeID_ = "00000";
            }
            else
            {
                sortID = 5;
            }
            BLL.Interface.GetSaleOrderPTypeReport report = new BLL.Interface.GetSaleOrderPTypeReport();
            return JsonConvert.SerializeObject(report.GetSaleOrderPTypeDetailReportList(rootObject.EditionName, rootObject.DbName, rootObject.LoginID, rootObject.BeginDate, rootObject.EndDate, rootObject.JHBeginDate, rootObject.JHEndDate, rootObject.STypeID_, rootObject.KTypeID_, rootObject.BTypeID_, rootObject.ETypeID_, rootObject.PTypeID_, rootObject.CountNub, rootObject.NotZreo, sortID));
        }

        /// <summary>
        /// Apparel stock distribution. A blank product id becomes "00000" with sort 0, and a given
        /// id gets sort 5.
        /// </summary>
        [WebMethod(Description = "服装库存分布接口 果易"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetFZStockAreaReport(string BelratorValue)
        {
            GetFZStockAreaReportObject rootObject = (GetFZStockAreaReportObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetFZStockAreaReportObject));
            int sortID = 0;
            if (rootObject.PTypeID_.Trim() == "")
            {
                rootObject.PTypeID_ = "00000";
            }
            else
            {
                sortID = 5;
            }
            BLL.Interface.GetFZStockReport report = new BLL.Interface.GetFZStockReport();
            return JsonConvert.SerializeObject(report.GetFZStockAreaReportList(rootObject, sortID));
        }

        /// <summary>
        /// Apparel stock distribution detail with the same product-id defaulting.
        /// </summary>
        [WebMethod(Description = "服装库存分布明细接口 果易"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetFZStockAreaDetailReport(string BelratorValue)
        {
            GetFZStockAreaDetailReportObject rootObject = (GetFZStockAreaDetailReportObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetFZStockAreaDetailReportObject));
            int sortID = 0;
            if (rootObject.PTypeID_.Trim() == "")
            {
                rootObject.PTypeID_ = "00000";
            }
            else
            {
                sortID = 5;
            }
            BLL.Interface.GetFZStockReport report = new BLL.Interface.GetFZStockReport();
            return JsonConvert.SerializeObject(report.GetFZStockAreaDetailReportList(rootObject, sortID));
        }

        /// <summary>
        /// Apparel VIP consumption detail; the whole request is passed on.
        /// </summary>
        [WebMethod(Description = "会员消费明细 果易"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetFZVipCardConsumptionDetail(string BelratorValue)
        {
            VipCardFZConsumptionObject rootObject = (VipCardFZConsumptionObject)JsonConvert.DeserializeObject(BelratorValue, typeof(VipCardFZConsumptionObject));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.GetFZVipCardConsumptionDetail(rootObject));
        }

        /// <summary>
        /// Fetches a bill code from the backend for a login, nWork value, bill type and bill date,
        /// passing the old code as well.
        /// </summary>
        [WebMethod(Description = "获取单据编号 果易"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillCodeFromGrasp(string BelratorValue)
        {
            GetBillCodeFromGraspObject rootObject = (GetBillCodeFromGraspObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetBillCodeFromGraspObject));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.GetGetBillCodeFromGrasp(rootObject.DbName, rootObject.EditionName, rootObject.LoginID, rootObject.nWork, rootObject.BillType, rootObject.oldBillCode, rootObject.BillDate));
        }

        /// <summary>
        /// Records an attendance punch with up to three base64 photos. Each photo is saved under
        /// UserData/KaoQin as the login name, the timestamp digits (yyyyMMddHHmmss), "0" and a
        /// running index. A photo is written only when IsInsideFolder confirms the mapped path
        /// stays in that folder; otherwise its path is sent as empty. Photo errors are swallowed
        /// one at a time, so the attendance is still submitted. An exception outside the photo
        /// blocks returns an empty string.
        /// </summary>
        [WebMethod(Description = "提交考勤"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string SubmitUserKaoQin(string BelratorValue)
        {
            SubmitUserKaoQin rootObject = (SubmitUserKaoQin)JsonConvert.DeserializeObject(BelratorValue, typeof(SubmitUserKaoQin));
            List<ReturnList> list = new List<ReturnList>();
            try
            {
                int imageIndex = 0;
                string Path1 = "";
                string Path2 = "";
                string FilePath = "";
                // A null image passes this != "" test; FromBase64String then throws, and the inner
                // catch skips the photo.
                if (rootObject.Image1 != "")
                {
                    try
                    {
                        byte[] bytes1 = Convert.FromBase64String(rootObject.Image1);
                        MemoryStream ms1 = new MemoryStream(bytes1);
                        Bitmap map = (Bitmap)Image.FromStream(ms1);
                        string filename = System.Web.HttpRuntime.AppDomainAppPath + @"UserData\KaoQin";
                        if (!Directory.Exists(filename))
                        {
                            Directory.CreateDirectory(filename);
                        }
                        // The index advances only after the first photo has decoded, while the
                        // second photo advances it before decoding. Example: first photo invalid
                        // and second valid saves the second with suffix "01"; both valid gives
                        // "01" and "02".
                        imageIndex++;
                        string fileName = System.Web.HttpRuntime.AppDomainAppPath + @"UserData//KaoQin//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";
                        // Example: login name li saving its second photo produces
                        // UserData/KaoQin/li, 14 timestamp digits and 02.jpg. "*" and "/" are
                        // removed from the name first.
                        Path1 = "UserData/KaoQin/" + rootObject.LoginName.ToString().Replace("*", "").Replace("/", "") + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Replace(" ", "").Replace(":", "").Replace("-", "") + "0" + imageIndex + ".jpg";

                        string savePath1 = HttpContext.Current.Server.MapPath(Path1);
                        // The check compares the mapped save path with the physical KaoQin folder
                        // built from AppDomainAppPath. A name that climbs out through ".." is
                        // refused, and Path1 is cleared so the empty path is what gets submitted.
                        if (IsInsideFolder(filename, savePath1))
                        {
                            map.Save(savePath1, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        else
                        {
                            Path1 = "";
                        }
                        map.Dispose();
                    }
                    catch
                    {
                    }
                   
                }

                if (rootObject.Image2 != "")
                {
                    try
                    {
                        imageIndex++;
                        byte[] bytes2 = Convert.FromBase64String(rootObject.Image2);
                        MemoryStream ms2 = new MemoryStream(bytes2);
                        Bitmap map2 = (Bitmap)Image.FromStream(ms2);
                        string filename2 = System.Web.HttpRuntime.AppDomainAppPath + @"UserData\KaoQin";
                        if (!Directory.Exists(filename2))
                        {
                            Directory.CreateDirectory(filename2);
                        }
                        string fileName2 = GenerateId();
                        string path = System.Web.HttpRuntime.AppDomainAppPath + @"UserData//KaoQin//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";

                        Path2 = "UserData/KaoQin/" + rootObject.LoginName.ToString().Replace("*", "").Replace("/", "") + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Replace(" ", "").Replace(":", "").Replace("-", "") + "0" + imageIndex + ".jpg";
                        string savePath2 = HttpContext.Current.Server.MapPath(Path2);
                        // Same containment rule for the second photo; a refused path clears Path2.
                        if (IsInsideFolder(filename2, savePath2))
                        {
                            map2.Save(savePath2, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        else
                        {
                            Path2 = "";
                        }
                        map2.Dispose();
                    }
                    catch
                    {
                    }
                  

                }

                if (rootObject.Image3 != "")
                {
                    try
                    {
                        byte[] bytes3 = Convert.FromBase64String(rootObject.Image3);
                        MemoryStream ms3 = new MemoryStream(bytes3);
                        Bitmap map3 = (Bitmap)Image.FromStream(ms3);
                        string filename = System.Web.HttpRuntime.AppDomainAppPath + @"UserData\KaoQin";
                        // The third photo increments the index after decoding, like the first, so
                        // its suffix depends on how many earlier photos advanced it.
                        imageIndex++;
                        if (!Directory.Exists(filename))
                        {
                            Directory.CreateDirectory(filename);
                        }
                        string fileName = GenerateId();
                        string path = System.Web.HttpRuntime.AppDomainAppPath + @"UserData//KaoQin//" + rootObject.LoginID.ToString().Replace("*", "").Replace("/", "") + ".jpg";

                        FilePath = "UserData/KaoQin/" + rootObject.LoginName.ToString().Replace("*", "").Replace("/", "") + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Replace(" ", "").Replace(":", "").Replace("-", "") + "0" + imageIndex + ".jpg";
                        string savePath3 = HttpContext.Current.Server.MapPath(FilePath);
                        if (IsInsideFolder(filename, savePath3))
                        {
                            map3.Save(savePath3, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        else
                        {
                            FilePath = "";
                        }
                        map3.Dispose();
                    }
                    catch
                    {
                    }
                   
                }
                BLL.Interface.Belrator_UserKaoQin baseIF = new BLL.Interface.Belrator_UserKaoQin();

                // The three paths are passed in photo order, each empty when its photo was absent,
                // invalid or refused.
                return JsonConvert.SerializeObject(baseIF.SubmitUserKaoQin(rootObject.DbName, rootObject.EditionName, rootObject.LoginID, rootObject.SignType, rootObject.Longitude, rootObject.Latitude, rootObject.Address, rootObject.Distance, Path1, Path2, FilePath, rootObject.Say, rootObject.PhoneNum, rootObject.TeamID, rootObject.TimeID));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Today's attendance state for a login and team.
        /// </summary>
        [WebMethod(Description = "查询用户当天考勤状态接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetUserKaoQinState(string BelratorValue)
        {
            GetUserKaoQinState rootObject = (GetUserKaoQinState)JsonConvert.DeserializeObject(BelratorValue, typeof(GetUserKaoQinState));
            BLL.Interface.Belrator_UserKaoQin baseIF = new BLL.Interface.Belrator_UserKaoQin();
            return JsonConvert.SerializeObject(baseIF.GetUserKaoQinState(rootObject.DbName, rootObject.LoginID, rootObject.TeamID));
        }

        #region 提交考勤说明接口
        /// <summary>
        /// Submits an explanation for the attendance record identified by SignID, SignType, Date,
        /// TimeID and TeamID.
        /// </summary>
        [WebMethod(Description = "提交考勤说明接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string SubmitKaoQinSay(string BelratorValue)
        {
            SubmitKaoQinSay rootObject = (SubmitKaoQinSay)JsonConvert.DeserializeObject(BelratorValue, typeof(SubmitKaoQinSay));
            BLL.Interface.Belrator_UserKaoQin baseIF = new BLL.Interface.Belrator_UserKaoQin();
            List<ReturnList> list = new List<ReturnList>();
            return JsonConvert.SerializeObject(baseIF.SubmitKaoQinSay(rootObject.DbName, rootObject.LoginID, rootObject.SignType, rootObject.SignID,rootObject.Say,rootObject.Date,rootObject.TimeID,rootObject.TeamID ));
        }

        #endregion

        #region 查询用户当月考勤记录接口
        /// <summary>
        /// Attendance records between two dates, either the caller's own (OneSelf) or another
        /// user's (UseID), filtered by State and limited by CountNub.
        /// </summary>
        [WebMethod(Description = "查询用户当月考勤记录接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetUserKaoQinList(string BelratorValue)
        {
            GetUserKaoQinList rootObject = (GetUserKaoQinList)JsonConvert.DeserializeObject(BelratorValue, typeof(GetUserKaoQinList));
            BLL.Interface.Belrator_UserKaoQin baseIF = new BLL.Interface.Belrator_UserKaoQin();
            return JsonConvert.SerializeObject(baseIF.GetUserKaoQinList(rootObject.DbName, rootObject.LoginID, rootObject.BeginDate, rootObject.EndDate, rootObject.OneSelf, rootObject.UseID, rootObject.State, rootObject.TeamID, rootObject.CountNub));
        }
        #endregion
        
        #region 获取图片
        /// <summary>
        /// Images for one product id through UpdateRalmevelDatabase.Images.
        /// </summary>
        [WebMethod(Description = "获取图片"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetImages(string BelratorValue)
        {
            GetImagesRootObject rootObject = (GetImagesRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetImagesRootObject));
            BLL.Interface.UpdateRalmevelDatabase update = new BLL.Interface.UpdateRalmevelDatabase();
            return JsonConvert.SerializeObject(update.Images(rootObject.EditionName, rootObject.DbName, rootObject.PtypeID_));
        }
        #endregion

        #region 客户门巴照片查看
        /// <summary>
        /// Customer storefront photos by customer id. Any exception returns the bare text "error",
        /// not JSON.
        /// </summary>
        [WebMethod(Description = "查看客户门头照片"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string LookBtypeImage(string BelratorValue)
        {
            LookBtypeImageRootObject rootObject = (LookBtypeImageRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(LookBtypeImageRootObject));
            try
            {
                BLL.Interface.AddBtypeBLL belrator_PtypeImage = new BLL.Interface.AddBtypeBLL();
                return JsonConvert.SerializeObject(belrator_PtypeImage.GetData(rootObject.DbName, rootObject.BTypeID_));
            }
            catch (Exception)
            {
                return "error";
            }
        }
        #endregion

        #region 照片上传接口
        /// <summary>
        /// Stores an image bill: a header plus one detail row per UPbillList element, each row
        /// optionally with a base64 image saved under UserData/&lt;image type name&gt;. Existing
        /// header and detail rows for the same BillID are deleted first, so a resubmission replaces
        /// them. The reply is "SUC" only when the header add and the last detail add both returned
        /// non-zero. A failed delete, an image failure or a detail error answers "FAI" at once.
        /// </summary>
        [WebMethod(Description = "上传图片"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string UpMoreImage(string BelratorValue)
        {
            List<ReturnValue> list = new List<ReturnValue>();
            
            string returnValues = "FAI";
            try
            {

                int result = 0;
                int num1 = 0;
                string state = string.Empty;
                Model.UploadImage model = new Model.UploadImage();
                BLL.Interface.UploadImageData index = new BLL.Interface.UploadImageData();
                Model.UploadImage_list model1 = new UploadImage_list();
                UploadImageRootObject rootObject = (UploadImageRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(UploadImageRootObject));
                // Errors while writing the header are swallowed. result then stays 0 and the final
                // check answers "FAI", even though detail rows may still be written below.
                try
                {
                    state = rootObject.Upbillindex.BillID;
                    model.BillID = state;
                    if (index.UploadImageExists(rootObject.EditionName, rootObject.DbName, state))
                    {
                        if (!index.UploadImageDelete(rootObject.EditionName, rootObject.DbName, state))
                        {
                            list.Add(new ReturnValue { ReturnValues = returnValues });
                            return JsonConvert.SerializeObject(list);
                        }
                    }
                    if (index.UpLoadImagelistExists(rootObject.EditionName, rootObject.DbName, state))
                    {
                        if (!index.UpLoadImagelistDelete(rootObject.EditionName, rootObject.DbName, state))
                        {
                            list.Add(new ReturnValue { ReturnValues = returnValues });
                            return JsonConvert.SerializeObject(list);
                        }
                    }

                    model.BillID = state;
                    model.BranchID = rootObject.Upbillindex.BranchID;
                    // BillDate is the server's current time, not a client value.
                    model.BillDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    model.ETypeID = rootObject.Upbillindex.ETypeID_;
                    model.DeviceID = rootObject.Upbillindex.DeviceID;
                    model.GPS = rootObject.Upbillindex.GPS;
                    model.Comment = rootObject.Upbillindex.Comment;
                    model.Address = rootObject.Upbillindex.Address;
                    result = index.UploadImageAdd(rootObject.EditionName, rootObject.DbName, model);
                }
                catch
                {
                }

                try
                {
                    // str2 lives outside the loop, so a row without an image is stored with the
                    // path of the most recently saved image, or with an empty string if none has
                    // been saved yet.
                    string str2 = string.Empty;
                    // This ToDataTable belongs to UploadImageData, not to this class.
                    DataTable dataTable = index.ToDataTable(rootObject.UPbillList);
                    int count = dataTable.Rows.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (dataTable.Rows[i]["ImgIn"].ToString().Length != 0)
                        {
                            try
                            {
                                byte[] bytes = Convert.FromBase64String(dataTable.Rows[i]["ImgIn"].ToString());
                                MemoryStream ms = new MemoryStream(bytes);
                                Bitmap map = (Bitmap)Image.FromStream(ms);
                                string FileName = "";
                                // The folder name is the image type's Typename. If the lookup
                                // returns zero rows or more than one, the name stays empty and the
                                // file goes straight into UserData.
                                DataTable dtImageType = index.GetImageTypeById(rootObject.EditionName, rootObject.DbName, dataTable.Rows[i]["ImageTypeid"].ToString());
                                if (dtImageType.Rows.Count == 1)
                                {
                                    FileName = dtImageType.Rows[0]["Typename"].ToString();
                                }
                                string filename = System.Web.HttpRuntime.AppDomainAppPath + @"UserData\" + FileName + "";
                                if (!Directory.Exists(filename))
                                {
                                    Directory.CreateDirectory(filename);
                                }
                                // The file name is the branch name with "*" and "/" removed,
                                // followed by Times with colons and spaces removed. Example:
                                // branch "B1" and Times "10:15:30" give B1101530.jpg. Two rows
                                // with the same branch and Times write the same file.
                                var strChangeTime = dataTable.Rows[i]["Times"].ToString().Replace(":", "").Replace(" ", "");
                                string fileName = System.Web.HttpRuntime.AppDomainAppPath + @"UserData//" + FileName + "//" + rootObject.Upbillindex.BranchName.ToString().Replace("*", "").Replace("/", "") + strChangeTime + ".jpg";
                                str2 = "UserData/" + FileName + "/" + rootObject.Upbillindex.BranchName.ToString().Replace("*", "").Replace("/", "") + strChangeTime + ".jpg";

                                // A path that leaves the type folder stops the whole request with
                                // "FAI" before this row's image is saved.
                                if (!IsInsideFolder(filename, fileName))
                                {
                                    list.Add(new ReturnValue { ReturnValues = returnValues });
                                    return JsonConvert.SerializeObject(list);
                                }
                                map.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            catch (Exception)
                            {
                                list.Add(new ReturnValue { ReturnValues = returnValues });
                                return JsonConvert.SerializeObject(list);
                            }
                        }
                        // model1 is reused for every row: each row's values are written into it
                        // and passed to UploadImagelistAdd before the next row overwrites them.
                        model1.BillID = state;
                        model1.ImgIn = str2;
                        model1.Detailrowid = dataTable.Rows[i]["Detailrowid"].ToString();
                        model1.ImageTypeid = dataTable.Rows[i]["ImageTypeid"].ToString();
                        model1.Times = dataTable.Rows[i]["Times"].ToString();
                        model1.Comment = dataTable.Rows[i]["Comment"].ToString();
                        num1 = index.UploadImagelistAdd(rootObject.EditionName, rootObject.DbName, model1);
                    }
                }
                catch
                {
                    list.Add(new ReturnValue { ReturnValues = returnValues });
                    return JsonConvert.SerializeObject(list);
                }

                // num1 holds only the last row's add result, and an empty list leaves it 0, so an
                // image bill without rows is reported "FAI".
                if ((result != 0) && (num1 != 0))
                {
                    returnValues = "SUC";
                }
                else
                {
                    returnValues = "FAI";
                }
                list.Add(new ReturnValue { ReturnValues = returnValues });
                return JsonConvert.SerializeObject(list);
            }
            catch (Exception)
            {
                list.Add(new ReturnValue { ReturnValues = returnValues });
                return JsonConvert.SerializeObject(list);
            }
        }
        #endregion

        #region 提交照片评论数据
        /// <summary>
        /// Stores a reply to a photo for a bill, image type and login.
        /// </summary>
        [WebMethod(Description = "提交照片评论数据"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string SubmitPhotoReply(string BelratorValue)
        {
            PhotoReply rootObject = (PhotoReply)JsonConvert.DeserializeObject(BelratorValue, typeof(PhotoReply));
            BLL.Interface.Belrator_UpLoadImage_Reply baseIF = new BLL.Interface.Belrator_UpLoadImage_Reply();

            return JsonConvert.SerializeObject(baseIF.SubmitPhotoReply(rootObject.DbName, rootObject.BillID, rootObject.LoginID, rootObject.LoginName, rootObject.Content, rootObject.Comment, rootObject.ImageTypeID));
        }
        #endregion

        #region 获取照片的评论数据
        /// <summary>
        /// Replies to a bill's photo, filtered by login and image type.
        /// </summary>
        [WebMethod(Description = "获取照片的评论数据"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPhotoReplyList(string BelratorValue)
        {
            PhotoReplyList rootObject = (PhotoReplyList)JsonConvert.DeserializeObject(BelratorValue, typeof(PhotoReplyList));
            BLL.Interface.Belrator_UpLoadImage_Reply baseIF = new BLL.Interface.Belrator_UpLoadImage_Reply();
            return JsonConvert.SerializeObject(baseIF.GetPhotoReplyList(rootObject.DbName, rootObject.BillID, rootObject.LoginID, rootObject.ImageTypeID));
        }
        #endregion

        #region 照片查看
        /// <summary>
        /// Photo list; the request object goes whole to UploadImage.GetPhotoList.
        /// </summary>
        [WebMethod(Description = "照片查看"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPhotoList(string BelratorValue)
        {
            GetPhotoListObject rootObject = (GetPhotoListObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetPhotoListObject));
            BLL.Interface.UploadImage baseIF = new BLL.Interface.UploadImage();
            return JsonConvert.SerializeObject(baseIF.GetPhotoList(rootObject));
        }
        #endregion

        #region 签到显示提交用户接口
        /// <summary>
        /// Records a user sign-in (State "0") or sign-out (State "1") with server-side timestamps.
        /// Sign-in computes LoadTime, calls SelectBranchAddress, stores the record and saves up to
        /// three images. Sign-out computes mileage and BetweenTime and updates the day's record.
        /// The reply is one ReturnList with Success "1" when the store or update succeeded and "0"
        /// otherwise; on exception, Detail carries the full exception text.
        /// </summary>
        [WebMethod(Description = "用户签到接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string UserBaiduSign(string BelratorValue)
        {
            UserBaiduSignObject rootObject = (UserBaiduSignObject)JsonConvert.DeserializeObject(BelratorValue, typeof(UserBaiduSignObject));
            bool flag1 = false;
            string strInformation = "";
            string strValid = "0";
            Belrator_UserSignData model = new Belrator_UserSignData();
            BLL.Interface.Belrator_UserSignData signData = new BLL.Interface.Belrator_UserSignData();
            string xuhao = string.Empty;
            try
            {
                
                model.LoginID = rootObject.LoginID;
                model.DeviceID = rootObject.DeviceID;
                model.BranchID = rootObject.BranchID;
                if (rootObject.State == "0")
                {
                    model.SignTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    model.Longitude = rootObject.Longitude;
                    model.Latitude = rootObject.Latitude;
                    model.Accuracy = rootObject.Accuracy;
                    model.Address = rootObject.Address;
                    model.Comment = rootObject.Comment;
                    // LoadTime starts at "0" and is replaced only when TodayUserEndtimeExists
                    // finds an earlier end time.
                    model.LoadTime = "0";
                    if (!signData.TodayUserEndtimeExists(rootObject.EditionName, rootObject.DbName, model))
                    {
                        model.LoadTime = "0";
                    }
                    else
                    {
                        model.LoadTime = signData.GetLoadTime(rootObject.EditionName, rootObject.DbName, model);
                    }
                    signData.SelectBranchAddress(rootObject.DbName,rootObject.EditionName,model);
                    flag1 = (signData.BelratorUserSignDataAdd(rootObject.LoginID,rootObject.EditionName, rootObject.DbName, model) > 0);
                    // Images are saved after the record add, whatever the add returned.
                    string Str = signData.SaveSignImage(rootObject.DbName, rootObject.EditionName, rootObject.Image1, rootObject.Image2, rootObject.Image3, model);
                }
                if (rootObject.State == "1")
                {
                        model.SignOutTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // Sign-out stores the same server time as both SignOutTime and SignTime,
                        // and copies the coordinates into both the sign fields and the sign-out
                        // fields.
                        model.SignTime = model.SignOutTime;
                        model.Longitude = rootObject.Longitude;
                        model.Latitude = rootObject.Latitude;
                        model.SignOutLongitude = rootObject.Longitude;
                        model.SignOutLatitude = rootObject.Latitude;
                        model.SignOutAccuracy = rootObject.Accuracy;
                        model.SignOutAddress = rootObject.Address;
                        model.SignOutComment = rootObject.Comment;
                        // With no record today, mileage and BetweenTime are "0". Otherwise they
                        // come from the backend, and the mileage array must have at least two
                        // elements.
                        if (!(signData.TodayExists(rootObject.EditionName, rootObject.DbName, model)))
                        {
                            model.Mileage = "0";
                            model.DayMileage = "0";
                            model.BetweenTime = "0";
                        }
                        else
                        {
                            string[] distanceAndDayMileage = signData.GetDistanceAndDayMileage(rootObject.EditionName, rootObject.DbName,model);
                            model.Mileage = distanceAndDayMileage[0].ToString();
                            model.DayMileage = distanceAndDayMileage[1].ToString();
                            model.BetweenTime = signData.GetBetweenTime(rootObject.EditionName, rootObject.DbName, model);
                        }
                        flag1 = signData.UpdateBtypeUserSign(rootObject.EditionName, rootObject.DbName, model);
                      
                }

                // A State other than "0" or "1" leaves flag1 false, so Success is "0".
                if (flag1)
                {
                    strValid = "1";
                }
                else
                {
                    strValid = "0";
                }
            }
            catch (Exception e)
            {
                // e.ToString() includes the exception type, message and stack trace, and that
                // whole text is returned to the client in Detail.
                strInformation= e.ToString();
            }
            ReturnList RD = new ReturnList() { Success = strValid, MsgType = "", Detail = strInformation };
            return JsonConvert.SerializeObject(RD);
        }
        #endregion

        #region 获取服务器当前时间
        /// <summary>
        /// Server time with milliseconds, as yyyy-MM-dd HH:mm:ss.fff, wrapped as
        /// {"DateTime":"..."}.
        /// </summary>
        [WebMethod(Description = "获取服务器当前时间"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetDateTime(string BelratorValue)
        {
            var serverTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            return JsonConvert.SerializeObject(new ServerTime { DateTime = serverTime });
        }
        #endregion

        #region 销售排行榜接口
        /// <summary>
        /// Sales ranking; the request goes whole to GetSaleInfo.
        /// </summary>
        [WebMethod(Description = "销售排行榜"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetSaleTopDataList(string BelratorValue)
        {
            GetSaleTopDataListRootObject rootObject = (GetSaleTopDataListRootObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetSaleTopDataListRootObject));
            BLL.Interface.GetSaleInfo saleInfo = new BLL.Interface.GetSaleInfo();
            return JsonConvert.SerializeObject(saleInfo.GetSaleTopDataLists(rootObject));
        }
        #endregion
        #region 单据过账
        /// <summary>
        /// Posts bills through BillPosting.Posting with the whole request. The submission path
        /// posts differently, through SubmitBill.Posting inside IsAuditing after its own checks.
        /// </summary>
        [WebMethod(Description = "单据过账"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GraspBillDlyAccount(string BelratorValue)
        {
            BLL.Interface.BillPosting posting = new BLL.Interface.BillPosting();
            GraspBillDlyAccountObject rootObject = (GraspBillDlyAccountObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GraspBillDlyAccountObject));
            return JsonConvert.SerializeObject(posting.Posting(rootObject));
        }
        #endregion
        #region 获取应收应付对账明细报表
        /// <summary>
        /// Receivable/payable reconciliation detail through GetStockReport.
        /// </summary>
        [WebMethod(Description = "获取应收应付对账明细报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBTypeARAPTotalDetailList(string BelratorValue)
        {
            BTypeARAPTotalDetailList rootObject = (BTypeARAPTotalDetailList)JsonConvert.DeserializeObject(BelratorValue, typeof(BTypeARAPTotalDetailList));
           
            BLL.Interface.GetStockReport report = new BLL.Interface.GetStockReport();
            return JsonConvert.SerializeObject(report.GetBTypeARAPTotalDetailList(rootObject));
        }
        #endregion
        #region 商品采购统计7.2
        /// <summary>
        /// Product purchase statistics; the whole request is passed on.
        /// </summary>
        [WebMethod(Description = "商品采购统计7.2"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetProcurementGoodsStat(string BelratorValue)
        {
            GetProcurementGoodsStatObject rootObject = (GetProcurementGoodsStatObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetProcurementGoodsStatObject));
            BLL.Interface.GetBusinessBillListReport report = new BLL.Interface.GetBusinessBillListReport();
            return JsonConvert.SerializeObject(report.GetProcurementGoodsStat(rootObject));
        }
        #endregion
        #region 采购明细报表
        /// <summary>
        /// Purchase detail report; the whole request is passed on.
        /// </summary>
        [WebMethod(Description = "采购明细报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetProcurementDetailStat(string BelratorValue)
        {
            GetProcurementDetailObject rootObject = (GetProcurementDetailObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetProcurementDetailObject));
            BLL.Interface.GetBusinessBillListReport report = new BLL.Interface.GetBusinessBillListReport();
            return JsonConvert.SerializeObject(report.GetProcurementDetailStat(rootObject));
        }
        #endregion
        #region 审核-查询审核单据张数
        /// <summary>
        /// Number of bills in the audit flow, from GetApproved.
        /// </summary>
        [WebMethod(Description = "审核-查询审核单据张数"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetAuditBillQty(string BelratorValue)
        {
            GetAuditBillQty rootObject = (GetAuditBillQty)JsonConvert.DeserializeObject(BelratorValue, typeof(GetAuditBillQty));
            BLL.Interface.GetApproved report = new BLL.Interface.GetApproved();
            return JsonConvert.SerializeObject(report.GetAuditBillQty(rootObject));
        }
        #endregion

        #region  审核-查询所有审核单据（未审、已审）
        /// <summary>
        /// Lists audit bills, both not yet audited and audited, as the request selects.
        /// </summary>
        [WebMethod(Description = "审核-查询所有审核单据（未审、已审）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetApprovedBillList(string BelratorValue)
        {
            GetApprovedBillList rootObject = (GetApprovedBillList)JsonConvert.DeserializeObject(BelratorValue, typeof(GetApprovedBillList));
            BLL.Interface.GetApproved report = new BLL.Interface.GetApproved();
            return JsonConvert.SerializeObject(report.GetApprovedBillList(rootObject));
        }
        #endregion

        #region 审核-判断重复审核
        /// <summary>
        /// Checks whether an audit of the bill would repeat an earlier one.
        /// </summary>
        [WebMethod(Description = "审核-判断重复审核"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillAuditRepeat(string BelratorValue)
        {
            GetBillAuditRepeat rootObject = (GetBillAuditRepeat)JsonConvert.DeserializeObject(BelratorValue, typeof(GetBillAuditRepeat));
            BLL.Interface.GetApproved report = new BLL.Interface.GetApproved();
            return JsonConvert.SerializeObject(report.GetBillAuditRepeat(rootObject));
        }
        #endregion

        #region 审核-查询审核原因
        /// <summary>
        /// Older audit-reason query. GetBillAndits already returns a string, which is passed back
        /// without serialization.
        /// </summary>
        [WebMethod(Description = "审核-查询审核原因(旧的接口)"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillAndits(string BelratorValue)
        {
            GetBillAndits rootObject = (GetBillAndits)JsonConvert.DeserializeObject(BelratorValue, typeof(GetBillAndits));
            BLL.Interface.GetApproved report = new BLL.Interface.GetApproved();
            return report.GetBillAndits(rootObject);
        }
        #endregion
        #region 审核-查询审核原因
        /// <summary>
        /// Audit-reason query whose result object is serialized to JSON.
        /// </summary>
        [WebMethod(Description = "审核-查询审核原因"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillAuditReason(string BelratorValue)
        {
            GetBillAuditReason rootObject = (GetBillAuditReason)JsonConvert.DeserializeObject(BelratorValue, typeof(GetBillAuditReason));
            BLL.Interface.GetApproved report = new BLL.Interface.GetApproved();
            return JsonConvert.SerializeObject(report.GetBillAuditReason(rootObject));
        }
        #endregion
        #region 审核-提交审核接口（审核、反审核）
        /// <summary>
        /// Submits an audit or a reverse audit as the request specifies.
        /// </summary>
        [WebMethod(Description = "审核-提交审核接口（审核、反审核）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string SubmitBillAudit(string BelratorValue)
        {
            SubmitBillAudit rootObject = (SubmitBillAudit)JsonConvert.DeserializeObject(BelratorValue, typeof(SubmitBillAudit));
            BLL.Interface.GetApproved report = new BLL.Interface.GetApproved();
            return JsonConvert.SerializeObject(report.SubmitBillAudit(rootObject));
        }
        #endregion

        #region 审核-查询审核历史数据
        /// <summary>
        /// Audit history for a bill.
        /// </summary>
        [WebMethod(Description = "审核-查询审核历史数据"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillAuditHistory(string BelratorValue)
        {
            GetBillAuditHistory rootObject = (GetBillAuditHistory)JsonConvert.DeserializeObject(BelratorValue, typeof(GetBillAuditHistory));
            BLL.Interface.GetApproved report = new BLL.Interface.GetApproved();
            return JsonConvert.SerializeObject(report.GetBillAuditHistory(rootObject));
        }
        #endregion

        #region 获取商品图片更新数据
        /// <summary>
        /// Product image update list through UpdateRalmevelDatabase.
        /// </summary>
        [WebMethod(Description = "获取商品图片更新数据"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPTypeImageList(string BelratorValue)
        {
            GetPTypeImageList rootObject = (GetPTypeImageList)JsonConvert.DeserializeObject(BelratorValue, typeof(GetPTypeImageList));
            BLL.Interface.UpdateRalmevelDatabase update = new BLL.Interface.UpdateRalmevelDatabase();
            return JsonConvert.SerializeObject(update.GetPtypeImageList(rootObject));
        }
        #endregion

        #region 商品在线库存数量获取接口
        /// <summary>
        /// Online stock quantity for products.
        /// </summary>
        [WebMethod(Description = "商品在线库存数量获取接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPTypeStockQty(string BelratorValue)
        {
            GetPTypeStockQty rootObject = (GetPTypeStockQty)JsonConvert.DeserializeObject(BelratorValue, typeof(GetPTypeStockQty));
            return JsonConvert.SerializeObject(new BLL.Interface.GetStockReport().GetPTypeStockQty(rootObject));
        }
        #endregion

        #region 商品在线库存数量颜色尺码明细
        /// <summary>
        /// Online stock quantity split by colour and size.
        /// </summary>
        [WebMethod(Description = "商品在线库存数量颜色尺码明细"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPTypeStockQtyDetail(string BelratorValue)
        {
            GetPTypeStockQtyDetail rootObject = (GetPTypeStockQtyDetail)JsonConvert.DeserializeObject(BelratorValue, typeof(GetPTypeStockQtyDetail));
            return JsonConvert.SerializeObject(new BLL.Interface.GetStockReport().GetPTypeStockQtyDetail(rootObject));
        }
        #endregion

        #region 验货，获取单据列表接口（7.2）
        /// <summary>
        /// Inspection: list of bills to check.
        /// </summary>
        [WebMethod(Description = "验货，获取单据列表接口（7.2）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetCheckBillList(string BelratorValue)
        {
            GetCheckBillList rootObject = (GetCheckBillList)JsonConvert.DeserializeObject(BelratorValue, typeof(GetCheckBillList));
            BLL.Interface.CheckBill check = new BLL.Interface.CheckBill();
            return JsonConvert.SerializeObject(check.GetCheckBillList(rootObject));
        }
        #endregion

        #region 验货,获取单据表身明细
        /// <summary>
        /// Inspection: body lines of one bill.
        /// </summary>
        [WebMethod(Description = "验货,获取单据表身明细"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetCheckBillDetail(string BelratorValue)
        {
            GetCheckBillDetail rootObject = (GetCheckBillDetail)JsonConvert.DeserializeObject(BelratorValue, typeof(GetCheckBillDetail));
            BLL.Interface.CheckBill check = new BLL.Interface.CheckBill();
            return JsonConvert.SerializeObject(check.GetCheckBillDetail(rootObject));
        }
        #endregion

        #region 提交单据下载更新状态
        /// <summary>
        /// Updates the download state of an inspection bill.
        /// </summary>
        [WebMethod(Description = "提交单据下载更新状态"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetCheckDownLoadState(string BelratorValue)
        {
            GetCheckDownLoadState rootObject = (GetCheckDownLoadState)JsonConvert.DeserializeObject(BelratorValue, typeof(GetCheckDownLoadState));
            BLL.Interface.CheckBill check = new BLL.Interface.CheckBill();
            return JsonConvert.SerializeObject(check.GetCheckDownLoadState(rootObject));
        }
        #endregion

      
       
        #region 仓库销售报表（机构）
        /// <summary>
        /// Warehouse sales by branch. This and the next three reports differ only in request type
        /// and in which GetPTypeSaleReport method they call.
        /// </summary>
        [WebMethod(Description = "仓库销售报表（机构）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStockSaleBranchReport(string BelratorValue)
        {
            GetStockSaleBranchReport rootObject = (GetStockSaleBranchReport)JsonConvert.DeserializeObject(BelratorValue, typeof(GetStockSaleBranchReport));
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetStockSaleBranchReport(rootObject));
        }
        #endregion

        #region 仓库销售报表（仓库）
        /// <summary>
        /// Warehouse sales by warehouse.
        /// </summary>
        [WebMethod(Description = "仓库销售报表（仓库）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStockSaleStockReport(string BelratorValue)
        {
            GetStockSaleStockReport rootObject = (GetStockSaleStockReport)JsonConvert.DeserializeObject(BelratorValue, typeof(GetStockSaleStockReport));
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetStockSaleStockReport(rootObject));
        }
        #endregion

        #region 仓库销售报表（商品库存分布）
        /// <summary>
        /// Warehouse sales as product stock distribution.
        /// </summary>
        [WebMethod(Description = "仓库销售报表（商品库存分布）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStockSalePTypeDistrReport(string BelratorValue)
        {
            GetStockSalePTypeDistrReport rootObject = (GetStockSalePTypeDistrReport)JsonConvert.DeserializeObject(BelratorValue, typeof(GetStockSalePTypeDistrReport));
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetStockSalePTypeDistrReport(rootObject));
        }
        #endregion

        #region 仓库销售报表（商品）
        /// <summary>
        /// Warehouse sales by product.
        /// </summary>
        [WebMethod(Description = "仓库销售报表（商品）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStockSalePTypeReport(string BelratorValue)
        {
            GetStockSalePTypeReport rootObject = (GetStockSalePTypeReport)JsonConvert.DeserializeObject(BelratorValue, typeof(GetStockSalePTypeReport));
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetStockSalePTypeReport(rootObject));
        }
        #endregion
        #region 机构费用报表接口
        /// <summary>
        /// Branch expense report, served by GetPTypeSaleReport.
        /// </summary>
        [WebMethod(Description = "机构费用报表接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetCostBranchReport(string BelratorValue)
        {
            GetCostBranchReport rootObject = (GetCostBranchReport)JsonConvert.DeserializeObject(BelratorValue, typeof(GetCostBranchReport));
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetCostBranchReport(rootObject));
        }
        #endregion
        #region 果易：机构费用科目报表接口
        /// <summary>
        /// Branch expense report broken down by account.
        /// </summary>
        [WebMethod(Description = "果易：机构费用科目报表接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetCostATypeReport(string BelratorValue)
        {
            GetCostATypeReport rootObject = (GetCostATypeReport)JsonConvert.DeserializeObject(BelratorValue, typeof(GetCostATypeReport));
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetCostATypeReport(rootObject));
        }
        #endregion
        #region 商品历销
        /// <summary>
        /// Product sales history through GetSaleDetailReport.
        /// </summary>
        [WebMethod(Description = "商品历销"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPTypeHistorySaleReport(string BelratorValue)
        {
            GetPTypeHistorySaleReport rootObject = (GetPTypeHistorySaleReport)JsonConvert.DeserializeObject(BelratorValue, typeof(GetPTypeHistorySaleReport));
            BLL.Interface.GetSaleDetailReport report = new BLL.Interface.GetSaleDetailReport();
            return JsonConvert.SerializeObject(report.GetPTypeHistorySaleReport(rootObject));
        }
        #endregion

        #region 签到：轨迹查询，获取签到数据：自动、手动、全部（7.3+）
        /// <summary>
        /// Sign track filtered by sign type: automatic, manual or all.
        /// </summary>
        [WebMethod(Description = "签到：轨迹查询，获取签到数据：自动、手动、全部（7.3+）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBaiduSignBySignType(string BelratorValue)
        {
            ReqJsonGetBaiduSignBySignType rootObject = (ReqJsonGetBaiduSignBySignType)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBaiduSignBySignType));
            BLL.Interface.Belrator_UserSignData report = new BLL.Interface.Belrator_UserSignData();
            return JsonConvert.SerializeObject(report.GetBaiduSignBySignType(rootObject));
        }
        #endregion
        #region 轨迹查询
        /// <summary>
        /// Sign track for a list of users.
        /// </summary>
        [WebMethod(Description = " 轨迹查询"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetUserSignDataUserList(string BelratorValue)
        {
            ReqJsonGetUserSignDataUserList rootObject = (ReqJsonGetUserSignDataUserList)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetUserSignDataUserList));
            BLL.Interface.Belrator_UserSignData report = new BLL.Interface.Belrator_UserSignData();
            return JsonConvert.SerializeObject(report.GetUserSignDataUserList(rootObject));
        }
        #endregion

        #region 数据看板（即时结余类报表：老板关键数据、库存信息）
        /// <summary>
        /// Dashboard of instant balances, such as key figures and stock. This and the following
        /// dashboard calls use DataKanBan.
        /// </summary>
        [WebMethod(Description = " 数据看板（即时结余类报表：老板关键数据、库存信息）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStatsBoardOfInstantSumReports(string BelratorValue)
        {
            ReqJsonGetStatsBoardOfInstantSumReports rootObject = (ReqJsonGetStatsBoardOfInstantSumReports)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetStatsBoardOfInstantSumReports));
            BLL.Interface.DataKanBan report = new BLL.Interface.DataKanBan();
            return JsonConvert.SerializeObject(report.GetStatsBoardOfInstantSumReports(rootObject));
        }
        #endregion

        #region 数据看板（采购关键数据）
        /// <summary>
        /// Dashboard purchase figures. It shares its request type with the sales dashboard below.
        /// </summary>
        [WebMethod(Description = " 数据看板（采购关键数据）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStatsBoardOfBuyReport(string BelratorValue)
        {
            ReqJsonGetStatsBoardOfBuySaleReport rootObject = (ReqJsonGetStatsBoardOfBuySaleReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetStatsBoardOfBuySaleReport));
            BLL.Interface.DataKanBan report = new BLL.Interface.DataKanBan();
            return JsonConvert.SerializeObject(report.GetStatsBoardOfBuyReport(rootObject));
        }
        #endregion

        #region 数据看板（销售关键数据）
        /// <summary>
        /// Dashboard sales figures, using the same request type as the purchase dashboard.
        /// </summary>
        [WebMethod(Description = " 数据看板（销售关键数据）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStatsBoardOfSaleReport(string BelratorValue)
        {
            ReqJsonGetStatsBoardOfBuySaleReport rootObject = (ReqJsonGetStatsBoardOfBuySaleReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetStatsBoardOfBuySaleReport));
            BLL.Interface.DataKanBan report = new BLL.Interface.DataKanBan();
            return JsonConvert.SerializeObject(report.GetStatsBoardOfSaleReport(rootObject));
        }
        #endregion

        #region 数据看板（采购、销售趋势）
        /// <summary>
        /// Dashboard purchase and sales trends.
        /// </summary>
        [WebMethod(Description = " 数据看板（采购、销售趋势）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStatsBoardOfBuySaleTrendReport(string BelratorValue)
        {
            ReqJsonGetStatsBoardOfBuySaleTrendReport rootObject = (ReqJsonGetStatsBoardOfBuySaleTrendReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetStatsBoardOfBuySaleTrendReport));
            BLL.Interface.DataKanBan report = new BLL.Interface.DataKanBan();
            return JsonConvert.SerializeObject(report.GetStatsBoardOfBuySaleTrendReport(rootObject));
        }
        #endregion

        #region  数据看板（客户欠款、供应商欠款）
        /// <summary>
        /// Dashboard customer and supplier balances owed.
        /// </summary>
        [WebMethod(Description = " 数据看板（客户欠款、供应商欠款）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStatsBoardOfARAPTotalReport(string BelratorValue)
        {
            ReqJsonGetStatsBoardOfARAPTotalReport rootObject = (ReqJsonGetStatsBoardOfARAPTotalReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetStatsBoardOfARAPTotalReport));
            BLL.Interface.DataKanBan report = new BLL.Interface.DataKanBan();
            return JsonConvert.SerializeObject(report.GetStatsBoardOfARAPTotalReport(rootObject));
        }
        #endregion

        #region 数据看板（近30天数据：客户、商品、仓库、职员销售排行）
        /// <summary>
        /// Dashboard sales rankings by customer, product, warehouse and employee for the recent
        /// period.
        /// </summary>
        [WebMethod(Description = " 数据看板（近30天数据：客户、商品、仓库、职员销售排行）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStatsBoardOfSaleTopReport(string BelratorValue)
        {
            ReqJsonGetStatsBoardOfSaleTopReport rootObject = (ReqJsonGetStatsBoardOfSaleTopReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetStatsBoardOfSaleTopReport));
            BLL.Interface.DataKanBan report = new BLL.Interface.DataKanBan();
            return JsonConvert.SerializeObject(report.GetStatsBoardOfSaleTopReport(rootObject));
        }
        #endregion

    
        #region 数据看板（库存金额占比）
        /// <summary>
        /// Dashboard share of stock value.
        /// </summary>
        [WebMethod(Description = " 数据看板（库存金额占比）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetStatsBoardOfInventoryTopReport(string BelratorValue)
        {
            ReqJsonGetStatsBoardOfInventoryTopReport rootObject = (ReqJsonGetStatsBoardOfInventoryTopReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetStatsBoardOfInventoryTopReport));
            BLL.Interface.DataKanBan report = new BLL.Interface.DataKanBan();
            return JsonConvert.SerializeObject(report.GetStatsBoardOfInventoryTopReport(rootObject));
        }
        #endregion

        #region 收款统计报表
        /// <summary>
        /// Collection statistics, served by GetPTypeSaleReport.
        /// </summary>
        [WebMethod(Description = " 收款统计报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetCollectionReport(string BelratorValue)
        {
            ReqJsonGetCollectionReport rootObject = (ReqJsonGetCollectionReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetCollectionReport));
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetCollectionReport(rootObject));
        }
        #endregion

        #region 差异化：获取往来单位合并数据（7.3+）
        /// <summary>
        /// Differential download of merged customer data.
        /// </summary>
        [WebMethod(Description = "差异化：获取往来单位合并数据（7.3+）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetDifDloadInfoByBType(string BelratorValue)
        {
            ReqJsonGetDifDloadInfoByBType rootObject = (ReqJsonGetDifDloadInfoByBType)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetDifDloadInfoByBType));
            BLL.Interface.UpdateRalmevelDatabase update = new BLL.Interface.UpdateRalmevelDatabase();
            return JsonConvert.SerializeObject(update.GetDifDloadInfoByBType(rootObject));
        }
        #endregion

        #region  差异化：获取商品合并数据（7.3+）
        /// <summary>
        /// Differential download of merged product data.
        /// </summary>
        [WebMethod(Description = "差异化：获取商品合并数据（7.3+）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetDifDloadInfoByPType(string BelratorValue)
        {
            ReqJsonGetDifDloadInfoByPType rootObject = (ReqJsonGetDifDloadInfoByPType)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetDifDloadInfoByPType));
            BLL.Interface.UpdateRalmevelDatabase update = new BLL.Interface.UpdateRalmevelDatabase();
            return JsonConvert.SerializeObject(update.GetDifDloadInfoByPType(rootObject));
        }
        #endregion

        #region 会员卡：获取储值会员卡信息
        /// <summary>
        /// Stored-value VIP card information.
        /// </summary>
        [WebMethod(Description = " 会员卡：获取储值会员卡信息"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetVipStoredCard(string BelratorValue)
        {
            ReqJsonGetVipStoredCard rootObject = (ReqJsonGetVipStoredCard)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetVipStoredCard));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.GetVipStoredCard(rootObject));
        }
        #endregion

        #region 获取机构内部往来报表
        /// <summary>
        /// Internal transactions between branches. This and the four reports after it use
        /// BranchReport.
        /// </summary>
        [WebMethod(Description = " 获取机构内部往来报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBranchInteriorReport(string BelratorValue)
        {
            ReqJsonGetBranchInteriorReport rootObject = (ReqJsonGetBranchInteriorReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBranchInteriorReport));
            BLL.Interface.BranchReport report = new BLL.Interface.BranchReport();
            return JsonConvert.SerializeObject(report.GetBranchInteriorReport(rootObject));
        }
        #endregion

        #region 获取机构内部往来明细报表
        /// <summary>
        /// Detail of internal transactions between branches.
        /// </summary>
        [WebMethod(Description = " 获取机构内部往来明细报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBranchInteriorDetailReport(string BelratorValue)
        {
            ReqJsonGetBranchInteriorDetailReport rootObject = (ReqJsonGetBranchInteriorDetailReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBranchInteriorDetailReport));
            BLL.Interface.BranchReport report = new BLL.Interface.BranchReport();
            return JsonConvert.SerializeObject(report.GetBranchInteriorDetailReport(rootObject));
        }
        #endregion

        #region 机构采购汇总统计报表
        /// <summary>
        /// Branch purchase summary.
        /// </summary>
        [WebMethod(Description = " 机构采购汇总统计报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetSTypeBuyReport(string BelratorValue)
        {
            ReqJsonGetSTypeBuyReport rootObject = (ReqJsonGetSTypeBuyReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetSTypeBuyReport));
            BLL.Interface.BranchReport report = new BLL.Interface.BranchReport();
            return JsonConvert.SerializeObject(report.GetSTypeBuyReport(rootObject));
        }
        #endregion

        #region 机构采购二级商品统计报表
        /// <summary>
        /// Second-level branch purchase report by product.
        /// </summary>
        [WebMethod(Description = " 机构采购二级商品统计报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetSTypeBuyPTypeReport(string BelratorValue)
        {
            ReqJsonGetSTypeBuyPTypeReport rootObject = (ReqJsonGetSTypeBuyPTypeReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetSTypeBuyPTypeReport));
            BLL.Interface.BranchReport report = new BLL.Interface.BranchReport();
            return JsonConvert.SerializeObject(report.GetSTypeBuyPTypeReport(rootObject));
        }
        #endregion

        #region 机构采购三级商品明细报表
        /// <summary>
        /// Third-level branch purchase detail by product.
        /// </summary>
        [WebMethod(Description = " 机构采购三级商品明细报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetSTypeBuyPTypeDetailReport(string BelratorValue)
        {
            ReqJsonGetSTypeBuyPTypeDetailReport rootObject = (ReqJsonGetSTypeBuyPTypeDetailReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetSTypeBuyPTypeDetailReport));
            BLL.Interface.BranchReport report = new BLL.Interface.BranchReport();
            return JsonConvert.SerializeObject(report.GetSTypeBuyPTypeDetailReport(rootObject));
        }
        #endregion

        #region 服装NET获取职员业绩统计报表
        /// <summary>
        /// Employee performance report for FZNet editions.
        /// </summary>
        [WebMethod(Description = " 服装NET获取职员业绩统计报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetETypeBusinessReportByFZNet(string BelratorValue)
        {
            ReqJsonGetETypeBusinessReportByFZNet rootObject = (ReqJsonGetETypeBusinessReportByFZNet)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetETypeBusinessReportByFZNet));
            BLL.Interface.BranchReport report = new BLL.Interface.BranchReport();
            return JsonConvert.SerializeObject(report.GetETypeBusinessReportByFZNet(rootObject));
        }
        #endregion

        #region 服装S获取职员业绩统计报表
        /// <summary>
        /// Employee performance report for FZS editions.
        /// </summary>
        [WebMethod(Description = " 服装S获取职员业绩统计报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetETypeBusinessReportByFZS(string BelratorValue)
        {
            ReqJsonGetETypeBusinessReportByFZS rootObject = (ReqJsonGetETypeBusinessReportByFZS)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetETypeBusinessReportByFZS));
            BLL.Interface.BranchReport report = new BLL.Interface.BranchReport();
            return JsonConvert.SerializeObject(report.GetETypeBusinessReportByFZS(rootObject));
        }
        #endregion

        #region 获取往来单位应收应付余额
        /// <summary>
        /// Customer receivable/payable balances through GetStockReport.GetBTypeAPARTotal.
        /// </summary>
        [WebMethod(Description = " 获取往来单位应收应付余额"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBTypeBranchAPARTotal(string BelratorValue)
        {
            ReqJsonGetBTypeAPARTotal rootObject = (ReqJsonGetBTypeAPARTotal)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBTypeAPARTotal));
            BLL.Interface.GetStockReport report = new BLL.Interface.GetStockReport();
            return JsonConvert.SerializeObject(report.GetBTypeAPARTotal(rootObject));
        }
        #endregion

        #region 单据查询
        /// <summary>
        /// Bill query, list level; the head and body calls below share the BillReportOfBil class.
        /// </summary>
        [WebMethod(Description = " 单据查询"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillReportOfBillList(string BelratorValue)
        {
            ReqJsonGetBillReportOfBillList rootObject = (ReqJsonGetBillReportOfBillList)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBillReportOfBillList));
            BLL.Interface.BillReportOfBil report = new BLL.Interface.BillReportOfBil();
            return JsonConvert.SerializeObject(report.GetBillReportOfBillList(rootObject));
        }
        #endregion

        #region 单据查询
        /// <summary>
        /// Bill query, header of one bill.
        /// </summary>
        [WebMethod(Description = " 单据查询"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillReportOfBillHead(string BelratorValue)
        {
            ReqJsonGetBillReportOfBillHead rootObject = (ReqJsonGetBillReportOfBillHead)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBillReportOfBillHead));
            BLL.Interface.BillReportOfBil report = new BLL.Interface.BillReportOfBil();
            return JsonConvert.SerializeObject(report.GetBillReportOfBillHead(rootObject));
        }
        #endregion

        #region 单据查询
        /// <summary>
        /// Bill query, body lines of one bill.
        /// </summary>
        [WebMethod(Description = " 单据查询"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillReportOfBillBody(string BelratorValue)
        {
            ReqJsonGetBillReportOfBillBody rootObject = (ReqJsonGetBillReportOfBillBody)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBillReportOfBillBody));
            BLL.Interface.BillReportOfBil report = new BLL.Interface.BillReportOfBil();
            return JsonConvert.SerializeObject(report.GetBillReportOfBillBody(rootObject));
        }
        #endregion

        #region 单据联查
        /// <summary>
        /// Joint search across related bills.
        /// </summary>
        [WebMethod(Description = " 单据联查"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBillJointSearchOfBillList(string BelratorValue)
        {
            ReqJsonGetBillJointSearchOfBillList rootObject = (ReqJsonGetBillJointSearchOfBillList)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBillJointSearchOfBillList));
            BLL.Interface.BillReportOfBil report = new BLL.Interface.BillReportOfBil();
            return JsonConvert.SerializeObject(report.GetBillJointSearchOfBillList(rootObject));
        }
        #endregion

        #region 系统接口
        /// <summary>
        /// Stores phone information. The same folder comparison as PhoneChecked chooses the regular
        /// or virtual data class. Success becomes "1" or "0", and a "0" puts the failure text in
        /// both MsgType and Detail. There is no try block, so exceptions leave the method.
        /// </summary>
        [WebMethod(Description = " 系统接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string SubmitPhoneInfo(string BelratorValue)
        {
            ReqJsonSubmitPhoneInfo rootObject = (ReqJsonSubmitPhoneInfo)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonSubmitPhoneInfo));
           
                bool success = false;

                string file1 = System.Web.HttpRuntime.AppDomainAppPath.TrimEnd(new char[] { '\\' });
                string file2 = System.Web.HttpRuntime.AppDomainAppPath.TrimEnd(new char[] { '\\' });
                HttpContext context = HttpContext.Current;
                if (context != null)
                {

                    file1 = context.Server.MapPath("~/").TrimEnd(new char[] { '\\' });
                    file2 = context.Server.MapPath("/").TrimEnd(new char[] { '\\' });
                }
                int index = file1.LastIndexOf(@"\");
                int index2 = file2.LastIndexOf(@"\");
                string slot = file1.Substring(index + 1);
                string slot2 = file2.Substring(index2 + 1);
                if (slot.Contains("管家婆物联通"))
                {

                    BLL.Interface.NEWBelrator_Data newData = new BLL.Interface.NEWBelrator_Data();
                    success = newData.SubmitPhoneInfo(rootObject);
                }
                else {

                    if (slot.ToUpper().Trim() != slot2.ToUpper().Trim())
                    {
                        BLL.Interface.NEWBelrator_VirtualData newData = new BLL.Interface.NEWBelrator_VirtualData();
                        success = newData.SubmitPhoneInfo(rootObject, slot);
                    }
                    else
                    {
                        BLL.Interface.NEWBelrator_Data newData = new BLL.Interface.NEWBelrator_Data();
                        success = newData.SubmitPhoneInfo(rootObject);
                    }
                }


                ResponseJson ResData = new ResponseJson()
                {
                    Success = success ? "1" : "0",
                    MsgType = success ? "" : "提交信息失败",
                    Detail = success ? "" : "提交信息失败",
                };
                return JsonConvert.SerializeObject(ResData);
            
        }
        #endregion
        #region 获取管辖权限用户列表
        /// <summary>
        /// Users within the caller's jurisdiction, through Belrator_UserSignData.
        /// </summary>
        [WebMethod(Description = "获取管辖权限用户列表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetJurisdictionalUserList(string BelratorValue)
        {
            ReqBaseJson rootObject = (ReqBaseJson)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqBaseJson));
            BLL.Interface.Belrator_UserSignData report = new BLL.Interface.Belrator_UserSignData();
            return JsonConvert.SerializeObject(report.GetJurisdictionalUserList(rootObject));
        }
        #endregion

        #region 开单：获取机构配送价格跟踪接口（7.5+）
        /// <summary>
        /// Branch delivery price tracking for bill entry.
        /// </summary>
        [WebMethod(Description = "开单：获取机构配送价格跟踪接口（7.5+）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBranchPriceTrack(string BelratorValue)
        {
            ReqJsonGetBranchPriceTrack rootObject = (ReqJsonGetBranchPriceTrack)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetBranchPriceTrack));
            BLL.Interface.GetPriceTrack report = new BLL.Interface.GetPriceTrack();
            return JsonConvert.SerializeObject(report.GetBranchPriceTrack(rootObject));
        }
        #endregion

        #region 获取销售利润排行报表
        /// <summary>
        /// Sales profit ranking.
        /// </summary>
        [WebMethod(Description = "获取销售利润排行报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetSaleProfitRanking(string BelratorValue)
        {
            ReqJsonGetSaleProfitRanking rootObject = (ReqJsonGetSaleProfitRanking)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetSaleProfitRanking));
            BLL.Interface.GetSaleInfo report = new BLL.Interface.GetSaleInfo();
            return JsonConvert.SerializeObject(report.GetSaleProfitRanking(rootObject));
        }
        #endregion

        #region 获取单商品颜色尺码销售排行
        /// <summary>
        /// Colour and size sales ranking for a single product.
        /// </summary>
        [WebMethod(Description = " 获取单商品颜色尺码销售排行"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetOnePTypeColorSizeSaleRanking(string BelratorValue)
        {
            ReqJsonGetOnePTypeColorSizeSaleRanking rootObject = (ReqJsonGetOnePTypeColorSizeSaleRanking)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetOnePTypeColorSizeSaleRanking));
            BLL.Interface.GetSaleInfo report = new BLL.Interface.GetSaleInfo();
            return JsonConvert.SerializeObject(report.GetOnePTypeColorSizeSaleRanking(rootObject));
        }
        #endregion

        #region 配货验收
        /// <summary>
        /// Distribution acceptance through SubmitBill.SubmitSendBillCheck. By contrast,
        /// UpLoadBillAcceptanceServer stores lines itself and then calls SubmitSendCheckBill.
        /// </summary>
        [WebMethod(Description = "配货验收"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string SubmitSendBillCheck(string BelratorValue)
        {
            ReqJsonSubmitSendBillCheck rootObject = (ReqJsonSubmitSendBillCheck)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonSubmitSendBillCheck));
            BLL.Interface.SubmitBill report = new BLL.Interface.SubmitBill();
            return JsonConvert.SerializeObject(report.SubmitSendBillCheck(rootObject));
        }
        #endregion

        #region 获取商品销售记录报表
        /// <summary>
        /// Product sales record report.
        /// </summary>
        [WebMethod(Description = "获取商品销售记录报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPTypeSaleBillDetailReport(string BelratorValue)
        {
            ReqJsonGetPTypeSaleBillDetailReport rootObject = (ReqJsonGetPTypeSaleBillDetailReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetPTypeSaleBillDetailReport));
            BLL.Interface.GetPTypeSaleReport report = new BLL.Interface.GetPTypeSaleReport();
            return JsonConvert.SerializeObject(report.GetPTypeSaleBillDetailReport(rootObject));
        }
        #endregion

        #region 获取会员消费统计报表
        /// <summary>
        /// VIP consumption statistics.
        /// </summary>
        [WebMethod(Description = "获取会员消费统计报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetVipCardConsumeReport(string BelratorValue)
        {
            ReqJsonGetVipCardConsumeReport rootObject = (ReqJsonGetVipCardConsumeReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetVipCardConsumeReport));
            BLL.Interface.GetVipCard card = new BLL.Interface.GetVipCard();
            return JsonConvert.SerializeObject(card.GetVipCardConsumeReport(rootObject));
        }
        #endregion
        #region 获取商品库存分布明细报表
        /// <summary>
        /// Product stock distribution detail through GetFZStockReport.
        /// </summary>
        [WebMethod(Description = "商品库存分布明细报表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPTypeStockAreaDetailReport(string BelratorValue)
        {
            ReqJsonGetPTypeStockAreaDetailReport rootObject = (ReqJsonGetPTypeStockAreaDetailReport)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonGetPTypeStockAreaDetailReport));
            BLL.Interface.GetFZStockReport report = new BLL.Interface.GetFZStockReport();
            return JsonConvert.SerializeObject(report.GetPTypeStockAreaDetailReport(rootObject));
        }
        #endregion

        #region 获取权限
        /// <summary>
        /// Returns the backend's string unchanged. Any exception, including a malformed request,
        /// gives the empty JSON object "{}".
        /// </summary>
        [WebMethod(Description = "在线获取权限")]
        public string GetUserLimits(string BelratorValue)
        {
            try
            {
                UserLimits rootObject = (UserLimits)JsonConvert.DeserializeObject(BelratorValue, typeof(UserLimits));
                BLL.Interface.WeChatBaseBll report = new BLL.Interface.WeChatBaseBll();
                return report.GetUserLimits(rootObject);
            }
            catch(Exception)
            {
                return "{}";
            }
        }
        #endregion
        #region 获取商品信息
        /// <summary>
        /// Product list filtered by parent, code, name, PY, Stand and Type. It shares PBSGetObject
        /// with the warehouse, customer, employee and branch lists below.
        /// </summary>
        [WebMethod(Description = "获取商品信息")]
        public string GetPtypeList(string BelratorValue)
        {
            PBSGetObject rootObject = (PBSGetObject)JsonConvert.DeserializeObject(BelratorValue, typeof(PBSGetObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetPtypeList(rootObject.DbName, rootObject.LoginID, rootObject.EditionName, rootObject.Parid, rootObject.UserCode, rootObject.FullName, rootObject.PY, rootObject.Stand,rootObject.Type, rootObject.CountNub));
        }
  #endregion
        #region 获取仓库信息
        /// <summary>
        /// Warehouse list under a parent, for a branch (StypeID).
        /// </summary>
        [WebMethod(Description = "获取仓库信息")]
        public string GetStockList(string BelratorValue)
        {
            PBSGetObject rootObject = (PBSGetObject)JsonConvert.DeserializeObject(BelratorValue, typeof(PBSGetObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetStockList(rootObject.DbName,rootObject.LoginID,rootObject.EditionName,rootObject.Parid,rootObject.CountNub,rootObject.UserCode,rootObject.StypeID));
        }
        #endregion
        #region 获取往来单位信息
        /// <summary>
        /// Customer list filtered by code, name, phone and PY.
        /// </summary>
        [WebMethod(Description = "获取往来单位信息")]
        public string GetBtypeList(string BelratorValue)
        {
            PBSGetObject rootObject = (PBSGetObject)JsonConvert.DeserializeObject(BelratorValue, typeof(PBSGetObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetCustomerWx(rootObject.DbName,rootObject.LoginID,rootObject.EditionName,rootObject.Parid,rootObject.UserCode,rootObject.FullName,rootObject.Tel,rootObject.PY,rootObject.CountNub));
        }
        #endregion
        #region 获取经手人信息
        /// <summary>
        /// Employee list under a parent.
        /// </summary>
        [WebMethod(Description = "获取经手人信息")]
        public string GetEmployeeList(string BelratorValue)
        {
            PBSGetObject rootObject = (PBSGetObject)JsonConvert.DeserializeObject(BelratorValue, typeof(PBSGetObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetEmployeeList(rootObject.DbName,rootObject.LoginID,rootObject.EditionName,rootObject.Parid,rootObject.CountNub,rootObject.UserCode));
        }
        #endregion
        #region 获取分支机构信息
        /// <summary>
        /// Branch list under a parent.
        /// </summary>
        [WebMethod(Description = "获取分支机构信息")]
        public string GetSTypeList(string BelratorValue)
        {
            PBSGetObject rootObject = (PBSGetObject)JsonConvert.DeserializeObject(BelratorValue, typeof(PBSGetObject));
            BLL.Interface.WeChatBaseBll belrator = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(belrator.GetSTypeList(rootObject.DbName, rootObject.LoginID, rootObject.EditionName, rootObject.Parid, rootObject.CountNub, rootObject.UserCode));
        }
        #endregion

        #region 获取往来单位详情接口
        /// <summary>
        /// Detail of one customer for a login.
        /// </summary>
        [WebMethod(Description = "获取往来单位详情接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetBTypeDetailInfo(string BelratorValue)
        {
            GetBTypeDetailInfoObject rootObject = (GetBTypeDetailInfoObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetBTypeDetailInfoObject));

            BLL.Interface.WeChatBaseBll list = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(list.GetBTypeDetailInfo(rootObject.DbName, rootObject.EditionName, rootObject.BTypeID, rootObject.LoginID));
        }
        #endregion

        #region 获取单个商品的库存信息
        /// <summary>
        /// Stock information for one product. It shares its request type with the price call below.
        /// </summary>
        [WebMethod(Description = "获取单个商品的库存信息"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPtypeStock(string BelratorValue)
        {
            GetPTypeDetailInfoObject rootObject = (GetPTypeDetailInfoObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetPTypeDetailInfoObject));
            BLL.Interface.WeChatBaseBll list = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(list.GetPtypeStock(rootObject));
        }
        #endregion

        #region 获取商品价格信息
        /// <summary>
        /// Price information for one product.
        /// </summary>
        [WebMethod(Description = "获取商品价格信息"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string GetPtypePrice(string BelratorValue)
        {
            GetPTypeDetailInfoObject rootObject = (GetPTypeDetailInfoObject)JsonConvert.DeserializeObject(BelratorValue, typeof(GetPTypeDetailInfoObject));
            BLL.Interface.WeChatBaseBll list = new BLL.Interface.WeChatBaseBll();
            return JsonConvert.SerializeObject(list.GetPtypePrice(rootObject));
        }
        #endregion

        #region 提交画像
        /// <summary>
        /// Stores user portrait data. The reply is an empty string whatever UploadUserPortrayal
        /// does, and exceptions propagate out of the method.
        /// </summary>
        [WebMethod(Description = "提交画像"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string UploadUserPortrayal(string BelratorValue)
        {
            UploadUserPortrayal rootObject = (UploadUserPortrayal)JsonConvert.DeserializeObject(BelratorValue, typeof(UploadUserPortrayal));
            BLL.Interface.WeChatBaseBll publicBLL = new BLL.Interface.WeChatBaseBll();
            publicBLL.UploadUserPortrayal(rootObject);
            return "";
        }
        #endregion

        /// <summary>
        /// This method has no WebMethod attribute, so ASMX does not expose it as an operation. It
        /// returns server time without milliseconds.
        /// </summary>
        public string GetServerDateTime(string BelratorValue)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        #region 用户绑定会员卡接口
        /// <summary>
        /// Binds a user to a VIP card. This and the following calls use Wx_VipCardInfo.
        /// </summary>
        [WebMethod(Description = " 用户绑定会员卡接口"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string Wx_UserBindVipCard(string BelratorValue)
        {
            ReqJsonwx_UserBindVipCard rootObject = (ReqJsonwx_UserBindVipCard)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonwx_UserBindVipCard));
            BLL.Interface.Wx_VipCardInfo publicBLL = new BLL.Interface.Wx_VipCardInfo();

            return JsonConvert.SerializeObject(publicBLL.Wx_UserBindVipCard(rootObject));
        }
        #endregion

        #region 用户修改密码
        /// <summary>
        /// Changes a VIP user's password.
        /// </summary>
        [WebMethod(Description = " 用户修改密码"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string Wx_UserModifyPassWord(string BelratorValue)
        {
            ReqJsonwx_UserModifyPassWord rootObject = (ReqJsonwx_UserModifyPassWord)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonwx_UserModifyPassWord));
            BLL.Interface.Wx_VipCardInfo publicBLL = new BLL.Interface.Wx_VipCardInfo();
            return JsonConvert.SerializeObject(publicBLL.Wx_UserModifyPassWord(rootObject));
        }
        #endregion

        #region 获取会员主信息
        /// <summary>
        /// Main VIP information for a user.
        /// </summary>
        [WebMethod(Description = " 获取会员主信息"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string Wx_GetUserVipCardInfo(string BelratorValue)
        {
            ReqJsonwx_GetUserVipCardInfo rootObject = (ReqJsonwx_GetUserVipCardInfo)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonwx_GetUserVipCardInfo));
            BLL.Interface.Wx_VipCardInfo publicBLL = new BLL.Interface.Wx_VipCardInfo();
            return JsonConvert.SerializeObject(publicBLL.Wx_GetUserVipCardInfo(rootObject));
        }
        #endregion

        #region 获取会员积分明细接口（倒序）
        /// <summary>
        /// VIP points history, newest first.
        /// </summary>
        [WebMethod(Description = " 获取会员积分明细接口（倒序）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string Wx_GetUserIntegralDetail(string BelratorValue)
        {
            ReqJsonwx_GetUserIntegralDetail rootObject = (ReqJsonwx_GetUserIntegralDetail)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonwx_GetUserIntegralDetail));
            BLL.Interface.Wx_VipCardInfo publicBLL = new BLL.Interface.Wx_VipCardInfo();
            return JsonConvert.SerializeObject(publicBLL.Wx_GetUserIntegralDetail(rootObject));
        }
        #endregion

        #region 获取会员储值明细接口（倒序）
        /// <summary>
        /// VIP stored-value history, newest first.
        /// </summary>
        [WebMethod(Description = " 获取会员储值明细接口（倒序）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string Wx_GetUserStoredDetail(string BelratorValue)
        {
            ReqJsonwx_GetUserStoredDetail rootObject = (ReqJsonwx_GetUserStoredDetail)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonwx_GetUserStoredDetail));
            BLL.Interface.Wx_VipCardInfo publicBLL = new BLL.Interface.Wx_VipCardInfo();
            return JsonConvert.SerializeObject(publicBLL.Wx_GetUserStoredDetail(rootObject));
        }
        #endregion

        #region 获取会员寄存商品列表
        /// <summary>
        /// List of goods a VIP has deposited.
        /// </summary>
        [WebMethod(Description = " 获取会员寄存商品列表"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string Wx_GetUserDepositPTypeList(string BelratorValue)
        {
            ReqJsonwx_GetUserDepositPTypeList rootObject = (ReqJsonwx_GetUserDepositPTypeList)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonwx_GetUserDepositPTypeList));
            BLL.Interface.Wx_VipCardInfo publicBLL = new BLL.Interface.Wx_VipCardInfo();
            return JsonConvert.SerializeObject(publicBLL.Wx_GetUserDepositPTypeList(rootObject));
        }

        /// <summary>
        /// Detail of a VIP's deposited goods, newest first.
        /// </summary>
        [WebMethod(Description = "获取会员寄存商品明细列表（倒序）"), ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public string Wx_GetUserDepositPTypeDetail(string BelratorValue)
        {
            ReqJsonwx_GetUserDepositPTypeDetail rootObject = (ReqJsonwx_GetUserDepositPTypeDetail)JsonConvert.DeserializeObject(BelratorValue, typeof(ReqJsonwx_GetUserDepositPTypeDetail));
            BLL.Interface.Wx_VipCardInfo publicBLL = new BLL.Interface.Wx_VipCardInfo();
            return JsonConvert.SerializeObject(publicBLL.Wx_GetUserDepositPTypeDetail(rootObject));
        }
        #endregion 

    }
}
