using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace SelreRen.Helper
{
    /// <summary>
    /// Builds the faults the operations throw; a fault passed to Exception is thrown on unchanged.
    /// </summary>
    public static class FaultMaker
    {
        public static FaultException Exception(Exception ex)
        {
            return ex as FaultException ?? new FaultException(Util.GenerateErrorMessageFromException(ex));
        }

        public static FaultException NotFound()
        {
            return new WebFaultException(HttpStatusCode.NotFound);
        }

        public static FaultException Unauthorized()
        {
            return new WebFaultException(HttpStatusCode.Unauthorized);
        }

        public static FaultException Forbidden()
        {
            return new WebFaultException(HttpStatusCode.Forbidden);
        }

        public static FaultException BadRequest(string message)
        {
            return new WebFaultException<string>(message, HttpStatusCode.BadRequest);
        }

        public static FaultException NoStocks(List<ProductStock> stocks, string message)
        {
            return new FaultException<List<ProductStock>>(stocks, message);
        }
    }
}
