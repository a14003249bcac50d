namespace SelreRen.Helper
{
    public static class SEHelper
    {
        /// <summary>sailfact_pish.FactorType values.</summary>
        public enum FactorTypeEnum
        {
            /// <summary>The shop-access invoice whose date restarts a customer's shop access (GetCustomerByLoginV2).</summary>
            BedehkarAccessController = 5,
        }
    }
}
