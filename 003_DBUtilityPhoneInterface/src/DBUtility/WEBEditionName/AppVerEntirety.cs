//=============================================================================================
namespace DBUtility.WEBEditionName
{
    /// <summary>
    /// Each class in this chain declares nothing beyond a constructor that calls its parent's, so
    /// any instance behaves exactly as FZSIIV30 does.
    /// </summary>
    public class FZBANV30 : FZSIIV30
    {
        public FZBANV30() : base() { }//加载共有属性 FZSIIV30();
    }
    //--------------------------------------------------
    public class FZBANV55 : FZBANV30
    {
        public FZBANV55() : base() { }//加载共有属性 FZBANV30();
    }
    //--------------------------------------------------
    internal class FZBANV58 : FZBANV55
    {
        /// <summary>
        /// FZBANV58 and FZBANV90 are internal, so only FZBANV30 and FZBANV55 are visible outside
        /// this assembly.
        /// </summary>
        public FZBANV58() : base() { }//加载共有属性 FZBANV55();
    }
    //--------------------------------------------------
    internal class FZBANV90 : FZBANV58
    {
        public FZBANV90() : base() { }//加载共有属性 FZBANV58();
    }
    //--------------------------------------------------
    internal class FZMYDPV1_0 : FZPJ59
    {
        /// <summary>
        /// Stands apart from the FZBANV chain and likewise adds no members of its own.
        /// </summary>
        public FZMYDPV1_0() : base() { }//加载共有属性 FZPJ59();
    }
}
