namespace Model
{
    public class InsertVip
    {
        /// <summary>
        /// Every property here is an auto-property with no default, so all start null until set.
        /// </summary>
        public string LoginID { get; set; }//操作人
        public string CardTypeID { get; set; }//会员类型
        public string CardNO { get; set; }//会员卡号
        public string BTypeID { get; set; }//会员编码
        public string Person { get; set; }//会员姓名
        public string Birthday { get; set; }//生日
        public string Mobile { get; set; }//手机
        public string Address { get; set; }//地址
        public string SexType { get; set; }//性别
        public string IDCard { get; set; }//身份证
        public string ETypeID { get; set; }//区域
        public string BeginDate { get; set; }//发卡日期
        public string EndDate { get; set; }//到期日期
        /// <summary>
        /// IFZhuzhi has no comment of its own; it is kept as text like the rest.
        /// </summary>
        public string IFZhuzhi { get; set; }
        public string Comment { get; set; }//备注
        public string STypeID { get; set; }//行业
        /// <summary>
        /// PWD is kept as plain text on this object as it is passed along.
        /// </summary>
        public string PWD { get; set; }//密码
        public string Email { get; set; }//邮箱
        public string Company { get; set; }//单位
        public string Graph { get; set; }//图片
    }
}
