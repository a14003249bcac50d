namespace SelreRen
{
    /// <summary>
    /// Outcome of Util.SecurityTokenValidation; the failures carry the numbers of the matching QuarazoErrors.
    /// </summary>
    public enum SecurityTokenValidationResult
    {
        Vallid = 1,
        InvalidCPUID = 2,
        ExpiredTablet = 3,
        ExpiredRequest = 4,
    }
}
