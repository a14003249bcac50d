using System.Web;

namespace SelreRen.methods
{
    /// <summary>The customer of the current Touch call.</summary>
    public class Customer
    {
        public class CustomerSessionModel_Touch
        {
            public string CustomerName { get; set; }
            public int? FormSettingId { get; set; }
            public int? RefKedmatReson { get; set; }
        }

        /// <summary>The customer whose token ("C") the call's Authorization header holds, or null.</summary>
        public static CustomerSessionModel_Touch CurrentCustomer
        {
            get
            {
                var token = Services.ValidateTokenCode(HttpContext.Current?.Request.Headers["Authorization"]);
                return token == null || token.UserType != 2 ? null : new CustomerSessionModel_Touch { CustomerName = token.Name };
            }
        }
    }
}
