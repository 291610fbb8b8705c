namespace EVTAVIA.Controllers
{
    /// <summary>
    /// 将数据转换成JSON格式
    /// </summary>
    public class JsonHelper
    {
    }
}
