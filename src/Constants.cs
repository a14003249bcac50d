namespace SelreRen
{
    /// <summary>
    /// The text flags of the database: "1" for yes, "0" for no (CUSTOMER.active, special).
    /// </summary>
    public static class Constants
    {
        public const string True = "1";
        public const string False = "0";
    }
}
