namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Base edition of the FZSIIV80 and FZBANV30 chains; declares no members of its own, so every
    /// call it gets runs the BasePhoneInterface body.
    /// </summary>
    class FZSIIV30 : BasePhoneInterface
    {
    }
}
