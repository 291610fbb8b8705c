namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The edition that sign-in, customer images and customer addresses are run through by name
    /// (AndroidWebSevice BaiduSign/GetPtypeImages, AddBtypeBLL); it overrides nothing.
    /// </summary>
    class HHIIOrTop101 : BasePhoneInterface
    {
    }
}
