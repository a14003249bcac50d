namespace SelreRen
{
    /// <summary>
    /// QuarazoResult.Status of an answer that succeeded.
    /// </summary>
    public enum QuarazoStatus
    {
        Success = 1,
    }
}
