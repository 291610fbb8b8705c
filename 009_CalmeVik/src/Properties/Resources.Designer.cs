namespace CalmeVik.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;


        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalmeVik.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap _10
        {
            get
            {
                object obj = ResourceManager.GetObject("_10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _11
        {
            get
            {
                object obj = ResourceManager.GetObject("_11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _111
        {
            get
            {
                object obj = ResourceManager.GetObject("_111", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap _128
        {
            get
            {
                object obj = ResourceManager.GetObject("128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _2
        {
            get
            {
                object obj = ResourceManager.GetObject("_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _22
        {
            get
            {
                object obj = ResourceManager.GetObject("_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _221
        {
            get
            {
                object obj = ResourceManager.GetObject("_221", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _222
        {
            get
            {
                object obj = ResourceManager.GetObject("_222", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _2222
        {
            get
            {
                object obj = ResourceManager.GetObject("_2222", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _222222
        {
            get
            {
                object obj = ResourceManager.GetObject("_222222", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _222222222222
        {
            get
            {
                object obj = ResourceManager.GetObject("_222222222222", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _3
        {
            get
            {
                object obj = ResourceManager.GetObject("_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _31
        {
            get
            {
                object obj = ResourceManager.GetObject("_31", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _32
        {
            get
            {
                object obj = ResourceManager.GetObject("_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _33
        {
            get
            {
                object obj = ResourceManager.GetObject("_33", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _333
        {
            get
            {
                object obj = ResourceManager.GetObject("_333", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _3331
        {
            get
            {
                object obj = ResourceManager.GetObject("_3331", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _4
        {
            get
            {
                object obj = ResourceManager.GetObject("_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _41
        {
            get
            {
                object obj = ResourceManager.GetObject("_41", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _44
        {
            get
            {
                object obj = ResourceManager.GetObject("_44", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _441
        {
            get
            {
                object obj = ResourceManager.GetObject("_441", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _444
        {
            get
            {
                object obj = ResourceManager.GetObject("_444", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _4441
        {
            get
            {
                object obj = ResourceManager.GetObject("_4441", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _55
        {
            get
            {
                object obj = ResourceManager.GetObject("_55", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _6
        {
            get
            {
                object obj = ResourceManager.GetObject("_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _61
        {
            get
            {
                object obj = ResourceManager.GetObject("_61", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _62
        {
            get
            {
                object obj = ResourceManager.GetObject("_62", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _66
        {
            get
            {
                object obj = ResourceManager.GetObject("_66", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _661
        {
            get
            {
                object obj = ResourceManager.GetObject("_661", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _7
        {
            get
            {
                object obj = ResourceManager.GetObject("_7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _71
        {
            get
            {
                object obj = ResourceManager.GetObject("_71", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _77
        {
            get
            {
                object obj = ResourceManager.GetObject("_77", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _8
        {
            get
            {
                object obj = ResourceManager.GetObject("_8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _88
        {
            get
            {
                object obj = ResourceManager.GetObject("_88", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _9
        {
            get
            {
                object obj = ResourceManager.GetObject("_9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _91
        {
            get
            {
                object obj = ResourceManager.GetObject("_91", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _92
        {
            get
            {
                object obj = ResourceManager.GetObject("_92", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap _99
        {
            get
            {
                object obj = ResourceManager.GetObject("_99", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap AD01
        {
            get
            {
                object obj = ResourceManager.GetObject("AD01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap anzhuang
        {
            get
            {
                object obj = ResourceManager.GetObject("anzhuang", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackgroundBanner {
            get {
                object obj = ResourceManager.GetObject("BackgroundBanner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundBanner1
        {
            get
            {
                object obj = ResourceManager.GetObject("BackgroundBanner1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BackgroundBanner2
        {
            get
            {
                object obj = ResourceManager.GetObject("BackgroundBanner2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Browser
        {
            get
            {
                object obj = ResourceManager.GetObject("Browser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Browser_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Browser_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Browser_P1
        {
            get
            {
                object obj = ResourceManager.GetObject("Browser_P1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Browser1
        {
            get
            {
                object obj = ResourceManager.GetObject("Browser1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bule
        {
            get
            {
                object obj = ResourceManager.GetObject("bule", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap d
        {
            get
            {
                object obj = ResourceManager.GetObject("d", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap d1
        {
            get
            {
                object obj = ResourceManager.GetObject("d1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Delete
        {
            get
            {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Documents
        {
            get
            {
                object obj = ResourceManager.GetObject("Documents", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon favicon
        {
            get
            {
                object obj = ResourceManager.GetObject("favicon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap Favorites
        {
            get
            {
                object obj = ResourceManager.GetObject("Favorites", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image1
        {
            get
            {
                object obj = ResourceManager.GetObject("Image1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap iOSRegister
        {
            get
            {
                object obj = ResourceManager.GetObject("iOSRegister", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap iOSRegister_P
        {
            get
            {
                object obj = ResourceManager.GetObject("iOSRegister_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Main
        {
            get
            {
                object obj = ResourceManager.GetObject("Main", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Main1
        {
            get
            {
                object obj = ResourceManager.GetObject("Main1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Notice
        {
            get
            {
                object obj = ResourceManager.GetObject("Notice", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Notice_P
        {
            get
            {
                object obj = ResourceManager.GetObject("Notice_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PicManager
        {
            get
            {
                object obj = ResourceManager.GetObject("PicManager", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PicManager_P
        {
            get
            {
                object obj = ResourceManager.GetObject("PicManager_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PriceLimit
        {
            get
            {
                object obj = ResourceManager.GetObject("PriceLimit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PriceLimit_P
        {
            get
            {
                object obj = ResourceManager.GetObject("PriceLimit_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PriceLimit_P__2_
        {
            get
            {
                object obj = ResourceManager.GetObject("PriceLimit_P__2_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PriceLimit_P1
        {
            get
            {
                object obj = ResourceManager.GetObject("PriceLimit_P1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap QQ图片20151118103359
        {
            get
            {
                object obj = ResourceManager.GetObject("QQ图片20151118103359", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Remote
        {
            get
            {
                object obj = ResourceManager.GetObject("Remote", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Remote_p
        {
            get
            {
                object obj = ResourceManager.GetObject("Remote_p", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Remote_p1
        {
            get
            {
                object obj = ResourceManager.GetObject("Remote_p1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Remote1
        {
            get
            {
                object obj = ResourceManager.GetObject("Remote1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignCount
        {
            get
            {
                object obj = ResourceManager.GetObject("SignCount", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignCount_P
        {
            get
            {
                object obj = ResourceManager.GetObject("SignCount_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignCount_P1
        {
            get
            {
                object obj = ResourceManager.GetObject("SignCount_P1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SignCount_P2
        {
            get
            {
                object obj = ResourceManager.GetObject("SignCount_P2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SignCount1
        {
            get
            {
                object obj = ResourceManager.GetObject("SignCount1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignCount2
        {
            get
            {
                object obj = ResourceManager.GetObject("SignCount2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignDetail
        {
            get
            {
                object obj = ResourceManager.GetObject("SignDetail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignDetail_P
        {
            get
            {
                object obj = ResourceManager.GetObject("SignDetail_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignDetail_P1
        {
            get
            {
                object obj = ResourceManager.GetObject("SignDetail_P1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SignDetail_P2
        {
            get
            {
                object obj = ResourceManager.GetObject("SignDetail_P2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SignDetail1
        {
            get
            {
                object obj = ResourceManager.GetObject("SignDetail1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignDetail2
        {
            get
            {
                object obj = ResourceManager.GetObject("SignDetail2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignTime
        {
            get
            {
                object obj = ResourceManager.GetObject("SignTime", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignTime_P
        {
            get
            {
                object obj = ResourceManager.GetObject("SignTime_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignTime_P1
        {
            get
            {
                object obj = ResourceManager.GetObject("SignTime_P1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SignTime_P11
        {
            get
            {
                object obj = ResourceManager.GetObject("SignTime_P11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SignTime_P2
        {
            get
            {
                object obj = ResourceManager.GetObject("SignTime_P2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SignTime_P3
        {
            get
            {
                object obj = ResourceManager.GetObject("SignTime_P3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SignTime1
        {
            get
            {
                object obj = ResourceManager.GetObject("SignTime1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SignTime2
        {
            get
            {
                object obj = ResourceManager.GetObject("SignTime2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SysHelp
        {
            get
            {
                object obj = ResourceManager.GetObject("SysHelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SysHelp_P
        {
            get
            {
                object obj = ResourceManager.GetObject("SysHelp_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SysHelp_P1
        {
            get
            {
                object obj = ResourceManager.GetObject("SysHelp_P1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SysHelp1
        {
            get
            {
                object obj = ResourceManager.GetObject("SysHelp1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap UserConfig
        {
            get
            {
                object obj = ResourceManager.GetObject("UserConfig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UserConfig_P
        {
            get
            {
                object obj = ResourceManager.GetObject("UserConfig_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UserLimit
        {
            get
            {
                object obj = ResourceManager.GetObject("UserLimit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UserLimit_P
        {
            get
            {
                object obj = ResourceManager.GetObject("UserLimit_P", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap UserLimit_P1
        {
            get
            {
                object obj = ResourceManager.GetObject("UserLimit_P1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap UserLimit1
        {
            get
            {
                object obj = ResourceManager.GetObject("UserLimit1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BelratorLogin
        {
            get
            {
                object obj = ResourceManager.GetObject("BelratorLogin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 保存
        {
            get
            {
                object obj = ResourceManager.GetObject("保存", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 关闭
        {
            get
            {
                object obj = ResourceManager.GetObject("关闭", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 关闭1
        {
            get
            {
                object obj = ResourceManager.GetObject("关闭1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 单据推送
        {
            get
            {
                object obj = ResourceManager.GetObject("单据推送", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 单据推送1
        {
            get
            {
                object obj = ResourceManager.GetObject("单据推送1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 单据推送2
        {
            get
            {
                object obj = ResourceManager.GetObject("单据推送2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 单据推送p
        {
            get
            {
                object obj = ResourceManager.GetObject("单据推送p", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 单据推送p1
        {
            get
            {
                object obj = ResourceManager.GetObject("单据推送p1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 商品详情_1_
        {
            get
            {
                object obj = ResourceManager.GetObject("商品详情_1_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 商品详情_1_1
        {
            get
            {
                object obj = ResourceManager.GetObject("商品详情_1_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 商品详情_1_2
        {
            get
            {
                object obj = ResourceManager.GetObject("商品详情_1_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 四十岁
        {
            get
            {
                object obj = ResourceManager.GetObject("四十岁", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 四十岁1
        {
            get
            {
                object obj = ResourceManager.GetObject("四十岁1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 客户布局图
        {
            get
            {
                object obj = ResourceManager.GetObject("客户布局图", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 客户布局图1
        {
            get
            {
                object obj = ResourceManager.GetObject("客户布局图1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 客户布局图p
        {
            get
            {
                object obj = ResourceManager.GetObject("客户布局图p", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 客户布局图p1
        {
            get
            {
                object obj = ResourceManager.GetObject("客户布局图p1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 布局图
        {
            get
            {
                object obj = ResourceManager.GetObject("布局图", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 布局图1
        {
            get
            {
                object obj = ResourceManager.GetObject("布局图1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 未标想1
        {
            get
            {
                object obj = ResourceManager.GetObject("未标想1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 未标题_1_1_
        {
            get
            {
                object obj = ResourceManager.GetObject("未标题_1_1_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 未标题_11
        {
            get
            {
                object obj = ResourceManager.GetObject("未标题_11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 未标题_2
        {
            get
            {
                object obj = ResourceManager.GetObject("未标题_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 未标题_21
        {
            get
            {
                object obj = ResourceManager.GetObject("未标题_21", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 查询
        {
            get
            {
                object obj = ResourceManager.GetObject("查询", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 照片签到汇总
        {
            get
            {
                object obj = ResourceManager.GetObject("照片签到汇总", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 照片签到汇总1
        {
            get
            {
                object obj = ResourceManager.GetObject("照片签到汇总1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 照片签到汇总p
        {
            get
            {
                object obj = ResourceManager.GetObject("照片签到汇总p", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 照片签到汇总p1
        {
            get
            {
                object obj = ResourceManager.GetObject("照片签到汇总p1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 照片管理
        {
            get
            {
                object obj = ResourceManager.GetObject("照片管理", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 照片管理1
        {
            get
            {
                object obj = ResourceManager.GetObject("照片管理1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 照片管理2
        {
            get
            {
                object obj = ResourceManager.GetObject("照片管理2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 照片管理p
        {
            get
            {
                object obj = ResourceManager.GetObject("照片管理p", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 照片管理p1
        {
            get
            {
                object obj = ResourceManager.GetObject("照片管理p1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 登录
        {
            get
            {
                object obj = ResourceManager.GetObject("登录", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 登录信息_蓝白
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝白", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 登录信息_蓝白_1_
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝白_1_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 登录信息_蓝白_1_1
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝白_1_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 登录信息_蓝白_2_
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝白_2_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 登录信息_蓝白_3_
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝白_3_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 登录信息_蓝黑
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝黑", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap 登录信息_蓝黑_1_
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝黑_1_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 登录信息_蓝黑_2_
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝黑_2_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 登录信息_蓝黑_3_
        {
            get
            {
                object obj = ResourceManager.GetObject("登录信息_蓝黑_3_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 签到统计
        {
            get
            {
                object obj = ResourceManager.GetObject("签到统计", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 签到统计1
        {
            get
            {
                object obj = ResourceManager.GetObject("签到统计1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 细线
        {
            get
            {
                object obj = ResourceManager.GetObject("细线", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 返回
        {
            get
            {
                object obj = ResourceManager.GetObject("返回", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 远程
        {
            get
            {
                object obj = ResourceManager.GetObject("远程", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 远程1
        {
            get
            {
                object obj = ResourceManager.GetObject("远程1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
