namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Declares no members of its own and inherits all behaviour from FZBANV30; base of FZBANV58 and FZPJ55.
    /// </summary>
    class FZBANV55 : FZBANV30
    {
    }
}
