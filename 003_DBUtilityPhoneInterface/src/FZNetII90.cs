/*
 * Builds SQL Server report queries as text and runs them: filtered bill lists, the header of one
 * or more bills, their item lines, VIP card consumption, and the progress of transfer-type bills.
 * Each method splices its string filters into SQL by concatenation. It chooses tables, joins and
 * WHERE clauses from IsBusiness, BillTypeID or State, runs the text on the helper that getDbHelper
 * returns for DbName, and returns the resulting DataTable. Most spliced filters first pass through
 * SqlText.Escape, and BillNumberID id lists pass through CheckIdList. The row-right joins depend
 * on the inherited BNum, KNum and PNum values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
namespace DBUtility.PhoneInterface
{
	/// <summary>
	/// Overrides five report methods of FZNetII66 and adds the private CheckIdList helper. Each
	/// override ends by running the SQL string it built against the database named by DbName.
	/// GetBusinessBillReport also runs a second, smaller query first.
	/// </summary>
	internal class FZNetII90 : FZNetII66
	{
		/// <summary>
		/// Returns the bill list for the given filters. Woolorder reads the order tables
		/// DlyNdxOrder and BakDlyOrder. Every other IsBusiness value reads dlyndx and keeps one
		/// draft state. The result is the first table of the DataSet that Query returns. SortID is
		/// accepted but not read here; rows come back newest first in both branches.
		/// </summary>
		public override DataTable GetBusinessInReport(string DbName, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string UserID, string PTypeID_)
		{
			// These reassignments must stay ahead of every string-building step below, because
			// each escaped variable is spliced into the SQL text several times and all of those
			// uses should see the escaped value.
			BillType = SqlText.Escape(BillType);
			BTypeID_ = SqlText.Escape(BTypeID_);
			STypeID_ = SqlText.Escape(STypeID_);
			ETypeID_ = SqlText.Escape(ETypeID_);
			ETypeID2_ = SqlText.Escape(ETypeID2_);
			KTypeID_ = SqlText.Escape(KTypeID_);
			DTypeID_ = SqlText.Escape(DTypeID_);
			PTypeID_ = SqlText.Escape(PTypeID_);
			BillCode = SqlText.Escape(BillCode);
			Comment = SqlText.Escape(Comment);
			BeginDate = SqlText.Escape(BeginDate);
			EndDate = SqlText.Escape(EndDate);
			JHBeginDate = SqlText.Escape(JHBeginDate);
			JHEndDate = SqlText.Escape(JHEndDate);
			ZT = SqlText.Escape(ZT);
			StringBuilder stringBuilder = new StringBuilder();
			string extraJoin = "";
			string text = "";
			string text2 = "";
			// Writes the inherited ENum field on every call, whichever branch runs, and the value
			// stays on the instance after the method returns.
			this.ENum = "1";
			DataTable result;
			// An ordinal, case-sensitive match: only the exact text Woolorder takes the
			// order-table branch, and any other spelling, including surrounding spaces, falls to
			// the else branch.
			if (IsBusiness == "Woolorder")
			{
				string text3 = "";
				// An empty or null BillType adds no condition, so every voucher type passes;
				// otherwise a.vchtype must equal the given text exactly.
				if (!string.IsNullOrEmpty(BillType))
				{
					text3 = " and  a.vchtype='" + BillType + "' ";
				}
				string text4 = "";
				// ZT filters on a.IsOver only when it is non-empty; an empty ZT leaves finished
				// and unfinished orders alike.
				if (!string.IsNullOrEmpty(ZT))
				{
					text4 = " and a.IsOver='" + ZT + "' ";
				}
				// The todate range is applied only when both ends are non-empty; if just one of
				// JHBeginDate and JHEndDate is given, neither bound is applied. Both bounds are
				// inclusive.
				if (JHBeginDate != "" && JHEndDate != "")
				{
					text4 = text4 + " and a.todate>='" + JHBeginDate + "' and a.todate<='" + JHEndDate + "'";
				}
				// An empty or all-blank STypeID_ still produces a LIKE clause; its pattern is the
				// text followed by '%', which matches any non-null BranchID but drops rows where
				// BranchID is NULL.
				if (STypeID_.ToString().Trim() == "")
				{
					text2 = "  And a.BranchID like '" + STypeID_ + "%'  ";
				}
				else
				{
					// A comma-separated list becomes one parenthesised OR group of prefix matches.
					// For "001,002,003" the result is "And (a.BranchID like '001%' or a.BranchID
					// like '002%' or a.BranchID like '003%' )". A trailing comma adds an empty
					// last item whose pattern is just '%'.
					string[] array = STypeID_.Split(new char[]
					{
						','
					});
					// A single id without commas gets the same prefix match as the empty case,
					// without parentheses.
					if (array.Length == 1)
					{
						text2 = "  And a.BranchID like '" + STypeID_ + "%'  ";
					}
					else
					{
						for (int i = 0; i < array.Length; i++)
						{
							// The first item opens the parenthesis and the last item closes it, so
							// a list of two or more always yields balanced parentheses; the
							// one-item case never reaches this loop.
							if (i == 0)
							{
								text2 = text2 + "  And (a.BranchID like '" + array[i] + "%'  ";
							}
							else if (i == array.Length - 1)
							{
								text2 = text2 + "  or a.BranchID like '" + array[i] + "%' ) ";
							}
							else
							{
								text2 = text2 + "  or a.BranchID like '" + array[i] + "%'  ";
							}
						}
					}
				}
				string text7 = "";
				// When DJTQ is the text "0", only bills whose InputNo equals ETypeID2_ are kept;
				// any other value, including null, leaves the input operator unfiltered.
				if (DJTQ == "0")
				{
					text7 = " and a.InputNo='" + ETypeID2_ + "' ";
				}
				string text10 = "";
				string text11 = "";
				// text10 holds extra joins for the main FROM clause. It is appended after "left
				// join btype c", so its Belrator_BRight join can refer to c.typeid. Moving it
				// before that join would leave c undefined. BNum "1" adds no branch-right join.
				if (this.BNum == "1")
				{
					text10 = "  ";
				}
				else
				{
					text10 = text10 + "   left join Belrator_BRight wb on c.typeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
				}
                // Both KNum branches join Stock as d, and the select list reads d.usercode and
                // d.fullname, so one of them must supply that alias. When KNum is not "1", the
                // Belrator_KRight join for UserID is added on top.
                if (this.KNum == "1")
                {
                    text10 += " left join Stock d on a.ktypeid=d.typeId ";
                }
                else
                {
                    text10 = text10 + "  left join Stock d on a.ktypeid=d.typeId   left join Belrator_KRight k on d.typeid=k.RightID    and k.Etypeid='" + UserID + "' ";
                }
                string text12 = "";
				string text13 = "";
				string text14 = "";
                string text15 = "";
                // A product filter is applied as a subquery on a.vchcode (text15) rather than as a
                // join, so a bill with several matching lines still appears once in the outer
                // result.
                if (!string.IsNullOrEmpty(PTypeID_))
                {
                    // For UserID "00000" no right joins are built for the subquery; for any other
                    // user the joins depend on BNum, KNum and PNum.
                    if (UserID == "00000")
                    {
                        text12 = "  ";
                        text13 = "   ";
                    }
                    else
                    {
                        if (this.BNum == "1")
                        {
                            text12 = "  ";
                        }
                        else
                        {
                            // text12 attaches to the subquery's DlyNdxOrder a, so it joins on
                            // a.btypeid. When KNum is not "1", the second assignment replaces the
                            // first with both the branch-right and stock-right joins, rather than
                            // appending to it.
                            text12 = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
                            if (this.KNum == "1")
                            {
                            }
                            else
                            {
                                text12 = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "'   left join Belrator_KRight k on a.ktypeid=k.RightID   and k.Etypeid='" + UserID + "'  ";
                            }
                        }
                        // text13 follows "BakDlyOrder b" in the subquery, so its product-right
                        // join can use b.PtypeId. PNum "1" adds no product-right join.
                        if (this.PNum == "1")
                        {
                            text13 = "  ";
                        }
                        else
                        {
                            text13 = " left join Belrator_pRight kk on b.PtypeId=kk.RightID  and kk.Etypeid='" + UserID + "' ";
                        }
                    }
                    // The subquery repeats the outer filters, limited to vchtype 7 or 8, and keeps
                    // bills with any line whose PtypeId starts with PTypeID_. The group by
                    // a.Vchcode reduces a bill with three matching lines to one Vchcode. The
                    // rights joins sit right after the alias they reference, which keeps each join
                    // bound to its own table.
                    text15 = " and  a.vchcode in (   select a.Vchcode from BakDlyOrder b " + text13 + ",DlyNdxOrder a   " + extraJoin + text12 + " where a.Vchcode=b.Vchcode and b.PtypeId like '" + PTypeID_ + "%'   and  a.etypeid like '" + ETypeID_ + "%'  and  a.Dtypeid like '" + DTypeID_ + "%'  and  (a.VchType='8'  or  a.VchType='7' )  and a.Number like '%" + BillCode + "%' and a.btypeid like '" + BTypeID_ + "%' and a.ktypeid like '" + KTypeID_ + "%'    " + text3 + " and (a.comment like '%" + Comment + "%'  or a.Summary like '%" + Comment + "%' ) and a.Date>='" + BeginDate + "' " + text + "  and a.Date<='" + EndDate + "'  " + text14 + "   group by a.Vchcode) ";
                }

                // The date is converted with style 121 into varchar(10), which keeps only the
                // yyyy-mm-dd part. todate and IsOver are returned as stored.
                stringBuilder.AppendLine("    select   a.todate, a.IsOver,a.vchcode BillNumberID,a.Number BillCode,a.vchtype BillTypeID,e.name BillType,  CONVERT(varchar(10),a.date,121) billdate ");
                stringBuilder.AppendLine("  ,c.typeid btypeid,   isnull(c.usercode,'')as BTypeCode,isnull(c.fullname,'')as BTypeName,  ");
                stringBuilder.AppendLine("   isnull(f.usercode,'') as ETypeCode,isnull(f.fullname,'') as ETypeName,isnull(d.usercode,'') as KTypeCode,   ");
                stringBuilder.AppendLine("   isnull(d.fullname,'')as KTypeName,DE.usercode DTypeCode,DE.fullname DTypeName,g.fullname UserName,a.summary Comment, ");
				stringBuilder.AppendLine("   a.comment as Summary,  ");
				// Renders the per-bill total as text through decimal(20,8). For example, a b.Total
				// of 12.5 comes back as '12.50000000'.
				stringBuilder.AppendLine("  CASE WHEN Cast( b.Total as int)= b.Total THEN Cast(Cast( b.Total as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( b.Total ");
				stringBuilder.AppendLine("  as decimal(20,8)) as varchar(2000)) END as Total  ");
				// Derived table b sums DiscountPrice*Qty for each Vchcode. Two lines of 3×10 and
				// 2×4.5 give a Total of 39. Because it is comma-joined and matched in WHERE, a
				// bill with no BakDlyOrder lines has no b row and is left out.
				stringBuilder.AppendLine("  from (select b.Vchcode,SUM(b.DiscountPrice*b.Qty)as Total  FROM DlyNdxOrder a     ,BakDlyOrder b where a.Vchcode=b.Vchcode  ");
				// The comma items b, Vchtype e and employee g are matched in the WHERE clause. The
				// LEFT JOINs bind to DlyNdxOrder a, which is why every joined ON condition refers
				// to a or to a table joined after it.
				stringBuilder.AppendLine(" group by b.Vchcode ) b,Vchtype e ,employee g,DlyNdxOrder a  " + extraJoin + " left join  btype c on  a.btypeid=c.typeId  left join Stock dd on  dd.typeid=a.ktypeId  " + text10 + " left join employee f on  f.typeid=a.etypeid left join Department DE ");
				stringBuilder.AppendLine("    on a.Dtypeid=DE.TypeId  ");
				// g is matched on InputNo, so bills whose input operator has no employee row are
				// dropped. e supplies the voucher-type name and must match a.vchtype.
				stringBuilder.AppendLine("   where a.vchcode=b.vchcode and a.vchtype=e.vchtype  and g. typeid=a.InputNo   and a.btypeid  ");
				stringBuilder.AppendLine("  like '" + BTypeID_ + "%'   " + text3 + text + text11 + text2 + text7);
				// Both date bounds are inclusive. text15 comes last, so the product subquery
				// narrows whatever the other conditions already kept.
				stringBuilder.AppendLine(" and a.Date>='" + BeginDate + "' and a.Date<='" + EndDate + "'    and a.ktypeid like '" + KTypeID_ + "%'  and a.etypeid like '" + ETypeID_ + "%'  AND a.Dtypeid like '" + DTypeID_ + "%'   " + text15);
				stringBuilder.AppendLine("  and a.Number like '%" + BillCode + "%'   and  (a.comment like  '%" + Comment + "%'   or  a.Summary like '%" + Comment + "%' ) " + text4 + " order by date desc");
			}
			else
			{
				// The non-order branch builds its own filter pieces. text21 ends up as the draft
				// value compared at the end of the query, and text18 and text19 hold rights joins.
				string text16 = "";
				string text18 = "";
				string text19 = "";
				string text20 = "";
				string text21 = "asaa";
				// Branch filtering here accepts a match on either BranchID or BranchID2. For
				// "001,002" the clause is "And ( (a.BranchID like '001%' or a.BranchID2 like
				// '001%' ) or ( ...'002%'...) )", with the same open-first, close-last pattern as
				// the order branch.
				if (STypeID_.ToString().Trim() == "")
				{
					text2 = "  And ( a.BranchID like '" + STypeID_ + "%' or a.BranchID2 like '" + STypeID_ + "%' ) ";
				}
				else
				{
					string[] array2 = STypeID_.Split(new char[]
					{
						','
					});
					if (array2.Length == 1)
					{
						text2 = "  And ( a.BranchID like '" + STypeID_ + "%' or a.BranchID2 like '" + STypeID_ + "%' )  ";
					}
					else
					{
						for (int j = 0; j < array2.Length; j++)
						{
							if (j == 0)
							{
								text2 = text2 + "  And ( (a.BranchID like '" + array2[j] + "%' or a.BranchID2 like '" + array2[j] + "%' )  ";
							}
							else if (j == array2.Length - 1)
							{
								text2 = text2 + "  or ( a.BranchID like '" + array2[j] + "%'or a.BranchID2 like '" + array2[j] + "%')  ) ";
							}
							else
							{
								text2 = text2 + "  or ( a.BranchID like '" + array2[j] + "%' or a.BranchID2 like '" + array2[j] + "%' )  ";
							}
						}
					}
				}
				// Woolprocess selects draft '2' and Wooldraft selects draft '1'. Any other
				// IsBusiness gets a literal that is neither, so the draft test at the end of the
				// query only passes for rows stored with that exact text. These comparisons trim
				// IsBusiness; the Woolorder test above does not.
				if (IsBusiness.Trim() == "Woolprocess")
				{
					text21 = "2";
				}
				else if (IsBusiness.Trim() == "Wooldraft")
				{
					text21 = "1";
				}
				else
				{
					text21 = "xxwwqqttyy";
				}
				// Same input-operator restriction as in the order branch: only DJTQ "0" limits
				// rows to InputNo = ETypeID2_.
				if (DJTQ == "0")
				{
					text16 = " and a.InputNo='" + ETypeID2_ + "' ";
				}
				// By default the branch-right join uses b.typeid. It is appended straight after
				// "LEFT JOIN Btype b", so the b alias is already in scope.
				if (this.BNum == "1")
				{
					text19 = " ";
					text20 = "";
				}
				else
				{
					text19 = "  left join Belrator_BRight wb on b.typeid=wb.RightID   and wb.Etypeid='" + UserID + "' ";
				}
				// When a product filter is given and the user is not "00000", the branch-right
				// join is rebuilt on a.btypeid. With KNum other than "1" it also gains the
				// stock-right join. Each assignment replaces text19 rather than appending to it.
				if (PTypeID_.ToString() != "")
				{
					if (UserID == "00000")
					{
						text18 = "   ";
					}
					else
					{
						if (this.BNum == "1")
						{
						}
						else
						{
							text19 = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "'  ";
							if (this.KNum == "1")
							{
							}
							else
							{
								text19 = "  left join Belrator_BRight wb on a.btypeid=wb.RightID   and wb.Etypeid='" + UserID + "'  left join Belrator_KRight k on a.ktypeid=k.RightID   and k.Etypeid='" + UserID + "'  ";
							}
						}
						if (this.PNum == "1")
						{
							text18 = "  ";
						}
						else
						{
							// text18 joins product rights on bb.PtypeId. It is appended after the
							// Stock d join, and bb (dlydataall) is joined before that, so bb is in
							// scope.
							text18 = " left join Belrator_pRight kk on bb.PtypeId=kk.RightID    and kk.Etypeid='" + UserID + "' ";
						}
					}
				}
				// The query is built into a fresh builder; nothing written before this point is
				// kept.
				stringBuilder = new StringBuilder();
				// The inner SELECT DISTINCT is wrapped as temp so the outer query can add two
				// blank stock columns and order by the BillDate alias. rdate is NULL whenever
				// retypeid is empty or NULL.
				stringBuilder.AppendLine(" select '' KTypeName2,'' KTypeCode2,* from ( select distinct case when isnull(retypeid,'')='' then null else rdate end rdate,f.retypeid,bfc.ifmust,a.dlyvchcode,a.vchtype BillTypeID, ");
				// Voucher type 254 shows a fixed label instead of the vchtype table's name; every
				// other type uses v.name.
				stringBuilder.AppendLine("case a.vchtype when 254 then '受托代销结算清单' else v.name end as BillType,a.vchcode BillNumberID,a.draft,a.date BillDate,a.number BillCode, ");
				stringBuilder.AppendLine("a.InputNo, b.usercode BTypeCode,b.fullname BTypeName,a.redword,a.AcceptState,e1.fullname UserName, ");
				// checkandaccept is read from the dlyndx row whose vchcode equals this bill's
				// dlyvchcode, with draft 2 and redold 'F'. ISNULL turns "no such row" into 0.
				stringBuilder.AppendLine("ISNULL((select checkandaccept from dlyndx where vchcode=a.dlyvchcode and draft=2 and redold='F'),0) checkandaccept, ");
				stringBuilder.AppendLine(" d.usercode KTypeCode, DE.usercode DTypeCode,DE.fullname DTypeName,   d.fullName KTypeName, ");
				stringBuilder.AppendLine(" a.ktypeid,isnull(k2.fullname,'') as KType2Name,a.etypeid ,e.usercode ETypeCode,e.fullname ETypeName, a.xw_vsf1 as etypeid2,a.redold, ");
				stringBuilder.AppendLine(" isnull(vc.cardno,'') as vctypeid,isnull(vc.HolderName,'') as HolderName, ");
				stringBuilder.AppendLine(" vc.holderTel,vc.holderAdd, ");
				// Quantities keep their sign only for the listed voucher types; every other type
				// reports ABS(a.Qty). For example, -5 on type 11 shows as 5.
				stringBuilder.AppendLine(" CASE WHEN a.vchtype in (12,100,213,230,254) THEN a.Qty ELSE ABS(a.Qty) END AS Qty, ");
				// For the listed transfer types the reported BranchID comes from BranchId2; all
				// other types report BranchId.
				stringBuilder.AppendLine(" CASE WHEN a.vchtype in (225,235,226,236,222,234) THEN a.BranchId2 ELSE a.BranchId END as BranchID,a.BtypeId,a.summary comment,a.comment summary, ");
				// Totals keep their sign for the listed types, type 125 reports 0, and all others
				// report the absolute value. For example, a.Total of -200 shows as -200 on type 4
				// and as 200 on type 11.
				stringBuilder.AppendLine("case WHEN a.vchtype in (12,100,213,57,230,4,66,254) THEN a.Total ");
				stringBuilder.AppendLine("when a.vchtype=125 then 0 ");
				stringBuilder.AppendLine("else ABS(a.Total)  ");
				stringBuilder.AppendLine("end as Total,a.PrintNum,AccountTime, e1.fullname as inputname,a.linktel,a.linkman,a.address,  ");
				stringBuilder.AppendLine(" a.vipcardid,a.ifcheck, '' AS auditFlag ,0 yftotal,0.00 alltotal ,f.petypeid from dlyndx a   ");
                // dlydataall is joined line by line, so one bill can produce several joined rows.
                // The DISTINCT in the inner select collapses them back to one row per bill. This
                // join must stay before text18, which refers to bb.
                stringBuilder.AppendLine(" LEFT JOIN dlydataall bb on a.vchcode=bb.vchcode   ");
                stringBuilder.AppendLine(" LEFT JOIN  Btype b ON a.BtypeId=b.TypeId " + text19);
                stringBuilder.AppendLine(" LEFT JOIN Stock d on a.ktypeid=d.typeId  " + text18);
                stringBuilder.AppendLine(" LEFT JOIN Department DE on a.Dtypeid=DE.typeId  ");
				stringBuilder.AppendLine("LEFT JOIN vchtype v on a.vchtype=v.vchtype   ");
				stringBuilder.AppendLine(" LEFT JOIN vipcards vc on a.vipcardid=vc.cardid   left join Stock k2 on a.KTypeId2=k2.TypeId   left join employee e on a.EtypeId=e.TypeId  ");
				stringBuilder.AppendLine(" LEFT JOIN employee e1 on a.inputno=e1.TypeId   left join dbo.DlyNdxB f ON a.Vchcode = f.Vchcode    ");
				// The flow-config branch is chosen as follows. Types 224, 232, 235 and 236 use
				// BranchId. Other types use BranchId2, or BranchId when BranchId2 is empty or
				// NULL. If the first five characters of the chosen branch are '00001', the match
				// is made on '00001' itself, so '0000100003' is matched against config row
				// '00001'.
				stringBuilder.AppendLine("LEFT JOIN BillFlowConfig bfc ON bfc.Vchtype=a.VchType AND bfc.ifmust=1 AND bfc.Branchid ");
				stringBuilder.AppendLine("=(CASE WHEN LEFT( ");
				stringBuilder.AppendLine("(CASE WHEN a.vchtype in (224,232,235,236) THEN a.BranchId ELSE  ");
				stringBuilder.AppendLine("(CASE WHEN BranchId2='' OR ISNULL(BranchId2,'')='' THEN a.BranchId ELSE a.BranchId2 END)  END),5)='00001' THEN '00001' ELSE  ");
				stringBuilder.AppendLine("(CASE WHEN a.vchtype in (224,232,235,236) THEN a.BranchId ELSE  ");
				stringBuilder.AppendLine("(CASE WHEN BranchId2='' OR ISNULL(BranchId2,'')='' THEN a.BranchId ELSE a.BranchId2 END)  END) ");
				stringBuilder.AppendLine(" END) ");
				// BETWEEN includes both ends, so bills dated exactly on BeginDate or EndDate are
				// kept.
				stringBuilder.AppendLine("where 1=1  and a.date BETWEEN '" + BeginDate + "' AND '" + EndDate + "'  ");
				// Draft Woolprocess bills are checked against dlydata lines and all others against
				// BakDly lines. Both checks are limited to the same date range and a ptypeid
				// prefix.
				if (!string.IsNullOrEmpty(PTypeID_))
				{
					if (IsBusiness.Trim() == "Woolprocess")
					{
						stringBuilder.AppendLine(" AND a.Vchcode IN ( SELECT Vchcode FROM dlydata WHERE date BETWEEN '" + BeginDate + "' AND '" + EndDate + "' and ptypeid LIKE '" + PTypeID_ + "%')   ");
					}
					else
					{
						stringBuilder.AppendLine(" AND a.Vchcode IN ( SELECT Vchcode FROM BakDly WHERE date BETWEEN '" + BeginDate + "' AND '" + EndDate + "' and  ptypeid LIKE '" + PTypeID_ + "%') ");
					}
				}
				if (!string.IsNullOrEmpty(BillType))
				{
					stringBuilder.AppendLine("  and  a.vchtype='" + BillType + "'");
				}
				// Empty BillCode or Comment values give '%%' patterns, which match any non-null
				// text. A NULL Summary or Comment only passes if the other column matches.
				stringBuilder.AppendLine("and a.number like '%" + BillCode + "%' and (a.Summary like '%" + Comment + "%' or a.Comment like '%" + Comment + "%' ) AND a.Dtypeid like '" + DTypeID_ + "%'  ");
				stringBuilder.AppendLine("  and a.btypeid like '" + BTypeID_ + "%'  and a.etypeid like '" + ETypeID_ + "%' and a.ktypeid like '" + KTypeID_ + "%'   " + text20 + text20 + text2 + text16);
				// Types 232 and 234 are always excluded and only Redold 'F' rows are kept. The
				// closing ") temp" ends the derived table begun by the outer select.
				stringBuilder.AppendLine(" and a.vchtype <> 232 and a.vchtype <> 234 AND a.Redold = 'F' and a.draft='" + text21 + "' ) temp ");
				stringBuilder.AppendLine(" ORDER BY temp.BillDate desc ");
			}
			// Both branches share this single execution. The first table of the DataSet is
			// returned as is, with no further shaping in code.
			result = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(stringBuilder.ToString()).Tables[0];
			return result;
		}
		/// <summary>
		/// Returns header rows for the bills in BillNumberID of type BillTypeID, shaped by
		/// IsBusiness. Before the main query it may run a lookup of payment accounts, whose ids,
		/// totals and names are embedded as fixed text columns in every returned row.
		/// </summary>
		public override DataTable GetBusinessBillReport(string DbName, string SortID, string IsBusiness, string BillTypeID, string BillNumberID)
		{
			// CheckIdList runs before BillNumberID is used anywhere. Input with letters or other
			// symbols throws ArgumentException, and quoted items such as '12','13' become 12,13.
			BillNumberID = CheckIdList(BillNumberID);
			BillTypeID = SqlText.Escape(BillTypeID);
			StringBuilder stringBuilder = new StringBuilder();
			string orderBy = "";
			// A null SortID or any value other than "1" to "4" leaves orderBy empty and the rows
			// unordered. The SumQty and SumTotal names in these clauses are placeholders; each
			// branch replaces them with real expressions.
			if (SortID != null)
			{
				if (SortID.ToString().Trim() == "1")
				{
					orderBy = " order by cast(SumQty as DECIMAL(20,8)) desc ";
				}
				else if (SortID.ToString().Trim() == "2")
				{
					orderBy = " order by cast(SumQty as DECIMAL(20,8)) asc  ";
				}
				else if (SortID.ToString().Trim() == "3")
				{
					orderBy = " order by cast(SumTotal as DECIMAL(20,8)) desc  ";
				}
				else if (SortID.ToString().Trim() == "4")
				{
					orderBy = " order by cast(SumTotal as DECIMAL(20,8)) asc  ";
				}
			}
			// text holds the account-detail table for the bill type, and text2 the UsedType
			// condition for the account lookup. Unmapped types leave text empty.
			string text = string.Empty;
			string text2 = " (a.UsedType='2' or a.UsedType='1' ) and ";
			if (BillTypeID == "11")
			{
				text = "SalebillA";
			}
			else if (BillTypeID == "12" || BillTypeID == "100")
			{
				text = "RetailBillA";
			}
			else if (BillTypeID == "7")
			{
				text = "BuyBillA";
			}
			else if (BillTypeID == "8")
			{
				text = "SalebillA";
			}
			else if (BillTypeID == "34")
			{
				text = "BuyBillA";
			}
			else if (BillTypeID == "6")
			{
				text = "BuyBillA";
			}
			else if (BillTypeID == "45")
			{
				text = "SaleBillA";
			}
			else if (BillTypeID == "222" || BillTypeID == "235" || BillTypeID == "236")
			{
				text = "SendBillA";
			}
			else if (BillTypeID == "24")
			{
				text = "SaleBillA";
			}
			else if (BillTypeID == "17")
			{
				text = "StockBillA";
			}
			else if (BillTypeID == "4" || BillTypeID == "66")
			{
				text = "MoneyBillA";
			}
			else if (BillTypeID == "226" || BillTypeID == "225")
			{
				text = "SendBillData";
			}
			else if (BillTypeID == "36" || BillTypeID == "35")
			{
				text = "MoneyBillA";
				text2 = " a.UsedType='2' and ";
			}
			string text3 = "";
			// For Wooldraft the account lookup also requires VipCardID=0. The clause is appended
			// after string.Format, outside the placeholders.
			if (IsBusiness == "Wooldraft")
			{
				text3 = " and VipCardID=0 ";
			}
			string text4 = "";
			string text5 = "";
			string text6 = "";
			// Types 4 and 66, and any type without a mapped table, skip the lookup.
			// PayMoneyAccount, atyeptotal and FullName then come back as empty strings.
			if (BillTypeID != "4" && BillTypeID != "66" && !string.IsNullOrEmpty(text))
			{
				// {0} is the table, {1} the id and {2} the UsedType condition. Totals keep their
				// sign for vchtype 12 and 100 and are absolute otherwise, rounded to two decimals.
				// A fixed list of AtypeIds and zero totals are left out, and DISTINCT removes
				// repeated account rows.
				string cmdText = string.Format("select DISTINCT a.AtypeId,CASE WHEN (a.vchtype = '12' OR a.vchtype = '100') THEN  CAST(a.Total AS DECIMAL(20, 2)) ELSE ABS(CAST(a.Total AS DECIMAL(20, 2))) END  Total,b.fullname from {0} a,atype b where   a.BranchId=b.BranchID AND a.atypeid=b.typeid and vchcode='{1}'  AND  {2} AtypeId<>'0000100001' AND a.Total<>'0'  AND AtypeId<>'0000300001' AND AtypeId<>'0000100005' AND AtypeId<>'0000400001' and AtypeId<>'0000200001'  AND AtypeId<>'000030000200004'  " + text3 + " ", text, BillNumberID, text2);
				DataTable dataTable = new DataTable();
				dataTable = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(cmdText, dataTable);
				if (dataTable.Rows.Count > 0)
				{
					// Each row's values are appended with a trailing comma. Two accounts A and B
					// with totals 30.00 and 20.00 give "A,B," and "30.00,20.00,", and the three
					// strings stay aligned by position.
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						text4 = text4 + dataTable.Rows[i]["AtypeId"].ToString() + ",";
						text5 = text5 + dataTable.Rows[i]["Total"].ToString() + ",";
						text6 = text6 + dataTable.Rows[i]["fullname"].ToString() + ",";
					}
				}
			}
			switch (IsBusiness)
			{
			case "CheckBill":
				// CheckBill: CheckState is 1 for draft 4 and 2 otherwise. For type 230 the source
				// bill is the sendbill whose dlyvchcode points at this bill. AuditState is '0'
				// with no AuditingBill row, '1' when IfAudit is 0, and '2' otherwise. SumTotal is
				// Preferential plus Total.
				stringBuilder.AppendLine(" select   CASE WHEN Draft=4 THEN 1 ELSE 2 END  CheckState,case vchtype when 230 then (select top 1 cast(vchcode as varchar(50)) from sendbill m where m.dlyvchcode = a.vchcode) else ognvchcode end SourceBillID,a.SourceVchType SourceBillType,ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,CASE WHEN ab.IfAudit IS NULL THEN '0' WHEN  ab.IfAudit=0 THEN '1' ELSE '2' END  AuditState,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID2_,d2.FullName KTypeName2, '" + text4 + "' PayMoneyAccount,'" + text5 + "' atyeptotal,'" + text6 + "' FullName,a.VipCardID ,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
				stringBuilder.AppendLine(" ISNULL(a.summary,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
				stringBuilder.AppendLine(" CASE WHEN a.vchtype='12' THEN Cast(a.qty as decimal(20,8)) ELSE Cast(abs(a.qty)  as decimal(20,8)) END  as SumQty,   ");
				stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
				stringBuilder.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
				stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
				stringBuilder.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
				stringBuilder.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
				stringBuilder.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
				stringBuilder.AppendLine(" from Dlyndx a  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
				stringBuilder.AppendLine(" left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   left join Branch br on br.BranchID=a.BranchId2 ");
				stringBuilder.AppendLine(" left join AuditingBill ab on ab.VchCode=a.VchCode");
				// SQL Server accepts a select alias in ORDER BY only on its own, not inside a
				// cast. So the placeholders are swapped for expressions, for example cast(SumQty
				// ...) becomes cast(CASE WHEN a.vchtype='12' THEN a.qty ELSE abs(a.qty) END ...).
				// RedWord 'F' rows only.
				stringBuilder.AppendLine(" where a.vchcode in (" + BillNumberID + ")   and RedWord='F'    and VchType='" + BillTypeID + "'  " + orderBy.Replace("SumQty", "CASE WHEN a.vchtype='12' THEN a.qty ELSE abs(a.qty) END").Replace("SumTotal", "a.Preferential+a.Total"));
				break;
			case "NoticeBill":
			case "Woolaudit":
			case "Wooldraft":
				// For types 17 and 24 the stock aliases are swapped: d2 joins ktypeid and d joins
				// ktypeid2, so kTypeID_ reports ktypeid2. This layout has no Branch br join and no
				// StypeID2 columns.
				if (BillTypeID == "17" || BillTypeID == "24")
				{
					// AuditState is the constant '0' in these layouts, and SumQty is the absolute
					// quantity rendered through decimal(20,8).
					stringBuilder.AppendLine(" select  a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,'0'  AuditState,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID2_,d2.FullName KTypeName2, '" + text4 + "' PayMoneyAccount,'" + text5 + "' atyeptotal,'" + text6 + "' FullName,a.VipCardID ,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
					stringBuilder.AppendLine(" ISNULL(a.summary,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
					stringBuilder.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
					stringBuilder.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
					stringBuilder.AppendLine(" from Dlyndx a  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
					stringBuilder.AppendLine(" left join Stock d2 on a.ktypeid=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid2=d.typeId  left join employee f on f.typeid=a.etypeid  ");
					// kk lists each bill's UsedType '2' account rows from the mapped table,
					// together with the Atype name when UserCode is not null. It is left joined by
					// Vchcode.
					stringBuilder.AppendLine("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  " + text + " where  ");
					stringBuilder.AppendLine("  UsedType='2')gg  ");
					stringBuilder.AppendLine(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
					stringBuilder.AppendLine("  on kk.Vchcode=a.Vchcode ");
					// Only draft '1' and RedWord 'F' bills of the given type are returned. The
					// ordering placeholders become abs(a.qty) and a.Preferential+a.Total.
					stringBuilder.AppendLine(" where a.vchcode in (" + BillNumberID + ")   and draft ='1' and RedWord='F'    and VchType='" + BillTypeID + "'  " + orderBy.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
				}
				else
				{
					// Other types use the regular stock aliases and add Branch br on BranchId2,
					// giving the StypeID2 and StypeName2 columns.
					stringBuilder.AppendLine(" select   a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,'0'  AuditState,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID2_,d2.FullName KTypeName2, '" + text4 + "' PayMoneyAccount,'" + text5 + "' atyeptotal,'" + text6 + "' FullName,a.VipCardID ,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
					stringBuilder.AppendLine(" ISNULL(a.summary,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
					stringBuilder.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
					stringBuilder.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
					stringBuilder.AppendLine(" from Dlyndx a  LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
					stringBuilder.AppendLine(" left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid   left join Branch br on br.BranchID=a.BranchId2 ");
					stringBuilder.AppendLine("  left join  (select vchcode,AtypeId,UserCode,FullName,gg.total atyeptotal from (select vchcode,AtypeId,total from  " + text + " where  ");
					stringBuilder.AppendLine("  UsedType='2')gg  ");
					stringBuilder.AppendLine(" left join Atype      on  Atype.TypeID=AtypeId     and UserCode is not null group by vchcode,AtypeId,UserCode,FullName,gg.total)kk     ");
					stringBuilder.AppendLine("  on kk.Vchcode=a.Vchcode ");
					stringBuilder.AppendLine(" where a.vchcode in (" + BillNumberID + ")  and draft ='1' and RedWord='F'    and VchType='" + BillTypeID + "'  " + orderBy.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
				}
				break;
			case "Woolprocess":
				// Woolprocess compares vchcode by equality, so it expects a single id, and it
				// keeps draft '2'. For 17 and 24, d2 (ktypeid2) supplies kTypeID_ and KTypeName,
				// and d (ktypeid) supplies kTypeID2_ and KTypeName2.
				if (BillTypeID == "17" || BillTypeID == "24")
				{
					stringBuilder.AppendLine(" select  a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID_,d2.FullName KTypeName ,'" + text4 + "' PayMoneyAccount,'" + text5 + "' atyeptotal,'" + text6 + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID2_,isnull(d.fullname,'') AS KTypeName2, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
					stringBuilder.AppendLine(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
					stringBuilder.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
					stringBuilder.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
					stringBuilder.AppendLine(" from Dlyndx a LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    ");
					stringBuilder.AppendLine(" left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
					stringBuilder.AppendLine(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + orderBy.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
				}
				else
				{
					// This layout reports kTypeID2_ from d2 but no KTypeName2 column, and adds the
					// second-branch columns from br.
					stringBuilder.AppendLine(" select  a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,ISNULL(br.BranchID,'') StypeID2,ISNULL(br.FullName,'') StypeName2,'" + BillNumberID + "' BillID,a.VchType BillTypeID,d2.TypeID kTypeID2_, '" + text4 + "' PayMoneyAccount,'" + text5 + "' atyeptotal,'" + text6 + "' FullName,a.VipCardID,VipCards.CardNo, a.Preferential, a.BranchId STypeID,branch.FullName STypeName ,c.typeid as bTypeID_,isnull(c.fullname,'') AS BTypeName,isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,isnull(e.FullName,'') AS DTypeName,d.typeid AS  kTypeID_,isnull(d.fullname,'') AS KTypeName, ISNULL(a.Comment,'') AS  Commnet,a.etypeid AS eTypeID_,  ");
					stringBuilder.AppendLine(" ISNULL(a.summary ,'') AS Explain, ISNULL(a.number,'') AS BillCode, CONVERT(varchar(10),a.Date,121) BillDate,  ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.qty)  as int)= abs(a.qty)  THEN Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(abs(a.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential+a.Total as int)= a.Preferential+a.Total THEN Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000))  ");
					stringBuilder.AppendLine(" ELSE Cast(Cast(a.Preferential+a.Total as decimal(20,8)) as varchar(2000)) END as SumTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( a.Preferential as int)= a.Preferential THEN Cast(Cast( a.Preferential as decimal(20,8)) as varchar(2000))ELSE Cast(Cast(a.Preferential as decimal(20,8)) as varchar(2000)) END  as FreeTotal , ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Total as int)=a.Total THEN Cast(Cast( a.Total  as decimal(20,8)) as varchar(2000)) ELSE Cast(Cast(a.Total  as decimal(20,8)) as varchar(2000)) END as BillTotal ,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.AtypeTotal as int)=a.AtypeTotal   THEN Cast(Cast( a.AtypeTotal   as decimal(20,8)) as varchar(2000))   ");
					stringBuilder.AppendLine("  ELSE Cast(Cast(a.AtypeTotal   as decimal(20,8)) as varchar(2000)) END  as ReTotal    ");
					stringBuilder.AppendLine(" from Dlyndx a LEFT JOIN VipCards ON CardID=a.VipCardID left join Branch on Branch.BranchID=a.BranchId  left join Department e on a.DTypeId=e.typeid left join employee b on a.InputNo=b.typeId    left join Branch br on br.BranchID=a.BranchId2  ");
					stringBuilder.AppendLine(" left join Stock d2 on a.ktypeid2=d2.typeId left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId  left join employee f on f.typeid=a.etypeid  ");
					stringBuilder.AppendLine(" where a.vchcode='" + BillNumberID + "'  and draft ='2' and RedWord='F'    and VchType='" + BillTypeID + "'  " + orderBy.Replace("SumQty", "abs(a.qty)").Replace("SumTotal", "a.Preferential+a.Total"));
				}
				break;
			case "Woolorder":
				// Woolorder reads DlyNdxOrder. The input operator is reported as CheckID and
				// CheckName, and AuditState is '0'.
				stringBuilder.AppendLine("    select   a.PHID PHType,a.OgnVchCode SourceBillID,a.SourceVchType SourceBillType,'0'   AuditState,a.VchType BillTypeID,'" + text4 + "' PayMoneyAccount,'" + text5 + "' atyeptotal,'" + text6 + "' FullName,a.todate, a.BranchId STypeID,branch.FullName STypeName,a.Vchcode BillID,a.VchType BillType,a.inputno CheckID,e2.fullname CheckName, c.typeid bTypeID_,f.typeid eTypeID_, e.typeid dTypeID_, isnull(c.fullname,'') AS BTypeName,f.typeid as eTypeID_, isnull(f.fullname,'') AS ETypeName,e.typeid as dTypeID_,  isnull(e.fullname,'') AS DTypeName,  ");
				// For VchType 211 the two stock columns swap places: KtypeId2 and s2 are reported
				// as the main stock, and KtypeId and d as the second.
				stringBuilder.AppendLine("  case when a.VchType='211' then a.KtypeId2 else   d.typeid end AS  kTypeID_,");
				stringBuilder.AppendLine("  case when a.VchType='211' then s2.fullname else  isnull(d.fullname,'') end AS KTypeName,");
				stringBuilder.AppendLine(" case when a.VchType='211' then a.KtypeId  else a.ktypeid2 end kTypeID2_,");
				stringBuilder.AppendLine(" case when a.VchType='211' then isnull(d.fullname,'') else  s2.fullname end KTypeName2, a.BranchId2 STypeID2,ISNULL(branch2.FullName,'') STypeName2,");
				// PayMoneyAccount1 is the name of one UsedType '2' account row in BakDly for this
				// bill. When there are several, TOP 1 without ORDER BY gives no fixed choice among
				// them.
				stringBuilder.AppendLine(" (select top 1 ac.fullname  from BakDly c,atype ac where c.vchcode=a.vchcode and c.vchtype='" + BillTypeID + "' and c.atypeid=ac.typeid and c.usedtype='2' ) as PayMoneyAccount1, ISNULL(a.comment,'') AS  Commnet, ISNULL(a.summary,'') AS Explain, ISNULL(a.Number,'') AS BillCode, CONVERT(varchar(10),a.date,121) billdate,     ");
				stringBuilder.AppendLine("  CASE WHEN Cast(abs(g.qty)  as int)= abs(g.qty)  THEN Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.qty)  as decimal(20,8)) as varchar(2000)) END as SumQty,    ");
				stringBuilder.AppendLine("  CASE WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as SumTotal,    ");
				stringBuilder.AppendLine("  CASE WHEN Cast( abs(h.YouHui) as int)= abs(h.YouHui) THEN Cast(Cast( abs(h.YouHui) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(h.YouHui) as decimal(20,8)) as varchar(2000)) END  as FreeTotal ,  ");
				// BillTotal is |g.Total| - |h.YouHui|. With g.Total of -150.5 and YouHui of 10 it
				// is 140.5, rendered as '140.50000000'. A bill with no h row has a NULL YouHui,
				// which makes FreeTotal and BillTotal NULL.
				stringBuilder.AppendLine("  CASE WHEN Cast(abs(g.Total)-abs(h.YouHui) as int)=abs(g.Total)-abs(h.YouHui)  THEN Cast(Cast( abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total)-abs(h.YouHui)  as decimal(20,8)) as varchar(2000)) END as BillTotal ,    ");
				stringBuilder.AppendLine("  case WHEN Cast( abs(g.Total) as int)= abs(g.Total) THEN Cast(Cast( abs(g.Total) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(g.Total) as decimal(20,8)) as varchar(2000)) END as ReTotal     ");
				stringBuilder.AppendLine("  from DlyNdxOrder a   left join Branch on Branch.BranchID=a.BranchId  ");
				stringBuilder.AppendLine("   left join Branch Branch2  on Branch2.BranchID=a.BranchId2  ");
				stringBuilder.AppendLine("  left join Department e on a.Dtypeid=e.typeid     ");
				stringBuilder.AppendLine("  left join employee b on a.etypeid=b.typeId    left join Stock s2  on a.ktypeid2=s2.typeId left join  employee e2 on  e2.typeid=a.InputNo  ");
				stringBuilder.AppendLine("   left join Stock d2  on a.ktypeid2=d2.typeId left join  employee f2 on  f2.typeid=a.InputNo   ");
				stringBuilder.AppendLine("   left join  employee f on  f.typeid=a.etypeid left join btype c on a.btypeid=c.typeId left join Stock d on a.ktypeid=d.typeId left join  ");
				// g sums quantity and total per bill from BakDlyOrder. The inner list filter
				// limits the aggregation to the requested ids before the join.
				stringBuilder.AppendLine("   (select Vchcode,SUM(Qty) AS qty, SUM(Total) AS Total FROM     ");
				stringBuilder.AppendLine("  BakDlyOrder     ");
				stringBuilder.AppendLine("   where Vchcode in(" + BillNumberID + ") GROUP BY Vchcode) g ON g.Vchcode=a.Vchcode LEFT JOIN    ");
				// h is the negated sum of qty*(1-Discount) over lines of one AtypeId. A line with
				// qty 100 and Discount 0.9 gives -10, shown as 10 after abs.
				stringBuilder.AppendLine("  (select Vchcode,-SUM(qty*(1-Discount)) AS YouHui FROM BakDlyOrder where ATypeid='0000100001' and Vchcode in(" + BillNumberID + ") GROUP BY Vchcode) h ON  h.Vchcode=a.Vchcode  ");
				stringBuilder.AppendLine("  left join (select Vchcode,SUM(TOTAL) AS SKTOTAL FROM BakDlyOrder    ");
				stringBuilder.AppendLine("   where ( ATypeid LIKE '0000100003%' OR ATypeid LIKE '0000100004%' ) and Vchcode in(" + BillNumberID + ") GROUP BY Vchcode ) i  ON i.Vchcode=a.Vchcode   ");
				stringBuilder.AppendLine("  where       ");
				// The ordering placeholders become abs(g.qty) and abs(g.Total), the same values
				// the select renders.
				stringBuilder.AppendLine("  a.vchcode in(" + BillNumberID + ")  and vchtype='" + BillTypeID + "'   " + orderBy.Replace("SumQty", "abs(g.qty)").Replace("SumTotal", "abs(g.Total)"));
				break;
			// Unmatched IsBusiness values send a blank command to sql_table.
			default:
				stringBuilder.AppendLine(" ");
				break;
			}
			// A fresh DataTable is handed to sql_table, and its result is returned unchanged.
			DataTable dataTable2 = new DataTable();
			return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(stringBuilder.ToString(), dataTable2);
		}
		/// <summary>
		/// Returns the item lines of the bills in BillNumberID, in a layout chosen first by
		/// IsBusiness and then by BillTypeID. Most layouts render quantity, price and totals as
		/// decimal(20,8) text with absolute values.
		/// </summary>
		public override DataTable GetBusinessBillListReport(string DbName, string SortID, string UsedType, string IsBusiness, string BillTypeID, string BillNumberID)
		{
			BillNumberID = CheckIdList(BillNumberID);
			StringBuilder stringBuilder = new StringBuilder();
			DataTable dataTable = new DataTable();
			string text = "  ";
			// SortID "1" to "6" sort by abs(e.Qty), abs(e.total) or abs(a.Price), descending for
			// odd values and ascending for even ones. Any other value leaves a blank string.
			// Branches without an e alias rewrite or drop this clause.
			if (SortID != null)
			{
				if (SortID.ToString().Trim() == "1")
				{
					text = " order by abs(e.Qty) desc ";
				}
				else if (SortID.ToString().Trim() == "2")
				{
					text = " order by abs(e.Qty) asc  ";
				}
				else if (SortID.ToString().Trim() == "3")
				{
					text = " order by abs(e.total) desc  ";
				}
				else if (SortID.ToString().Trim() == "4")
				{
					text = " order by abs(e.total) asc  ";
				}
				else if (SortID.ToString().Trim() == "5")
				{
					text = " order by abs(a.Price) desc  ";
				}
				else if (SortID.ToString().Trim() == "6")
				{
					text = " order by abs(a.Price) asc  ";
				}
			}
			switch (IsBusiness)
			{
			case "CheckBill":
				// OrderID and DlyOrder drop the first two characters of DlyOrder before casting
				// back to int, so 12345 becomes 345. UnitQty for type 230 is the line quantity;
				// other types take the matching source-bill quantity N.qty, or 0 when there is no
				// match.
				stringBuilder.AppendLine(" select CASE WHEN a.VchType=230 THEN Abs(e.qty) else ABS(isnull(N.qty,0)) end UnitQty,abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.Comment,CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)),3,LEN(a.DlyOrder))AS INT) OrderID,CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)),3,LEN(a.DlyOrder))AS INT) DlyOrder,a.vchcode vchcode,a.UsedType,abs(a.BargainTotal) BargainTotal,abs(e.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
				// Remark is 0 for draft 4 and otherwise the absolute line quantity.
				stringBuilder.AppendLine("  case when a.draft=4 then 0 else  Abs(e.qty) end  Remark,     ");
				stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
				stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
				// The stored discount is a percentage. 85 is shown as 0.85 through decimal(18,10),
				// that is '0.8500000000'.
				stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,    ");
				// DiscountPrice is Price*Discount/100, so price 200 at 85 gives 170.
				stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
				// DiscountTotal is abs(Price)*Discount/100*abs(Qty). Price 200, discount 85 and
				// quantity -3 give 510, which stays positive for return lines.
				stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
				stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice, pb.FullBarCode AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
				stringBuilder.AppendLine(" SendBillData  a  ");
				// Belrator_PTypeUnits matches UnitNum to SingleUnit+1. N holds the lines of the
				// bill named by SendBill.OgnVchCode, matched by phrows, colour and size. Its
				// lookup compares Vchcode with the whole BillNumberID text.
				stringBuilder.AppendLine("INNER JOIN SendBillDataDetail e ON a.DlyOrder = e.DlyOrder AND a.Vchcode = e.Vchcode\r\n                                                        LEFT JOIN Belrator_PTypeUnits wpu ON wpu.ptypeid_ = a.ptypeid  AND wpu.UnitNum = ( a.SingleUnit + 1 )\r\n                                                        LEFT JOIN Stock s ON s.typeid = a.ktypeid \r\n                                                        LEFT JOIN size c ON  e.SizeID = c.SizeID\r\n                                                        LEFT JOIN color d ON  e.ColorID = d.ColorID\r\n                                                        LEFT JOIN ptype b ON  a.ptypeid = b.typeId\r\n                                                        LEFT JOIN PtypeBar pb ON  pb.PtypeID = b.TypeID  AND pb.ColorID = e.ColorID\r\n                                                        AND pb.SizeID = e.SizeID  AND pb.PRI = '1'\r\n                                                        LEFT JOIN ( SELECT b1.dlyorder,b1.phrows,l1.colorid, l1.sizeid,l1.qty\r\n                                                                    FROM  SendBillData b1 , SendBillDataDetail l1\r\n                                                                    WHERE\r\n                                                                        b1.vchcode = l1.vchcode   AND b1.dlyorder = l1.dlyorder\r\n                                                                        AND b1.Vchcode=(SELECT OgnVchCode FROM dbo.SendBill WHERE Vchcode='" + BillNumberID + "')\r\n                                                                  ) N ON N.phrows = a.phrows\r\n                                                                         AND N.colorid =e.colorid\r\n                                                                         AND N.sizeid = e.sizeid\r\n                                                where a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "' ");
				break;
			case "NoticeBill":
			case "Woolaudit":
			case "Wooldraft":
				// For these four types the lines come from SendBillData and SendBillDataDetail,
				// with Wooldraft limited to Draft '1'. size, color, ptype and PtypeBar are
				// comma-joined and matched in WHERE, so lines without a PRI '1' barcode are
				// dropped. The s.TypeID<>'99999' test also drops lines whose stock join found no
				// row.
				if (BillTypeID == "218" || BillTypeID == "212" || BillTypeID == "225" || BillTypeID == "226")
				{
					string text2 = (IsBusiness == "Wooldraft") ? " AND a.Draft='1' " : "";
					// Here DlyOrder drops only its first character before the int cast, so 12345
					// becomes 2345.
					stringBuilder.AppendLine("  select    a.OrdDlyorder SourceOrderDlyOrder , a.OrdVchcode SourceOrderBillID, a.NtfDlyOrder SourceNoticeDlyOrder,  a.NtfVchcode SourceNoticeBillID,abs(e.Tax_Total) Tax_Total,a.VipDiscount,CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)),2,LEN(a.DlyOrder))AS INT) DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(e.[Convert]) Preferential,a.UsedType, b.TypeID PTypeId, b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
					stringBuilder.AppendLine("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine("  Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(a.Price*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,pb.FullBarCode AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" SendBillData   ");
					stringBuilder.AppendLine(" a LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid,  ");
					stringBuilder.AppendLine(" SendBillDataDetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b,PtypeBar pb   where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID  and s.TypeID<>'99999'  AND pb.PtypeID=b.TypeID  AND pb.ColorID = e.ColorID AND pb.SizeID=e.SizeID AND pb.PRI='1' ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder   and a.Vchcode=e.Vchcode     ");
					stringBuilder.AppendLine("and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'   " + text2 + text);
				}
				// Type 24 joins each SaleBillData line to its dlyndx header l. The stock shown is
				// l.ktypeid for UsedType '1' and l.KtypeId2 otherwise.
				if (BillTypeID == "24")
				{
					stringBuilder.AppendLine("  select   abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(e.[Convert]) Preferential,a.UsedType,case when a.UsedType='1' THEN s.usercode  else    stock.usercode   end KTypeCode,  ");
					stringBuilder.AppendLine("   case when a.UsedType='1' THEN s.fullname  else    stock.fullname   end KTypeName, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
					stringBuilder.AppendLine("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine("  Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*e.Qty) as int)= abs(abs(a.Price)*(a.Discount/100)*e.Qty) THEN Cast(Cast( abs(abs(a.Price)*(a.Discount/100)*e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price*(a.Discount/100)*e.Qty) as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,pb.FullBarCode AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" SaleBillData a LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
					stringBuilder.AppendLine(" SaleBillDataDetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b,PtypeBar pb,dlyndx l left join Stock  s on s.typeid =l.ktypeid left join stock on stock.TypeID=l.KtypeId2  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    and a.Vchcode=e.Vchcode   AND pb.PtypeID=b.TypeID  AND pb.ColorID = e.ColorID AND pb.SizeID=e.SizeID AND pb.PRI='1' ");
					stringBuilder.AppendLine("and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'  and a.Vchcode=l.Vchcode " + text);
				}
				else if (BillTypeID == "4")
				{
					// Type 4 lists money-bill account rows, with blank product columns and the
					// account code and name in the PType fields. It has its own GROUP BY and ORDER
					// BY DlyOrder, and the SortID clause is not appended.
					stringBuilder.AppendLine("  select a.DlyOrder DlyOrder,a.vchcode vchcode,a.AtypeId  PTypeId,atype.UserCode PTypeCode,Atype.FullName AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, '' Unit,'' unitID_,     ");
					stringBuilder.AppendLine("  '' UnitQty, '' Price,     CASE WHEN Cast( abs(a.total)    ");
					stringBuilder.AppendLine("  as int)=  abs(a.total)  THEN Cast(Cast(  abs(a.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(a.total)    ");
					stringBuilder.AppendLine("  as decimal(20,8)) as varchar(2000)) END as Total,        ");
					stringBuilder.AppendLine("  ''  Discount,'' DiscountPrice, '' DiscountTotal,'' Retailprice,     '0' AS Remark, a.comment,'' BarCode, '' ColorID,'' Color,'' SizeID,'' Size  from      MoneyBillA    a left join   ");
					stringBuilder.AppendLine("  Stock  s on s.typeid =a.ktypeid    left join Atype on a.AtypeId=Atype.TypeID    AND a.BranchId=dbo.Atype.BranchID  ");
					stringBuilder.AppendLine("  where a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'   GROUP by a.AtypeId,atype.UserCode,Atype.FullName,s.usercode,   s.fullname,a.Total,a.Comment,UsedType,a.DlyOrder,a.vchcode    ORDER by  DlyOrder  ");
				}
				else if (BillTypeID == "34" || BillTypeID == "6")
				{
					// Types 34 and 6 read BuyBillData with its detail, using the same comma-join
					// pattern, so lines without a PRI '1' barcode or without a colour or size row
					// are dropped.
					stringBuilder.AppendLine(" select  a.OrdDlyorder SourceOrderDlyOrder, a.OrdVchcode SourceOrderBillID, a.NtfDlyOrder SourceNoticeDlyOrder,  a.NtfVchcode SourceNoticeBillID,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(e.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(20,8)) as varchar(2000))  as  Discount,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice, '0' AS Remark,pb.FullBarCode AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" BuyBillData   ");
					stringBuilder.AppendLine(" a LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid,  ");
					stringBuilder.AppendLine(" BuyBillDataDetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b,PtypeBar pb where a.ptypeid=b.typeId  AND pb.PtypeID=b.TypeID  AND pb.ColorID = e.ColorID AND pb.SizeID=e.SizeID AND pb.PRI='1'  AND e.ColorID=d.ColorID   ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder     ");
					stringBuilder.AppendLine("and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'   " + text);
				}
				else if (BillTypeID == "11")
				{
					// Type 11 reads SaleBilldata. DlyOrder drops its first character before the
					// int cast.
					stringBuilder.AppendLine(" select   a.OrdDlyorder SourceOrderDlyOrder , a.OrdVchcode SourceOrderBillID, a.NtfDlyOrder SourceNoticeDlyOrder,  a.NtfVchcode SourceNoticeBillID,abs(e.Tax_Total) Tax_Total, a.VipDiscount,a.Comment,CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)),2,LEN(a.DlyOrder))AS INT) DlyOrder,a.vchcode vchcode,a.UsedType,abs(a.BargainTotal) BargainTotal, abs(e.[Convert]) Preferential, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs( a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,pb.FullBarCode AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" SaleBilldata   ");
					stringBuilder.AppendLine(" a LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid,  ");
					stringBuilder.AppendLine(" SaleBillDataDetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b,PtypeBar pb  where a.ptypeid=b.typeId  AND pb.PtypeID=b.TypeID  AND pb.ColorID = e.ColorID AND pb.SizeID=e.SizeID AND pb.PRI='1'  AND e.ColorID=d.ColorID   ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    and a.Vchcode=e.Vchcode   ");
					stringBuilder.AppendLine("and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'   " + text);
				}
				else if (BillTypeID == "12" || BillTypeID == "100")
				{
					// For 12 and 100, UsedType is computed from the detail total's sign. A total
					// of 15 gives 1, and -15 or 0 gives 2.
					stringBuilder.AppendLine(" select   a.OrdDlyorder SourceOrderDlyOrder , a.OrdVchcode SourceOrderBillID, a.NtfDlyOrder SourceNoticeDlyOrder,  a.NtfVchcode SourceNoticeBillID,abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.Comment,CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)),2,LEN(a.DlyOrder))AS INT) DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal, abs(e.[Convert]) Preferential, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs( a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice, '0' AS Remark,pb.FullBarCode AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size,case when e.total>0 then 1 else 2 end as UsedType  from     ");
					stringBuilder.AppendLine(" BakDly   ");
					stringBuilder.AppendLine(" a LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid,  ");
					stringBuilder.AppendLine(" bakdlydetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b ,PtypeBar pb where a.ptypeid=b.typeId  AND pb.PtypeID=b.TypeID  AND pb.ColorID = e.ColorID AND pb.SizeID=e.SizeID AND pb.PRI='1'  AND e.ColorID=d.ColorID   ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    and a.Vchcode=e.Vchcode   ");
					stringBuilder.AppendLine("and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'   " + text);
				}
				else if (BillTypeID == "36" || BillTypeID == "35")
				{
					// Types 35 and 36 list UsedType '1' expense rows from MoneyBillA joined to
					// Expenses through xtypeid, with a branch match. Only sorts 3 and 4 survive,
					// rewritten to a.total; the qty and price sorts are dropped because this query
					// has no e alias.
					stringBuilder.AppendLine(" select  a.Vchcode Vchcode,a.comment, a.dlyorder   OrderID,'' PassQty, '' AS PTypeId,at.UserCode PTypeCode, at.name PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)");
					stringBuilder.AppendLine(" THEN Cast(Cast(  abs(a.total)  as decimal(22,8)) as varchar(200))  ELSE Cast(Cast(  abs(a.total)  ");
					stringBuilder.AppendLine(" as decimal(22,8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice, '0' AS Remark,'' BarCode from MoneyBillA a,Expenses at  where a.usedtype='1' and  a.vchcode in ( " + BillNumberID + ") and a.vchtype='" + BillTypeID + "' ");
					stringBuilder.AppendLine(" and a.xtypeid=at.typeid  AND a.BranchId=at.BranchID" + (text.Contains("e.total") ? text.Replace("e.total", "a.total") : ""));
				}
				else if (BillTypeID == "66" || BillTypeID == "84" || BillTypeID == "85")
				{
					// Types 66, 84 and 85 read the same money rows but name them from Atype
					// through atypeid and use at.fullname.
					stringBuilder.AppendLine(" select  a.Vchcode Vchcode,a.comment, a.dlyorder   OrderID,'' PassQty, '' AS PTypeId,at.UserCode PTypeCode, at.fullname PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)");
					stringBuilder.AppendLine(" THEN Cast(Cast(  abs(a.total)  as decimal(22,8)) as varchar(200))  ELSE Cast(Cast(  abs(a.total)  ");
					stringBuilder.AppendLine(" as decimal(22,8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice, '0' AS Remark,'' BarCode from MoneyBillA a,Atype at  where a.usedtype='1' and  a.vchcode in ( " + BillNumberID + ") and a.vchtype='" + BillTypeID + "' ");
					stringBuilder.AppendLine(" and a.atypeid=at.typeid  AND a.BranchId=at.BranchID" + (text.Contains("e.total") ? text.Replace("e.total", "a.total") : ""));
				}
				else if (BillTypeID == "125")
				{
					// Type 125 keeps the signed total. PTypeName is the account name, a dash and
					// the unit name, and ISNULL leaves a trailing dash when no btype matches.
					stringBuilder.AppendLine(" select a.UsedType,a.Vchcode Vchcode, a.comment, a.dlyorder OrderID,'' PassQty, '' AS PTypeId, at.UserCode PTypeCode, at.fullname + '-' + ISNULL(b.fullname,'') PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast((a.total) as int) = (a.total)");
					stringBuilder.AppendLine(" THEN Cast(Cast((a.total) as decimal(22, 8)) as varchar(200))  ELSE Cast(Cast((a.total)");
					stringBuilder.AppendLine(" as decimal(22, 8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice, '0' AS Remark,'' BarCode");
					// FirstATypeName is the account of the same branch whose typeid is the first
					// five characters of this line's atypeid.
					stringBuilder.AppendLine(" , (SELECT    fullname FROM  atype WHERE     branchid = a.branchid AND typeid = LEFT(a.atypeid, 5) ) AS FirstATypeName");
					stringBuilder.AppendLine(" from MoneyBillA a  JOIN Atype at ON a.atypeid = at.typeid  AND a.BranchId = at.BranchID   LEFT JOIN btype b ON b.typeid = a.BtypeId where a.vchcode in (" + BillNumberID + ") and a.vchtype = '" + BillTypeID + "'");
					// Only sorts 3 and 4 are kept, and abs(e.total) becomes the signed a.total, so
					// credits and debits sort apart.
					stringBuilder.AppendLine(" " + (text.Contains("e.total") ? text.Replace("abs(e.total)", "a.total") : ""));
				}
				else if (BillTypeID == "131" || BillTypeID == "132" || BillTypeID == "133" || BillTypeID == "134")
				{
					// Types 131 to 134 read DlyNtf lines. The line reports itself as the source
					// notice, UsedType is the constant '1', and Remark is the detail ToQty. The
					// INNER joins drop lines without size, colour or product rows, but the barcode
					// join stays optional.
					stringBuilder.AppendLine(" select a.OrdDlyorder SourceOrderDlyOrder,a.OrdVchcode SourceOrderBillID,a.DlyOrder SourceNoticeDlyOrder,a.Vchcode SourceNoticeBillID,abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.Comment,a.DlyOrder  OrderID,a.DlyOrder DlyOrder,a.vchcode vchcode,'1' UsedType,abs(a.BargainTotal) BargainTotal,abs(e.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,e.ToQty AS Remark,pb.FullBarCode AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" DlyNtf   ");
					stringBuilder.AppendLine(" a LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid  ");
					stringBuilder.AppendLine("INNER  join  DlyNtfDetail e  ON  a.DlyOrder = e.DlyOrder  AND a.Vchcode = e.Vchcode\r\n\t                                                        INNER  join size c ON  e.SizeID = c.SizeID\r\n\t                                                        INNER  join color d ON e.ColorID = d.ColorID\r\n\t                                                        INNER  join ptype b ON  a.ptypeid = b.typeId\r\n\t                                                        LEFT join PtypeBar pb ON pb.PtypeID = b.TypeID  AND pb.ColorID = e.ColorID  AND pb.SizeID = e.SizeID AND pb.PRI='1' ");
					stringBuilder.AppendLine(" Where a.DlyOrder = e.DlyOrder AND a.Vchcode = e.Vchcode   ");
					stringBuilder.AppendLine("and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'   " + text);
				}
				else
				{
					// All other types read BakDly and bakdlydetail with the same comma joins.
					// OrderID and DlyOrder drop two leading characters before the int cast.
					stringBuilder.AppendLine(" select  a.OrdDlyorder SourceOrderDlyOrder , a.OrdVchcode SourceOrderBillID, a.NtfDlyOrder SourceNoticeDlyOrder,  a.NtfVchcode SourceNoticeBillID, abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.Comment,CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)),3,LEN(a.DlyOrder))AS INT) OrderID,CAST(SUBSTRING(CAST(a.DlyOrder AS VARCHAR(20)),3,LEN(a.DlyOrder))AS INT) DlyOrder,a.vchcode vchcode,a.UsedType,abs(a.BargainTotal) BargainTotal,abs(e.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,pb.FullBarCode AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" BakDly   ");
					stringBuilder.AppendLine(" a LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid,  ");
					stringBuilder.AppendLine(" bakdlydetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b,PtypeBar pb  where a.ptypeid=b.typeId  AND pb.PtypeID=b.TypeID  AND pb.ColorID = e.ColorID AND pb.SizeID=e.SizeID AND pb.PRI='1'  AND e.ColorID=d.ColorID   ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder   and a.Vchcode=e.Vchcode    ");
					stringBuilder.AppendLine("and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'   " + text);
				}
				break;
			case "Woolprocess":
				// Woolprocess compares a.vchcode with the whole BillNumberID, so it expects a
				// single id. Type 218 reads DlyData, takes BarCode from ptype.Type, and drops
				// lines whose stock is '99999' or has no Stock row.
				if (BillTypeID == "218")
				{
					stringBuilder.AppendLine(" select   abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode, a.UsedType,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,a.ColorId ColorID,d.Name Color,c.SizeID SizeID,c.Name Size,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,  wpu.unitid_ as unitID_, ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(2000)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" DlyData  ");
					stringBuilder.AppendLine(" a   LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid,  ");
					stringBuilder.AppendLine(" DlyDataDetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID  and s.TypeID<>'99999'     ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID and a.DlyOrder=e.DlyOrder  and a.Vchcode=e.Vchcode   ");
					stringBuilder.AppendLine("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'   " + text);
				}
				else if (BillTypeID == "35" || BillTypeID == "36")
				{
					// Same expense-row layout as in the draft branch, and the same sort rewrite to
					// a.total.
					stringBuilder.AppendLine(" select  a.Vchcode Vchcode,a.comment, a.dlyorder   OrderID,'' PassQty, '' AS PTypeId,at.UserCode PTypeCode, at.name PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)");
					stringBuilder.AppendLine(" THEN Cast(Cast(  abs(a.total)  as decimal(22,8)) as varchar(200))  ELSE Cast(Cast(  abs(a.total)  ");
					stringBuilder.AppendLine(" as decimal(22,8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice,  '0' AS Remark,'' BarCode from MoneyBillA a,Expenses at  where a.usedtype='1' and  a.vchcode in ( " + BillNumberID + ") and a.vchtype='" + BillTypeID + "' ");
					stringBuilder.AppendLine(" and a.xtypeid=at.typeid AND a.BranchId=at.BranchID " + (text.Contains("e.total") ? text.Replace("e.total", "a.total") : ""));
				}
				else if (BillTypeID == "66" || BillTypeID == "125")
				{
					// Types 66 and 125 here name the account with at.name and report the absolute
					// total.
					stringBuilder.AppendLine(" select  a.Vchcode Vchcode,a.comment, a.dlyorder   OrderID,'' PassQty, '' AS PTypeId,at.UserCode PTypeCode, at.name PTypeName,'' KTypeCode,'' KTypeName,'' Unit,'' unitID_,'' UnitQty,'' Price,CASE WHEN Cast( abs(a.total)  as int)=  abs(a.total)");
					stringBuilder.AppendLine(" THEN Cast(Cast(  abs(a.total)  as decimal(22,8)) as varchar(200))  ELSE Cast(Cast(  abs(a.total)  ");
					stringBuilder.AppendLine(" as decimal(22,8)) as varchar(200)) END as Total,'' Discount,'' DiscountPrice,'' DiscountTotal,'' Retailprice,  '0' AS Remark,'' BarCode from MoneyBillA a,Atype at  where a.usedtype='1' and  a.vchcode in ( " + BillNumberID + ") and a.vchtype='" + BillTypeID + "' ");
					stringBuilder.AppendLine(" and a.atypeid=at.typeid AND a.BranchId=at.BranchID " + (text.Contains("e.total") ? text.Replace("e.total", "a.total") : ""));
				}
				else if (BillTypeID == "24")
				{
					// Type 24 joins lines to SaleBill l; the stock shown depends on UsedType as in
					// the draft branch.
					stringBuilder.AppendLine("  select    abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(a.[Convert]) Preferential,a.UsedType,case when a.UsedType='1' THEN s.usercode  else    stock.usercode   end KTypeCode,  ");
					stringBuilder.AppendLine("   case when a.UsedType='1' THEN s.fullname  else    stock.fullname   end KTypeName, b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit,wpu.unitid_ as unitID_,  ");
					stringBuilder.AppendLine("   CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine("  Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(20))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(20)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price*(a.Discount/100)*abs(e.Qty)) as int)= abs(a.Price*(a.Discount/100)*abs(e.Qty)) THEN Cast(Cast( abs(a.Price*(a.Discount/100)*abs(e.Qty))  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(abs(a.Price)*(a.Discount/100)*abs(e.Qty)) as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine("  CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" SaleBillData a  LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1) ,  ");
					stringBuilder.AppendLine(" SaleBillDataDetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b   ,SaleBill l left join Stock  s on s.typeid =l.ktypeid left join stock on stock.TypeID=l.KtypeId2  where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID  and a.DlyOrder=e.DlyOrder    and a.Vchcode=e.Vchcode    ");
					stringBuilder.AppendLine("and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'  and a.Vchcode=l.Vchcode " + text);
				}
				else if (BillTypeID == "4")
				{
					// Type 4 reads DlyA rows with a non-empty UsedType, grouped and ordered by
					// DlyOrder. The SortID clause is ignored.
					stringBuilder.AppendLine("    select  a.DlyOrder DlyOrder,a.vchcode vchcode,a.AtypeId PTypeId,atype.UserCode PTypeCode,Atype.FullName AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, '' Unit,'' unitID_,    ");
					stringBuilder.AppendLine("   '' UnitQty,      ");
					stringBuilder.AppendLine("   '' Price,     CASE WHEN Cast( abs(a.total)      as int)=  abs(a.total)  ");
					stringBuilder.AppendLine("     THEN Cast(Cast(  abs(a.total)  as decimal(18,10)) as varchar(20))  ELSE Cast(Cast(  abs(a.total)  ");
					stringBuilder.AppendLine("       as decimal(20,8)) as varchar(2000)) END as Total, ");
					stringBuilder.AppendLine("         ''    Discount,    ''       DiscountPrice,      ");
					stringBuilder.AppendLine("         '' DiscountTotal, ");
					stringBuilder.AppendLine("                  '' Retailprice,    '0'  AS Remark,'' BarCode, '' ColorID,'' Color,'' SizeID,'' Size  from      DlyA    a ");
					stringBuilder.AppendLine("   left join        Stock  s on s.typeid =a.ktypeid    left join Atype on a.AtypeId=Atype.TypeID  AND a.BranchId=dbo.Atype.BranchID  ");
					stringBuilder.AppendLine("   where a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "'  and a.UsedType<>''    GROUP by a.AtypeId,atype.UserCode,Atype.FullName,s.usercode,  ");
					stringBuilder.AppendLine("      s.fullname,a.Total,a.Comment ,UsedType,a.DlyOrder,a.vchcode         ORDER by  DlyOrder  ");
				}
				else if (BillTypeID == "12" || BillTypeID == "100")
				{
					// For 12 and 100, UsedType again comes from the sign of e.total: positive
					// gives 1, otherwise 2.
					stringBuilder.AppendLine(" select    a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,abs(a.BargainTotal) BargainTotal,abs(e.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,  ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(20))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(20)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,  '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size,case when e.total>0 then 1 else 2 end as UsedType  from     ");
					stringBuilder.AppendLine(" DlyData  ");
					stringBuilder.AppendLine(" a  LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid,  ");
					stringBuilder.AppendLine(" DlyDataDetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID and a.DlyOrder=e.DlyOrder  and a.Vchcode=e.Vchcode  ");
					stringBuilder.AppendLine(" and a.vchcode='" + BillNumberID + "' and a.vchtype='" + BillTypeID + "' " + text);
				}
				else
				{
					// Type 17 keeps only lines with an empty Usedtype. This branch uses IN, so it
					// accepts a list of ids.
					string text5 = "";
					if (BillTypeID == "17")
					{
						text5 = " and a.Usedtype='' ";
					}
					stringBuilder.AppendLine(" select    abs(e.Tax_Total) Tax_Total,a.VipDiscount,a.DlyOrder DlyOrder,a.vchcode vchcode,a.UsedType,abs(a.BargainTotal) BargainTotal,abs(e.[Convert]) Preferential,b.TypeID PTypeId,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, case a.unit when '0' then b.Unit1 when '1' then b.Unit2 end Unit, wpu.unitid_ as unitID_,  ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.Qty) as int)= abs(e.Qty) THEN Cast(Cast(abs(e.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(e.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price,    ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(e.total)  as int)=  abs(e.total)  THEN Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(e.total)  as decimal(20,8)) as varchar(2000)) END as Total,    ");
					stringBuilder.AppendLine(" Cast(Cast( (a.Discount/100)  as decimal(18,10)) as varchar(20))  as  Discount,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(a.Price*(a.Discount/100)  as int)= a.Price*(a.Discount/100) THEN Cast(Cast(a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(20))   ELSE Cast(Cast( a.Price*(a.Discount/100)  as decimal(20,8)) as varchar(20)) END AS DiscountPrice,     ");
					stringBuilder.AppendLine(" CASE WHEN Cast(abs(a.Price)*(a.Discount/100)*abs(e.Qty) as int)= abs(a.Price)*(a.Discount/100)*abs(e.Qty) THEN Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000))   ELSE Cast(Cast( abs(a.Price)*(a.Discount/100)*abs(e.Qty)  as decimal(20,8)) as varchar(2000)) END AS DiscountTotal,   ");
					stringBuilder.AppendLine(" CASE WHEN Cast( abs(b.retailprice)  as int)=abs(b.retailprice)  THEN Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(b.retailprice)   as decimal(20,8)) as varchar(2000)) END AS Retailprice,   '0' AS Remark,b.Type AS BarCode, d.colorid ColorID,d.name Color,c.sizeid SizeID,c.name Size  from     ");
					stringBuilder.AppendLine(" DlyData  ");
					stringBuilder.AppendLine(" a  LEFT JOIN Belrator_PTypeUnits wpu ON  wpu.ptypeid_=a.ptypeid and wpu.UnitNum=(a.SingleUnit+1)  left join Stock  s on s.typeid =a.ktypeid,  ");
					stringBuilder.AppendLine(" DlyDataDetail e,size c,color d,  ");
					stringBuilder.AppendLine(" ptype b where a.ptypeid=b.typeId    AND e.ColorID=d.ColorID   ");
					stringBuilder.AppendLine(" and  e.SizeID=c.SizeID and a.DlyOrder=e.DlyOrder  and a.Vchcode=e.Vchcode  ");
					stringBuilder.AppendLine(" and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "' " + text5 + "  " + text);
				}
				break;
			case "Woolorder":
				// Woolorder lists order lines from BakDlyOrder with their size details.
				// PayMoneyAccount is one UsedType '2' account name with a fixed account id left
				// out. A first column of '1' and a UnitRate of '1' are constants.
				stringBuilder.AppendLine("    select '1', abs(bdtil.Tax_Total) Tax_Total,a.DlyOrder DlyOrder, abs(a.BargainTotal) BargainTotal, abs(bdtil.[Convert]) Preferential,a.ColorId ColorID,color.Name Color,bdtil.SizeID SizeID,size.Name Size, a.Vchcode,a.comment ,wu.UnitID_ unitID_, '1' UnitRate, a.DlyOrder OrderID ,a.DlyOrder,a.ptypeid AS PTypeId,'0.00' as distotal,isnull((select ac.fullname  from BakDly c,atype ac where c.vchcode=a.Vchcode and c.vchtype='" + BillTypeID + "' and ac.typeid=c.atypeid and c.usedtype='2' and c.atypeid!='000040000390000' ),'') as PayMoneyAccount,a.Vchcode AS OrderID, b.TypeId AS PTypeId,b.Standard AS PStandard,b.Type AS PType,b.usercode AS PTypeCode,b.fullname AS PTypeName,s.usercode KTypeCode, s.fullname AS KTypeName, b.unit1 AS Unit,  ");
				stringBuilder.AppendLine(" CASE WHEN Cast( abs(bdtil.Qty) as int)= abs(bdtil.Qty) THEN Cast(Cast(abs(bdtil.Qty) as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(bdtil.Qty) as decimal(20,8)) as varchar(2000)) END as UnitQty,  ");
				stringBuilder.AppendLine("  CASE WHEN Cast( abs(a.Price)  as int)=abs(a.Price)  THEN Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(abs(a.Price)   as decimal(20,8)) as varchar(2000)) END AS Price, ");
				stringBuilder.AppendLine("  CASE WHEN Cast( abs(bdtil.total)  as int)=  abs(bdtil.total)  THEN Cast(Cast(  abs(bdtil.total)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast(  abs(bdtil.total)  as decimal(20,8)) as varchar(2000)) END as Total, ");
				// A whole-number discount percentage such as 85 renders as '0.85000000' through
				// decimal(20,8). A fractional one such as 85.5 renders through decimal(18,10) as
				// '0.8550000000'.
				stringBuilder.AppendLine("  CASE WHEN Cast( abs(a.Discount) as int)= abs(a.Discount) THEN Cast(Cast(abs(a.Discount/100)  as decimal(20,8)) as varchar(2000))  ELSE Cast(Cast( abs(a.Discount/100)  as decimal(18,10)) as varchar(20)) END AS Discount, ");
				stringBuilder.AppendLine("  CASE WHEN Cast(abs(a.DiscountPrice)  as int)= abs(a.DiscountPrice) THEN Cast(Cast(abs(a.DiscountPrice)  as decimal(20,8)) as varchar(20))  ELSE Cast(Cast( abs(a.DiscountPrice)  as decimal(20,8)) as varchar(20)) END AS DiscountPrice,");
				// DiscountTotal is the absolute DiscountPrice times the size-detail quantity, so
				// 17.5 × 4 gives 70.
				stringBuilder.AppendLine("  Cast( abs(a.DiscountPrice*bdtil.Qty)  as decimal(20,8)) DiscountTotal,  ");
				stringBuilder.AppendLine("  '' AS Retailprice, ");
				// Remark is the detail ToQty unless it exceeds the quantity. Quantity 5 with ToQty
				// 7 gives 5, and quantity 5 with ToQty 3 gives 3.
				stringBuilder.AppendLine("    CASE WHEN bdtil.qty - bdtil.ToQty<0 THEN bdtil.qty ELSE bdtil.ToQty  END Remark");
				// The detail is left joined by DlyOrder alone, and ptype is comma-joined and
				// matched in WHERE, so lines whose product has no ptype row are dropped.
				stringBuilder.AppendLine(" from BakDlyOrder a  left join BakDlyOrderDetail  bdtil on bdtil.DlyOrder= a.DlyOrder   left join Color on color.ColorID=a.ColorId left join size on size.SizeId=bdtil.SizeID   left join Stock  s on s.typeid =a.ktypeid ,  ");
				stringBuilder.AppendLine("  ptype b   left join Belrator_Units wu on wu.FullName=b.unit1  ");
				stringBuilder.AppendLine("  where a.ptypeid=b.typeId    ");
				stringBuilder.AppendLine("  and a.vchcode in (" + BillNumberID + ") and a.vchtype='" + BillTypeID + "'  ");
				// The GROUP BY lists every selected column, which collapses identical joined rows.
				// The sort clause has its e. prefix rewritten to bdtil., so abs(e.Qty) becomes
				// abs(bdtil.Qty).
				stringBuilder.AppendLine("    group by    a.BargainTotal ,  bdtil.[Convert],bdtil.Tax_Total, ");
				stringBuilder.AppendLine("   a.ptypeid,a.discounttotal,a.Vchcode,b.typeid,b.Standard,b.Type,b.usercode,b.fullname,s.usercode  ");
				stringBuilder.AppendLine(" ,s.fullname,bdtil.Qty,a.ToQty,a.Price,a.DiscountPrice, bdtil.total ");
				stringBuilder.AppendLine("  ,a.discount, a.toqty,wu.UnitID_ ,b.Unit1  ,a.DlyOrder,a.UnitRate,a.unit,a.comment  ,a.ColorId  ,color.Name  ,bdtil.SizeID  ,size.Name,bdtil.ToQty    " + text.Replace("e.", "bdtil."));
				break;
			// Unmatched IsBusiness values send a blank command to sql_table.
			default:
				stringBuilder.AppendLine(" ");
				break;
			}
			dataTable = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(stringBuilder.ToString(), dataTable);
			return dataTable;
		}
		/// <summary>
		/// Lists VIP-card consumption. Bills from Dlyndx that carry a card are combined with POS
		/// retail history, and the same card filters are applied to both halves.
		/// </summary>
		public override DataTable GetVipCardConsumption(string DbName, string VipCardCode, string LoginId, string StartDate, string EndDate, string CardType, string VipCardName, string VipCardPhone)
		{
			DataTable dataTable = new DataTable();
			string text = "";
			VipCardCode = SqlText.Escape(VipCardCode);
			VipCardName = SqlText.Escape(VipCardName);
			VipCardPhone = SqlText.Escape(VipCardPhone);
			CardType = SqlText.Escape(CardType);
			StartDate = SqlText.Escape(StartDate);
			EndDate = SqlText.Escape(EndDate);
			string text3 = "";
			// Each filter is added only when non-empty. Card number, holder name and phone match
			// anywhere in the text; card type must match exactly.
			if (!string.IsNullOrEmpty(VipCardCode))
			{
				text3 = text3 + " and d.cardno like '%" + VipCardCode + "%' ";
			}
			if (!string.IsNullOrEmpty(VipCardName))
			{
				text3 = text3 + " and d.HolderName like '%" + VipCardName + "%'  ";
			}
			if (!string.IsNullOrEmpty(VipCardPhone))
			{
				text3 = text3 + " and d.HolderTel like '%" + VipCardPhone + "%'  ";
			}
			if (!string.IsNullOrEmpty(CardType))
			{
				text3 = text3 + " and d.CardTypeID='" + CardType + "'  ";
			}
			// The date filter needs both bounds. Dates are compared as yyyy-mm-dd text from
			// CONVERT style 20, so every time on EndDate's day is included.
			if (!string.IsNullOrEmpty(StartDate) && !string.IsNullOrEmpty(EndDate))
			{
				text3 = text3 + " and CONVERT(varchar(10), b.Date, 20)  between '" + StartDate.ToString() + "' and '" + EndDate.ToString() + "' ";
			}
			// text3 refers to d and b, and both halves of the UNION ALL use those aliases, so the
			// same clause fits each. The first half negates the summed Tax_total, turning -88.5
			// into 88.50. POS rows report Total as stored and BillTypeID 0.
			text = "  select  b.Vchcode BillID,b.VchType BillTypeID ,d.SaveMoney CZTotal,d.AllConsume SumTotal, d.HolderName VipCardName, b.vipCardID as CardID,d.cardno as cardno,d.CardTypeID as CardType,bb.name CardTypename,CONVERT(varchar(10),b.Date,121) as BillDate,  bn.name as BillName,b.number as billcode,CAST(abs(f.Qty) as numeric(12,0)) Qty,-CAST((f.total) as numeric(16,2)) Total,b.comment  from Dlyndx b  left join VipCards d on b.vipcardid=d.cardid left join VipCardTypes bb on d.CardTypeID=bb.OrderID  join (select sum(qty)as qty,sum(Tax_total) as total,vchcode from dlydata group by vchcode) f on b.vchcode=f.vchcode  join vchtype bn on b.vchtype=bn.vchtype  where b.vipCardID>0 " + text3 + "  UNION ALL   select b.Vchcode BillID,0 BillTypeID ,d.SaveMoney CZTotal,d.AllConsume SumTotal, d.HolderName VipCardName,  f.VipCardid as CardID,d.cardno as cardno,d.CardTypeID as CardType,bb.name CardTypename,CONVERT(varchar(10),b.Date,121) as BillDate,  'POS零售' as BillName,b.Number as billcode,CAST(b.Qty as numeric(12,2)) as qty,   CAST(b.Total as numeric(12,2)) as total,''as comment    from RetailPOSBillHis b    join (select  VipCardid ,vchcode from  RetailPOSBillDetailHis group by VipCardid,Vchcode) f on b.vchcode=f.vchcode    left join VipCards d on f.VipCardid=d.cardid  left join VipCardTypes bb on d.CardTypeID=bb.OrderID    where 1=1  and  f.vipCardID>0 " + text3;
			// The result table is returned without further processing; UNION ALL keeps duplicate
			// rows from the two sources.
			dataTable = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(text, dataTable);
			return dataTable;
		}
		/// <summary>
		/// Lists transfer-type bills (vchtype 224, 230, 232, 235, 236) in one of two states chosen
		/// by State. Each filter is added only when given.
		/// </summary>
		public override DataTable GetFZFZGetBillCourse(string DbName, string BeginDate, string EndDate, string State, string EtypeID_, string BillCode, string KtypeID_, string KtypeID2_, string PtypeID_, string SaveBeginDate, string SaveEnddate, string LoginID, string StypeID_)
		{
			DataTable dataTable = new DataTable();
			StringBuilder stringBuilder = new StringBuilder();
			// The escaped values are reused below both for the blank checks and in the SQL, so the
			// escaping must come first.
			BeginDate = SqlText.Escape(BeginDate);
			EndDate = SqlText.Escape(EndDate);
			SaveBeginDate = SqlText.Escape(SaveBeginDate);
			SaveEnddate = SqlText.Escape(SaveEnddate);
			EtypeID_ = SqlText.Escape(EtypeID_);
			BillCode = SqlText.Escape(BillCode);
			KtypeID_ = SqlText.Escape(KtypeID_);
			KtypeID2_ = SqlText.Escape(KtypeID2_);
			PtypeID_ = SqlText.Escape(PtypeID_);
			// Each condition is appended only when its value is not blank after Trim. Date bounds
			// are inclusive.
			string text = "";
			if (BeginDate.Trim().Length != 0)
			{
				text = text + "  and  a.date >= '" + BeginDate + "' ";
			}
			if (EndDate.Trim().Length != 0)
			{
				text = text + "  and  a.date <= '" + EndDate + "' ";
			}
			// accounttime is converted with style 120 into char(10), that is yyyy-mm-dd, so the
			// save-date bounds compare whole days and a time of day never excludes a row.
			if (SaveBeginDate.Trim().Length != 0)
			{
				text = text + "  and  convert(char(10),a.accounttime,120) >= '" + SaveBeginDate + "'";
			}
			if (SaveEnddate.Trim().Length != 0)
			{
				text = text + "   and  convert(char(10),a.accounttime,120) <= '" + SaveEnddate + "'";
			}
			if (EtypeID_.Trim().Length != 0)
			{
				text = text + "  and  a.EtypeId like '" + EtypeID_ + "%' ";
			}
			if (BillCode.Trim().Length != 0)
			{
				text = text + "  and  a.number like '%" + BillCode + "%' ";
			}
			if (KtypeID_.Trim().Length != 0)
			{
				text = text + "  and  a.KtypeId like '" + KtypeID_ + "%' ";
			}
			if (KtypeID2_.Trim().Length != 0)
			{
				text = text + "  and  a.KtypeId2 like '" + KtypeID2_ + "%' ";
			}
			// The product filter applies to b, the union of dlydata and bakdly lines. The DISTINCT
			// in the select folds the extra rows back into one per bill.
			if (!string.IsNullOrWhiteSpace(PtypeID_))
			{
				text = text + "  and  b.ptypeid like '" + PtypeID_ + "%' ";
			}
			// State "1" returns bills in draft 4, plus types 230, 232 and 224 in draft 1. Any
			// State other than "1" or "2" leaves the builder empty and sends a blank command.
			if (State == "1")
			{
				// phname maps PHID 1, 2 and 3 to fixed labels and everything else to an empty
				// string.
				stringBuilder.AppendLine(" select distinct a.VerifyFlow,a.vchcode,a.vchtype VCHTYPE,a.draft,CASE WHEN a.PHID='1' THEN '配货' WHEN a.PHID='2' THEN '退货' WHEN a.PHID='3' THEN '调配' ELSE '' END phname,a.date,a.number,a.inputno,a.redold,a.redword,a.acceptstate,a.checkandaccept, ");
				stringBuilder.AppendLine(" a.accounttime,a.branchid as bctypeid,a.branchid2 as bctypeid2,a.ktypeid,a.ktypeid2,a.btypeId,a.summary,a.comment,a.vipcardid,a.ifcheck, a.InputNO1,a.InputNO2,a.InputNO3,a.InputNO4, ");
				stringBuilder.AppendLine(" a.qty,a.total,(select name from vchtype where vchtype=a.vchtype) as vchname,(select fullname from branch where branchid=a.branchid) as bcfullname, ");
				stringBuilder.AppendLine(" (select fullname from branch where branchid=a.branchid2) as bcfullname2,(select fullname from stock where typeid=a.ktypeid) as KTypeName, ");
				stringBuilder.AppendLine(" (select fullname from stock where typeid=a.ktypeid2) as KType2Name,(select fullname from employee where typeid=a.etypeid) as efullname, ");
				stringBuilder.AppendLine(" (select fullname from employee where typeid=a.inputno) as inputname,(select fullname from employee where typeid=a.inputno1) as inputname1, ");
				// inputname2 uses inputno2 or inputno3 for types other than 230 and inputno for
				// type 230. The scalar subquery fails if it finds more than one employee.
				stringBuilder.AppendLine(" (select fullname from employee where (a.vchtype<>230 and (typeid=a.inputno2 or typeid=a.inputno3)) or (a.vchtype=230 and typeid=a.inputno))  ");
				stringBuilder.AppendLine(" as inputname2,(select fullname from employee where typeid=a.inputno4) as inputname4,'' as billstate,Branch.FullName stypename  from dlyndx a left join Branch on Branch.BranchID=a.BranchId  inner join  ");
				stringBuilder.AppendLine(" (select atypeid,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 from dlydata   ");
				stringBuilder.AppendLine(" union all select atypeId,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6 from bakdly) b   ");
				// A bill is kept when either stock appears in the list returned by
				// FN_GetStockListOfBranchIni, or when its KtypeId is empty.
				stringBuilder.AppendLine(" on a.vchcode=b.vchcode Where 1=1  and a.vchtype in (235,236,230,232,224)  and (exists(select 1 from FN_GetStockListOfBranchIni('00000','','') l  ");
				stringBuilder.AppendLine(" where l.ktypeid=a.ktypeid OR l.ktypeid=a.ktypeid2) OR a.KtypeId = '' ) " + text + " ");
				stringBuilder.AppendLine("  and (a.draft =4 or (a.vchtype in (230,232,224) and a.draft=1)) ");
			}
			else if (State == "2")
			{
				// State "2" takes VerifyFlow from the branch's checkandaccept setting and reads
				// stored bills (draft 2, redold 'F') whose checkandaccept is 0 or 1.
				stringBuilder.AppendLine("  select distinct (select checkandaccept from branch where branchid=a.branchid) VerifyFlow,a.vchcode,a.vchtype VCHTYPE,VchType.Name vchname,  ");
				stringBuilder.AppendLine(" a.draft,a.date,a.number,CASE WHEN a.PHID='1' THEN '配货' WHEN a.PHID='2' THEN '退货' WHEN a.PHID='3' THEN '调配' ELSE '' END phname,a.inputno,a.InputNO1,a.InputNO2,a.InputNO3,a.InputNO4,a.redold,a.redword,a.acceptstate,a.checkandaccept,a.accounttime,a.branchid as   ");
				stringBuilder.AppendLine(" bctypeid,Branch.FullName stypename, a.branchid2 as bctypeid2,hh.Name stypename2, a.ktypeid,a.ktypeid2,a.btypeId,a.summary,a.comment,a.vipcardid,a.ifcheck,abs(a.qty) qty,a.total,  ");
				stringBuilder.AppendLine(" (select name from vchtype where vchtype=a.vchtype) as vchname,(select fullname from branch where branchid=a.branchid) as bcfullname,  ");
				stringBuilder.AppendLine(" (select fullname from branch where branchid=a.branchid2) as bcfullname2,(select fullname from stock where typeid=a.ktypeid) as KTypeName,  ");
				stringBuilder.AppendLine(" (select fullname from stock where typeid=a.ktypeid2) as KType2Name,(select fullname from employee where typeid=a.etypeid) as efullname,  ");
				stringBuilder.AppendLine(" (select fullname from employee where typeid=a.inputno) as inputname,(select fullname from employee where typeid=a.inputno1) as inputname1,  ");
				// Here inputname2 uses inputno2 when checkandaccept is 1 and inputno3 when it is
				// 2. For type 230 it uses inputno.
				stringBuilder.AppendLine(" (select fullname from employee where (a.vchtype<>230 and ((typeid=a.inputno2 and a.checkandaccept=1)    ");
				stringBuilder.AppendLine(" or (typeid=a.inputno3 and a.checkandaccept=2 ))) or (a.vchtype=230 and typeid=a.inputno)) as inputname2,   ");
				// ifaudit is the IfAudit of an AuditingBill row for this bill with BillIndexType
				// '1' whose AuditingID has a flow set. Without such a row it is NULL.
				stringBuilder.AppendLine(" (select fullname from employee where typeid=a.inputno4) as inputname4,'' as billstate,a.dlyvchcode ,(SELECT IfAudit FROM AuditingBill AB   ");
				stringBuilder.AppendLine("  WHERE exists(select 1 from AuditingFlowSet AF where AB.AuditingID=AF.AuditingID ) AND AB.VchCode=a.vchcode AND BillIndexType= '1')    ");
				stringBuilder.AppendLine("  ifaudit   from dlyndx a  inner join (select atypeid,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6   ");
				stringBuilder.AppendLine("      from dlydata  union all select atypeId,vchcode,ptypeid,comment,custvalue1,custvalue2,custvalue3,custvalue4,custvalue5,custvalue6  ");
				stringBuilder.AppendLine("      from bakdly) b  on a.vchcode=b.vchcode left join Branch on Branch.BranchID=a.BranchId left join Branch hh on hh.BranchID=a.BranchId2     ");
				stringBuilder.AppendLine(" left join VchType on a.VchType=VchType.VchType Where 1=1  and a.vchtype in (  ");
				stringBuilder.AppendLine("         235,236,230,232,224)  and (exists(select 1 from FN_GetStockListOfBranchIni('00000','','') l where l.ktypeid=a.ktypeid OR    ");
				stringBuilder.AppendLine("         l.ktypeid=a.ktypeid2) OR a.KtypeId = '' ) " + text + " and ((a.checkandaccept=1     ");
				stringBuilder.AppendLine("       ) or a.checkandaccept=0) and (a.draft =2 and a.CheckAndAccept<>2    ");
				stringBuilder.AppendLine("       and redold='F' or (a.draft =2 and a.CheckAndAccept=2 and redold='F' and a.vchtype = 230))   ");
			}
			// The DataTable created at the start is filled by sql_table and returned.
			return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).sql_table(stringBuilder.ToString(), dataTable);
		}
		/// <summary>
		/// Validates and normalises an id list before it is spliced into IN clauses. A null input
		/// is returned unchanged.
		/// </summary>
		private static string CheckIdList(string ids)
		{
			if (ids == null)
			{
				return ids;
			}
			// An item may come quoted, as in '12','13'; the quotes are dropped before the check.
			string[] items = ids.Split(',');
			// Each item is trimmed of spaces and then of single quotes, so " '13' " becomes "13".
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = items[i].Trim().Trim('\'');
			}
			// Rejoining without spaces turns "'12', '13'" into "12,13". An empty string stays
			// empty and passes the check.
			ids = string.Join(",", items);
			foreach (char c in ids)
			{
				// After normalising, only digits, commas and spaces may remain; anything else
				// throws ArgumentException. Empty items are allowed, so "12,,13" passes unchanged.
				if ((c < '0' || c > '9') && c != ',' && c != ' ')
				{
					throw new ArgumentException("BillNumberID");
				}
			}
			// Returns the rejoined list, which the callers place directly inside IN (...) clauses
			// and equality comparisons.
			return ids;
		}
	}
}
