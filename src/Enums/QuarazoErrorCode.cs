namespace SelreRen.Enums
{
    /// <summary>
    /// Error codes past those of QuarazoErrors.
    /// </summary>
    public enum QuarazoErrorCode
    {
        ServiceFault = 15,
    }
}
