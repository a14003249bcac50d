namespace SelreRen.Enums
{
    /// <summary>
    /// Status of a Results.QuarazoResult: fault is 0, as QuarazoResult.Status of an error.
    /// </summary>
    public enum eResultStatus
    {
        fault = 0,
    }
}
