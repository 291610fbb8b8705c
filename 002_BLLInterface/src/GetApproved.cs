/*
 * Serves the bill approval workflow to the phone interface: lists of unaudited bills and their
 * counts per type, audit and un-audit, the audit reason, the audit right check, the audit history
 * and the check for repeated audits. Most methods get a backend object for the edition name,
 * change the request's bill type in place with Billtype.ConverToGraspBillID or GetBillIndexType,
 * call the backend and copy each result row into a DTO made only of strings. Submitting an audit
 * on editions whose name contains "FZNet" can first need an index write and a check write-back
 * before BillAuditingDeal runs. The audit history is built from a delimited BillDetail string and
 * matched to the list of approvers. It is then sorted and given elapsed-day counts by DateDiff.
 */
using DBUtility;
using DBUtility.PhoneInterface;
using Model.JsonClass;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
namespace BLL.Interface
{
    /// <summary>
    /// Holds no state; every method builds a new backend object from the edition name it is given.
    /// </summary>
    public class GetApproved
    {
        /// <summary>
        /// 获取未审核单据列表（已发送）
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public List<ApprovedBillListData> GetApprovedBillList(GetApprovedBillList json)
        {
            var returnList = new List<ApprovedBillListData>();
            var phoneobj = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // The caller's request object is changed in place, so BillType holds the converted id
            // after the call.
            json.BillType = Billtype.ConverToGraspBillID(json.BillType, json.DbName);
            var dt = phoneobj.GetApprovedBillList(json);
            // Every column is copied with ToString, so a database null comes out as an empty
            // string rather than null.
            foreach (DataRow dr in dt.Rows)
            {
                returnList.Add(new ApprovedBillListData
                {
                    BillNumberID = dr["BillNumberID"].ToString(),
                    BillCode = dr["BillCode"].ToString(),
                    BillDate = dr["BillDate"].ToString(),
                    BillTotal = dr["BillTotal"].ToString(),
                    BillType = dr["BillType"].ToString(),
                    BillTypeName = dr["BillTypeName"].ToString(),
                    Comment = dr["Comment"].ToString(),
                    Explain = dr["Explain"].ToString(),
                    BTypeID = dr["BTypeID"].ToString(),
                    BTypeName = dr["BTypeName"].ToString(),
                    ETypeID = dr["ETypeID"].ToString(),
                    ETypeName = dr["ETypeName"].ToString(),
                    CheckeName = dr["CheckeName"].ToString(),
                    AudType = dr["AudType"].ToString(),
                    BranchID = dr["BranchID"].ToString(),
                    BranchName= dr["BranchName"].ToString()
                });
            }
            return returnList;
        }

        /// <summary>
        /// 获取单据信息
        /// </summary>
        public class ApprovedBillListData
        {
            public string BillNumberID { get; set; }

            public string BillType { get; set; }
            public string BillTypeName { get; set; }
            public string BillDate { get; set; }
            public string BillCode { get; set; }
            public string BillTotal { get; set; }
            public string Comment { get; set; }
            public string Explain { get; set; }

            public string CheckeName { get; set; }
            public string BTypeID { get; set; }
            public string BTypeName { get; set; }
            public string ETypeID { get; set; }
            public string ETypeName { get; set; }
            public string AudType { get; set; }
            public string BranchID { get; set; }
            public string BranchName { get; set; }
        }

        /// <summary>
        /// 获得未审核单据数量
        /// </summary>
        public List<AuditBillQtyData> GetAuditBillQty(GetAuditBillQty json)
        {
            var returnList = new List<AuditBillQtyData>();
            var phoneobj = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            // No bill-type conversion is done here; the backend returns one row per bill type with
            // its count.
            var dt = phoneobj.GetAuditBillQty(json);
            foreach (DataRow dr in dt.Rows)
            {
                returnList.Add(new AuditBillQtyData
                {
                    BillType = dr["BillType"].ToString(),
                    BillTypeName = dr["BillTypeName"].ToString(),
                    BillQty = dr["BillQty"].ToString()
                });
            }
            return returnList;
        }

        /// <summary>
        /// 获得未审核单据相关数据
        /// </summary>
        public class AuditBillQtyData
        {
            public string BillType { get; set; }
            public string BillTypeName { get; set; }
            public string BillQty { get; set; }
        }

        /// <summary>
        /// 提交审核
        /// </summary>
        public List<SubmitBillAuditData> SubmitBillAudit(SubmitBillAudit json)
        {
            var returnList = new List<SubmitBillAuditData>();
            // The result starts out as a failure, so an AuditType other than "1" or "2" returns it
            // with MsgType "审核类型为空" unchanged.
            var retObj = new SubmitBillAuditData { Detail = "审核失败", MsgType = "审核类型为空", Success = "0" };//初始化为审核失败
            var phoneobj = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            Belrator_BillIndex index = new Belrator_BillIndex();
            if (json.AuditType == "1")//审核
            {
                // The original type name is kept here because json.BillIType is overwritten with
                // the step code on the next line, and the FZNet checks below need the name.
                var BillIType = json.BillIType;
                json.BillIType = GetBillIndexType(json.BillIType);
                // The contains test is case-sensitive here, unlike the upper-cased test in
                // GetBillAuditHistory.
                if (json.EditionName.Contains("FZNet"))
                {
                    if (!string.IsNullOrEmpty(json.AuditCheckBillID))
                    {
                        // Only these eight bill types take the extra FZNet path; other types, or a
                        // request with no AuditCheckBillID, go straight to BillAuditingDeal.
                        if (BillIType == "Buy" || BillIType == "BuyBack" || BillIType == "Sale" || BillIType == "SaleBack" || BillIType == "SamePick" || BillIType == "SameSendCheck"
                            || BillIType == "DistinctMove" || BillIType == "DistinctPick")
                        {
                            // The index write must report a positive count before anything is
                            // written back; otherwise the audit is not tried at all.
                            int flag = index.SubmitAuditCheckData(json, BillIType);
                            if (flag>0)
                            {
                                bool isLastLevel = phoneobj.IsLastLevel(json, BillIType);
                                // The check data must be written back successfully before
                                // BillAuditingDeal runs; on failure the bill stays unaudited.
                                if (phoneobj.AuditCheckData(json, BillIType))
                                {
                                    BillAuditingDeal(json, ref retObj, phoneobj);
                                }
                                else
                                {
                                    retObj.Detail = "回写管家婆校验失败";
                                    retObj.MsgType = "回写管家婆校验失败";
                                    retObj.Success = "0";
                                }
                            }
                            else
                            {
                                retObj.Detail = "提交物联通表失败";
                                retObj.MsgType = "提交物联通表失败";
                                retObj.Success = "0";
                            }
                        }
                        else
                        {
                            BillAuditingDeal(json, ref retObj, phoneobj);
                        }
                    }
                    else
                    {
                        BillAuditingDeal(json, ref retObj, phoneobj);
                    }
                }
                else
                {
                    BillAuditingDeal(json, ref retObj, phoneobj);
                }
            }
            else if (json.AuditType == "2")//反审核
            {
                // Un-audit sends the converted bill id, not the step code from GetBillIndexType
                // that the audit branch uses.
                json.BillIType = Billtype.ConverToGraspBillID(json.BillIType, json.DbName);
                var result = phoneobj.UnCheckBill(json);
                switch (result)
                {
                    // The backend returns "0" on success.
                    case "0":
                        retObj.Detail = "反审核成功";
                        retObj.Success = "1";
                        break;
                    // Any other result is passed back as Detail, with Success still "0" and
                    // MsgType still holding its first value.
                    default:
                        retObj.Detail = result;
                        break;
                }
            }
            returnList.Add(retObj);
            return returnList;
        }

        /// <summary>
        /// 处理审核
        /// </summary>
        public void BillAuditingDeal(SubmitBillAudit json, ref SubmitBillAuditData sub, BasePhoneInterface obj)
        {
            // The backend returns a status code as text; each known code gets its own message.
            var result = obj.BillAuditingDeal(json);
            if (result == "0")
            {
                // Detail is only set on success; on a failure it keeps the value the caller set.
                sub.Detail = "审核成功";
                sub.MsgType = "1";
                sub.Success = "1";
            }
            else if (result == "-18")
            {
                sub.MsgType = "此单据的审核记录不存在";
            }
            else if (result == "-10")
            {
                sub.MsgType = "此单据已审核";
            }
            else if (result == "-13")
            {
                sub.MsgType = "单据审核不通过，无需再审核";
            }
            else
            {
                // Covers every code not named above, including an empty result.
                sub.MsgType = "该人员审核单据不符合系统规则";
            }
        }

        /// <summary>
        /// 提交审核的数据详情
        /// </summary>
        public class SubmitBillAuditData
        {
            /// <summary>
            /// 提交成功“1”，提交失败“0”
            /// </summary>
            public string Success { get; set; }

            /// <summary>
            /// 提交类型
            /// </summary>
            public string MsgType { get; set; }

            /// <summary>
            /// Set to "审核成功", "反审核成功" or a raw backend message, depending on the path taken.
            /// </summary>
            public string Detail { get; set; }
        }

        /// <summary>
        /// 获取单据的审批步骤
        /// </summary>
        /// <param name="BillIType"></param>
        /// <returns></returns>
        public string GetBillIndexType(string BillIType)
        {
            // The names are compared in upper case, so case does not matter, except for the
            // literal "8". Order-type bills give step code "0", notice bills give "2" and every
            // other type gives "1"; e.g. "saleNotice" gives "2". A null name throws.
            if (BillIType.ToUpper() == "SALEORDER" || BillIType == "8" || BillIType.ToUpper() == "BUYORDER" || BillIType.ToUpper() == "SENDORDER")
            {
                return "0";
            }
            else if (BillIType.ToUpper() == "BUYNOTICE".ToUpper() || BillIType.ToUpper() == "BUYBACKNOTICE".ToUpper() || BillIType.ToUpper() == "SALENOTICE".ToUpper()
              || BillIType.ToUpper() == "SALEBACKNOTICE".ToUpper())
            {
                return "2";
            }
            else
            {
                return "1";
            }
        }

        /// <summary>
        /// 获取审批记录
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public string GetBillAndits(GetBillAndits json)
        {
            var obj = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            json.BillType = Billtype.ConverToGraspBillID(json.BillType, json.DbName);
            var Result = obj.GetBillAndits(json);
            // The result is escaped before it is inserted into the JSON text.
            return "{\"Reason\":" + JsonConvert.ToString(Result) + "}";
        }

        /// <summary>
        /// 获取单据审核原因
        /// </summary>
        public ResponseJson GetBillAuditReason(GetBillAuditReason json)
        {
            var resp = new ResponseJson();
            try
            {
                var obj = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
                json.BillType = Billtype.ConverToGraspBillID(json.BillType, json.DbName);
                var dt = obj.GetBillAuditReason(json);
                // The backend returns one comma-separated string holding the audit mode, the
                // audit-check flag and the reason, in that order.
                if (!string.IsNullOrEmpty(dt.ToString()))
                {
                    // A string with fewer than three parts throws in the index reads, and the
                    // catch below turns that into a failure reply; any comma inside the reason
                    // cuts it short at that comma.
                    string[] num = dt.Split(',');
                    GetBillAuditReasonReturn model = new GetBillAuditReasonReturn
                    {
                        AuditMode = num[0],
                        HasAuditCheck = num[1],
                        AuditReason = num[2],
                        Comment = ""
                    };
                    resp.ToResJsonObj(model);
                }
                else
                {
                    resp.ToResJsonObj("读取数据失败", "读取数据失败");
                }
            }  
           catch (Exception ex)
            {
                // Any exception, including from the backend call, is reported as a failed read
                // with the exception message.
                resp.ToResJsonObj(ex.Message, "读取数据失败");
            }
            return resp;
        }

        /// <summary>
        /// GetBillAuditReason接口返回
        /// </summary>
        public class GetBillAuditReasonReturn
        {
            public string AuditMode { get; set; }
            public string HasAuditCheck { get; set; }
            public string AuditReason { get; set; }
            public string Comment { get; set; }
        }

        /// <summary>
        ///  经手人是否有此单的审核权限
        /// </summary>
        public int IsUserAudits(string billID, string billType, string loginID,string dBName, string editionName)
        {
            // The permission check gets the step code and the audit submission gets the converted
            // bill id; both are worked out from the same billType.
            var obj = PhoneInterfaceManger.getPhoneInterfaceVersion(editionName); var typename = Billtype.ConverToGraspBillID(billType, dBName); var type = GetBillIndexType(billType);
            // Returns -1 when the user has no right to audit this bill at this step, and otherwise
            // 1 or 0 as SubAudits succeeds or fails.
            if (obj.IsUserAudits(billID, type, dBName, loginID))
            {
                return obj.SubAudits(billID, typename, type, loginID, dBName) ? 1 : 0;
            }
            return -1;
        }

        /// <summary>
        /// 获得历史审核信息
        /// </summary>
        public List<BillAuditHistoryData> GetBillAuditHistory(GetBillAuditHistory json)
        {
            var obj = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);
            var returnList = new List<BillAuditHistoryData>();
            json.BillType = Billtype.ConverToGraspBillID(json.BillType, json.DbName);
            // The first table is the bill header, read from its first row (BillDetail,
            // AuditingType, CreateDate, FullName); the second lists one approver per row.
            DataSet ds = obj.GetBillAuditHistory(json);
            DataTable dt = ds.Tables[0];
            DataTable dt2 = ds.Tables[1];
            if (dt != null && dt.Rows.Count > 0)
            {
                // BillDetail is split into audit records here, and each record is split into its
                // fields further down.
                var detail = dt.Rows[0]["BillDetail"].ToString().Split('и');
                if (dt2 != null && dt2.Rows.Count > 0)
                {
                    string isFzNet = string.Empty;
                    foreach (DataRow item in dt2.Rows)
                    {
                        // Each approver starts as not yet audited (state "-1"); step "0" is stored
                        // as "999", which sorts after the other single-digit steps, as the levels
                        // are compared as text.
                        BillAuditHistoryData model = new BillAuditHistoryData
                        {
                            AuditUser = item["UserName"].ToString(),
                            AuditLevelName = item["StepName"].ToString(),
                            AuditLevel = item["AuditingStep"].ToString() == "0" ? "999" : item["AuditingStep"].ToString(),
                            AudState = "-1",
                            DeptName= item["DeptName"].ToString()
                        };
                        foreach (var deString in detail)
                        {
                            if (!string.IsNullOrEmpty(deString))
                            {
                                var detailArr = deString.Split('ж');
                                // FZNet editions match a record by approver name and other
                                // editions by ETypeID; when several records match, the last one
                                // wins.
                                if (json.EditionName.ToUpper().Contains("FZNET"))
                                {
                                    if (detailArr[2] == model.AuditUser)
                                    {
                                        model.AudState = detailArr[3];
                                        model.AuditReson = detailArr[4];
                                        model.BillDate = detailArr[0];
                                    }
                                }
                                else
                                {
                                    if (detailArr[2] == item["ETypeID"].ToString())
                                    {
                                        model.AudState = detailArr[3];
                                        model.AuditReson = detailArr[4];
                                        model.BillDate = detailArr[0];
                                    }
                                    // Records by user "00000" are renamed for display and kept
                                    // aside; only the last one is kept, and it is added once after
                                    // all approvers.
                                    if (detailArr[2] == "00000")
                                    {
                                        detailArr[1] = "超级用户特审";
                                        detailArr[2] = "管理员";
                                        isFzNet = string.Join("ж", detailArr);
                                    }
                                }
                            }
                        }
                        returnList.Add(model);
                    }

                    if (!string.IsNullOrEmpty(isFzNet))
                    {
                        var splitm = isFzNet.Split('ж');
                        // The kept super-user audit becomes an extra level-999 row with no
                        // approver entry.
                        returnList.Add(new BillAuditHistoryData
                        {
                            BillDate = splitm[0],
                            AuditLevelName = splitm[1],
                            AuditUser = splitm[2],
                            AudState = splitm[3],
                            AuditReson = splitm[4],
                            AuditLevel = "999",
                            UseTime = ""
                        });
                    }

                    // Sorted by level, then by state with the higher number first (state text must
                    // be an integer or Convert.ToInt32 throws), then by date.
                    returnList = returnList.OrderBy(t => t.AuditLevel)
                    .ThenByDescending(t => Convert.ToInt32(t.AudState))
                    .ThenBy(t => t.BillDate).ToList();

                    // When AuditingType is not "1" the list is sorted again with state first, then
                    // date, then level.
                    if (dt.Rows[0]["AuditingType"].ToString() != "1")
                    {
                        returnList = returnList.OrderByDescending(t => Convert.ToInt32(t.AudState))
                                        .ThenBy(t => t.BillDate).ThenBy(t => t.AuditLevel).ToList();
                    }


                    // The creator row goes at the head after sorting, with level "0", so it is
                    // left out of the elapsed-time loop below; its date stays as read on FZNet
                    // editions and becomes yyyy-MM-dd elsewhere.
                    returnList.Insert(0, new BillAuditHistoryData
                    {
                        BillDate = json.EditionName.ToUpper().Contains("FZNET") ? dt.Rows[0]["CreateDate"].ToString() : Convert.ToDateTime(dt.Rows[0]["CreateDate"]).ToString("yyyy-MM-dd"),
                        AuditUser = dt.Rows[0]["FullName"].ToString(),
                        AudState = "",
                        AuditLevel = "0",
                        AuditLevelName = "发起",
                        UseTime = ""
                    });
                }
                else
                {
                    // With no approver rows each record in the detail string is listed as-is at
                    // level 999, and no creator row is added.
                    foreach (var de in detail)
                    {
                        if (!string.IsNullOrEmpty(de))
                        {
                            var detailArr = de.Split('ж');
                            returnList.Add(new BillAuditHistoryData
                            {
                                BillDate = detailArr[0],
                                AuditLevelName = detailArr[1],
                                AuditUser = detailArr[2],
                                AudState = detailArr[3],
                                AuditReson = detailArr[4],
                                AuditLevel = "999"
                            });
                        }
                    }
                }
                // Elapsed days are counted from this date, which starts as the bill's creation
                // date.
                var oldDate = dt.Rows[0]["CreateDate"].ToString();
                foreach (var model in returnList)
                {
                    // Rows with no audit date (approvers who have not acted) and the creator row
                    // get no UseTime.
                    if (!string.IsNullOrWhiteSpace(model.BillDate.Trim()) && model.AuditLevel != "0")
                    {
                        if (oldDate == model.BillDate)
                        {
                            model.UseTime = "0";
                        }
                        else
                        {
                            model.UseTime = DateDiff(Convert.ToDateTime(oldDate), Convert.ToDateTime(model.BillDate)).ToString();
                            // When AuditingType is "1", each step counts from the date of the
                            // dated step before it; e.g. created on day 1, step 1 on day 3 and
                            // step 2 on day 7 give 2 and 4; for other types every step counts from
                            // creation.
                            if (dt.Rows[0]["AuditingType"].ToString() == "1")
                            {
                                oldDate = model.BillDate;
                            }
                        }
                        // Level-999 rows always count from the creation date, which replaces any
                        // value set just above.
                        if (model.AuditLevel == "999")
                        {
                            model.UseTime = DateDiff(Convert.ToDateTime(dt.Rows[0]["CreateDate"].ToString()), Convert.ToDateTime(model.BillDate)).ToString();
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// 判断重复审核：该审核人(UserID_)对此单据已有的审核记录
        /// </summary>
        public List<BillAuditRepeatData> GetBillAuditRepeat(GetBillAuditRepeat json)
        {
            var returnList = new List<BillAuditRepeatData>();
            // Parameterized query; a null bill id or user id is sent as an empty string. It gives
            // one row per matching audit record, joined with the user's Employee row.
            DataTable dt = DBUtility.DBManager.SQLDBManger.getDbHelper(json.DbName).Query("SELECT a.BillDetail,e.FullName FROM AuditingBill a,Employee e WHERE a.VchCode=@VchCode AND e.TypeId=@UserID",
                new System.Data.SqlClient.SqlParameter("@VchCode", SqlDbType.VarChar) { Value = json.BillNumberD ?? "" },
                new System.Data.SqlClient.SqlParameter("@UserID", SqlDbType.VarChar) { Value = json.UserID_ ?? "" }).Tables[0];
            foreach (DataRow row in dt.Rows)
            {
                // BillDetail 的审核记录以 'и' 分隔，字段以 'ж' 分隔：日期、步骤、审核人(FZNet 记姓名，其它版本记 ETypeID)、状态、原因
                foreach (var deString in row["BillDetail"].ToString().Split('и'))
                {
                    var detailArr = deString.Split('ж');
                    // Records with fewer than three fields, such as the empty piece after a
                    // trailing separator, are skipped before field 2 is read.
                    if (detailArr.Length > 2 && (detailArr[2] == json.UserID_ || detailArr[2] == row["FullName"].ToString()))
                    {
                        // One entry per matching record; the list is empty when no record names
                        // this user.
                        returnList.Add(new BillAuditRepeatData { BillDate = detailArr[0], FullName = row["FullName"].ToString() });
                    }
                }
            }
            return returnList;
        }

        public class BillAuditRepeatData
        {
            public string BillDate { get; set; }
            public string FullName { get; set; }
        }

        /// <summary>
        /// 获得历史审核信息
        /// </summary>
        public class BillAuditHistoryData
        {
            /// <summary>
            /// BillDate, AuditReson, UseTime and DeptName start as empty strings, not null; the
            /// UseTime loop calls BillDate.Trim() and relies on this for rows that never set a
            /// date.
            /// </summary>
            private string _BillDate = "";
            public string BillDate
            {
                get { return _BillDate; }
                set { _BillDate = value; }
            }
            public string AuditUser { get; set; }
            public string AudState { get; set; }

            private string _AuditReson = "";
            public string AuditReson
            {
                get { return _AuditReson; }
                set { _AuditReson = value; }
            }
            public string AuditLevel { get; set; }
            public string AuditLevelName { get; set; }

            private string _UseTime = "";
            public string UseTime
            {
                get { return _UseTime; }
                set { _UseTime = value; }
            }

            private string _DeptName = "";
            public string DeptName
            {
                get { return _DeptName; }
                set { _DeptName = value; }
            }

        }

        /// <summary>
        /// 日期差
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        private int DateDiff(DateTime dateStart, DateTime dateEnd)
        {
            // The time of day is dropped by going through the short date string, so whole calendar
            // days are counted; e.g. 23:00 one day to 01:00 the next day gives 1, and the order of
            // the two dates does not matter.
            DateTime start = Convert.ToDateTime(dateStart.ToShortDateString());
            DateTime end = Convert.ToDateTime(dateEnd.ToShortDateString());
            return Math.Abs((end - start).Days);
        }
    }
}
