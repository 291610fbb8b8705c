namespace EVTAVIA.Controllers
{
    /// <summary>
    /// Ajax 返回结果
    /// </summary>
    public class AjaxResult
    {
        /// <summary>
        /// 状态码（0成功）
        /// </summary>
        public int Code { get; set; }

        public bool Result { get; set; }

        public string Message { get; set; }
    }
}
