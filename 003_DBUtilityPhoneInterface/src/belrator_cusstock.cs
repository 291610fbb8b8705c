/*
 * Runs one SQL batch that detaches a bill from its order code and marks either the source bill or
 * the bill itself as deleted.
 */
using System.Data.SqlClient;
using DBUtility; 

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 库存操作类
    /// </summary>
    public class belrator_cusstock
    {
        /// <summary>
        /// 清除原始单据
        /// </summary>
        public void ClearBill(string DbName,string BillType, string OrderCode, string BillNumberID)
        {
            // Placeholders {0}, {1} and {2} receive BillType, OrderCode and BillNumberID, with
            // single quotes doubled. The batch first blanks OrderCode on the bill BillNumberID and
            // then looks for a bill whose BillType and Vchcode match. @OldBillID is set to ''
            // first because a select that matches no row leaves the variable unchanged. If no such
            // bill is found, or it has a null BillNumberID, the bill BillNumberID gets
            // Deleted='1'. Otherwise every matching source row gets Deleted='1' and the bill
            // BillNumberID stays undeleted.
            string sqlstr = string.Format(@"if(1=1)
                                            begin 
	                                            UPDATE dbo.Belrator_Billindex SET OrderCode='' WHERE BillNumberID='{2}';
	                                            DECLARE @OldBillID VARCHAR(50);
	                                            SET @OldBillID='';
	                                            ----查询原始单据的BillID
	                                            SELECT @OldBillID=ISNULL(BillNumberID,'') FROM Belrator_Billindex  WHERE BillType='{0}' AND Vchcode='{1}';

	                                            IF(@OldBillID='')
	                                                BEGIN
	                                                     ---不存在原始草稿单据，将自身标记为删除（来自管家婆的原单，当日报表不统计）
	                                                    UPDATE dbo.Belrator_Billindex SET Deleted='1' WHERE BillNumberID='{2}';
	                                                END
	                                            ELSE
	                                                BEGIN
	                                                    ----存在原始草稿单据，将物联通的原始单据标记为删除（来自物联通的原单，当日报表统计用）   
	                                                    UPDATE dbo.Belrator_Billindex SET Deleted='1' WHERE BillType='{0}' AND Vchcode='{1}';
	                                                 END
                                            end ", BillType.Replace("'", "''"), OrderCode.Replace("'", "''"), BillNumberID.Replace("'", "''"));
            DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).ExecuteNonQuery(sqlstr);
        }
    }
}
