/*
 * Factory of FaultException values that the services throw, each with a fault code name such as
 * NotFound, Unauthorized, Forbidden or BadRequest that a client can switch on. NoStocks alone
 * attaches a typed detail, a list of ProductStock.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace SelreRen.Helper
{
    /// <summary>
    /// Builds the faults the operations throw; a fault passed to Exception is thrown on unchanged.
    /// </summary>
    public static class FaultMaker
    {
        public static FaultException Exception(Exception ex)
        {
            // Catch blocks can send any exception here: a fault keeps its own code and detail, and
            // any other error becomes a Sender fault whose text comes from
            // Util.GenerateErrorMessageFromException.
            return ex as FaultException ?? new FaultException(Util.GenerateErrorMessageFromException(ex), new FaultCode("Sender"));
        }

        public static FaultException NotFound()
        {
            return new FaultException("Not Found", new FaultCode("NotFound"));
        }

        public static FaultException Unauthorized()
        {
            return new FaultException("Unauthorized", new FaultCode("Unauthorized"));
        }

        public static FaultException Forbidden()
        {
            return new FaultException("Forbidden", new FaultCode("Forbidden"));
        }

        public static FaultException BadRequest(string message)
        {
            return new FaultException(message, new FaultCode("BadRequest"));
        }

        /// <summary>
        /// The generic fault matches the FaultContract declared on AddOnlineOrderV2 and AddVisitV2,
        /// so the stock list reaches the client as the fault's detail.
        /// </summary>
        public static FaultException NoStocks(List<ProductStock> stocks, string message)
        {
            return new FaultException<List<ProductStock>>(stocks, message, new FaultCode("NoStocks"));
        }
    }
}
