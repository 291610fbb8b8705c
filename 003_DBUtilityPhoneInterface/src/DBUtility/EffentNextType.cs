using System.Data.SqlClient;

namespace DBUtility
{
    /// <summary>
    /// 与事务的下一伎结合的方式
    /// </summary>
    public enum EffentNextType
    {

        /// <summary>
        /// 不与事务的下一伎结合
        /// </summary>
        None,
        /// <summary>
        /// 当有发行事件时与事务下一伎结合继续进行
        /// </summary>
        WhenHaveContine,
        /// <summary>
        /// 只有当没有发生事件时与事务下一伎结合继续进行
        /// </summary>
        WhenNoHaveContine,
        /// <summary>
        /// 只有当语句的影响行数大于0时,继续进行(多用于UPDATE,INSERT,DELETE)
        /// </summary>
        ExcuteEffectRows,

        /// <summary>
        /// 由事务下一伎执行并影响行数立即生效
        /// </summary>
        SolicitationEvent,
    }
    
  

}
