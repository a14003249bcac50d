namespace SelreRen
{
    /// <summary>
    /// CardHolder.CardType values.
    /// </summary>
    public static class CardType
    {
        public const int MainBanners = 0;
    }
}
