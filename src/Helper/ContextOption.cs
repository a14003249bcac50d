using System.Configuration;

namespace SelreRen.Helper
{
    /// <summary>
    /// Where sacEntities finds its database: the connection string named "sacEntities" in the
    /// configuration, which carries the database-first model's metadata.
    /// </summary>
    public static class ContextOption
    {
        public static string getInfo()
        {
            return ConfigurationManager.ConnectionStrings["sacEntities"].ConnectionString;
        }
    }
}
