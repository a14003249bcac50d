namespace SelreRen
{
    /// <summary>
    /// The QuarazoResult.Type values: one value (1), a list (2), a compressed list (3).
    /// </summary>
    public enum QuarazoResultType
    {
        TrueOrFalse = 1,
        List = 2,
        IList = 3,
    }
}
