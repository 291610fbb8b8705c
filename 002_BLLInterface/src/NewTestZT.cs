using DBUtility;
using System.Data;
using Model.JsonClass;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    /// <summary>
    /// 描述：专卖版手机接口业务处理类
    /// </summary>
    public class NewTestZT
    {
        /// <summary>
        /// Each instance creates its own data-access object, and the queries below delegate to it.
        /// </summary>
        private readonly DBUtility.PhoneInterface.NewTestZT dal = new DBUtility.PhoneInterface.NewTestZT();
        /// <summary>
        /// 查询是否有该虚拟账套
        /// </summary>
        /// <param name="ZTCode"></param>
        /// <returns></returns>
        public bool GetList(string ZTCode)
        {
            return dal.GetList(ZTCode);
        }
        /// <summary>
        /// 查询虚拟账套是否存在以及是否为指定的虚拟商品
        /// </summary>
        /// <param name="ZTCode">主账套代码</param>
        /// <param name="name">虚拟账套代码</param>
        /// <returns></returns>
        public bool GetListvirytual(string ZTCode, string name)
        {
            return dal.GetListvirytual(ZTCode, name);
        }
        /// <summary>
        /// 查询制定虚拟账套的商品信息
        /// </summary>
        /// <param name="virtualname">虚拟账套名称</param>
        /// <returns></returns>
        public DataTable GetListvirtualData(string virtualname)
        {
            return dal.GetListvirtualData(virtualname);
        }

        /// <summary>
        /// 查询所有虚拟商品信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetListData()
        {
            DataTable dt = new DataTable();
            // DataTable.Copy returns a new table, so callers can change the result without
            // affecting the table produced by the data layer.
            return dal.GetListData().Copy();
        }
    }
}
