/*
 * SOAP contract that ServiceHostFactory exposes at the "local" endpoint over basicHttpBinding.
 * Nearly every operation takes a SecurityToken as its last argument. Most return a QuarazoResult
 * envelope; some return typed lists, objects or plain values. Paging arguments and keys such as
 * shMo mostly arrive as strings. Faults from FaultMaker reach the client through FaultPassThrough.
 * No operation returns object, so JsonAsText leaves this contract's replies unchanged.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using SelreRen.DataAccess;
using SelreRen.Model;

namespace SelreRen
{
    /// <summary>
    /// With no Name or Namespace set, the contract uses WCF's default namespace, and the SOAP
    /// actions that clients send embed it.
    /// </summary>
    [ServiceContract]
    public interface ILocalServices
    {
        /// <summary>
        /// The operation name is part of the SOAP action, so renaming AcivateTablet changes the
        /// wire contract for existing clients.
        /// </summary>
        [OperationContract]
        QuarazoResult AcivateTablet(string CPUID, string activationCode, SecurityToken token);

        [OperationContract]
        QuarazoResult AddCustomer(TabletCustomer customer, SecurityToken token);

        [OperationContract]
        QuarazoResult AddOnlineOrder(Visit visit, SecurityToken token);

        /// <summary>
        /// Declaring the fault lets the List&lt;ProductStock&gt; built by FaultMaker.NoStocks be
        /// described in metadata and caught by clients as a typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(List<ProductStock>))]
        VisitResult AddOnlineOrderV2(OnlineOrder onlineOrder, SecurityToken token);

        [OperationContract]
        QuarazoResult AddPishDaryaft(PishDaryaftDTO pishDaryaftDTO, SecurityToken token);

        [OperationContract]
        QuarazoResult AddVisit(Visit visit, SecurityToken token);

        /// <summary>
        /// Declares the same stock fault as AddOnlineOrderV2, so both order paths report stock
        /// faults the same way.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(List<ProductStock>))]
        List<VisitResult> AddVisitV2(Visit visit, SecurityToken token);

        [OperationContract]
        QuarazoResult AdminSaleReport(string type, string beginDate, string endDate, SecurityToken token);

        [OperationContract]
        QuarazoResult AllVisitorMasir(SecurityToken token);

        [OperationContract]
        QuarazoResult AllVisitorMessages(SecurityToken token);

        [OperationContract]
        QuarazoResult Anbars(SecurityToken token);

        /// <summary>
        /// Takes no SecurityToken and returns a bare decimal rather than a QuarazoResult; TEDJOZ
        /// may be null.
        /// </summary>
        [OperationContract]
        decimal CalVahPrice(long shka, decimal TEDVAH, int? TEDJOZ, decimal JOZPRICE);

        [OperationContract]
        QuarazoResult CheckSetInfo(SetInfo setInfo, SecurityToken token);

        [OperationContract]
        QuarazoResult CompanyInfo(SecurityToken token);

        [OperationContract]
        QuarazoResult CountKa(SecurityToken token);

        [OperationContract]
        QuarazoResult CountMo(SecurityToken token);

        [OperationContract]
        QuarazoResult CustActDetails(string act_rdf, SecurityToken token);

        [OperationContract]
        QuarazoResult CustActs(string minRdf, string shMO, SecurityToken token);

        [OperationContract]
        QuarazoResult CustActsReport(string shMO, string beginDate, string endDate, SecurityToken token);

        /// <summary>
        /// Returns the list directly, so an error can only come back as a fault, not as a
        /// QuarazoResult status.
        /// </summary>
        [OperationContract]
        System.Collections.Generic.List<CustomerAct> CustActsReportV2(string shMO, string beginDate, string endDate, SecurityToken token);

        [OperationContract]
        QuarazoResult CustomerByShMo(string shMo, SecurityToken token);

        [OperationContract]
        QuarazoResult CustomerChecks(string shMo, SecurityToken token);

        [OperationContract]
        QuarazoResult CustomerEtebar(string shMo, SecurityToken token);

        [OperationContract]
        QuarazoResult CustomerFactors(string shMo, SecurityToken token);

        [OperationContract]
        decimal CustomerMan(string shMO, SecurityToken token);

        /// <summary>
        /// The paging values are strings, so WCF does not check that they are numeric before the
        /// implementation sees them.
        /// </summary>
        [OperationContract]
        QuarazoResult Customers(string startIndex, string fetchNo, SecurityToken token);

        [OperationContract]
        QuarazoResult DeviceInfo(string visitorId, SecurityToken token);

        [OperationContract]
        List<FactorDetail> FactorDetailReport(string shMO, string beginDate, string endDate, SecurityToken token);

        [OperationContract]
        QuarazoResult FilteredCountKa(SetInfo setInfo, SecurityToken token);

        [OperationContract]
        QuarazoResult FilteredCountMo(SetInfo setInfo, SecurityToken token);

        [OperationContract]
        QuarazoResult FilteredCountMoWithMode(SetInfo setInfo, SecurityToken token);

        [OperationContract]
        QuarazoResult FilteredCustGroups(SetInfo setInfo, SecurityToken token);

        [OperationContract]
        QuarazoResult FilteredCustomers(SetInfo setInfo, string startIndex, string fetchNo, SecurityToken token);

        [OperationContract]
        QuarazoResult FilteredKaGroups(SetInfo setInfo, SecurityToken token);

        [OperationContract]
        QuarazoResult FilteredKalas(SetInfo setInfo, string startIndex, string fetchNo, SecurityToken token);

        /// <summary>
        /// FindLastPrice and FindVisPer take int keys and no token, unlike LastForoshPrice, which
        /// takes string keys and a token.
        /// </summary>
        [OperationContract]
        LastPrice FindLastPrice(int shmo, int shka);

        [OperationContract]
        decimal FindVisPer(int shmo, int shka);

        [OperationContract]
        QuarazoResult ForoshPrices(string startIndex, string fetchNo, SecurityToken token);

        [OperationContract]
        QuarazoResult GetAllChecks(SecurityToken token);

        [OperationContract]
        QuarazoResult GetAvailableCodes(string CPUID , SecurityToken token);

        [OperationContract]
        QuarazoResult GetChecks(string startIndex, string fetchNo, SecurityToken token);

        [OperationContract]
        List<CustomerDTO> GetCustomer(SecurityToken token);

        [OperationContract]
        List<CustGroup> GetGroupCustomer(SecurityToken token);

        [OperationContract]
        List<SaleLine> GetLine(SecurityToken token);

        [OperationContract]
        QuarazoResult GetNotPaidFactors(string shMo, SecurityToken token);

        [OperationContract]
        bool GetOptions();

        [OperationContract]
        bool GetOptionsV2();

        [OperationContract]
        QuarazoResult GetPishFactorDetails(string shfacfo, SecurityToken token);

        [OperationContract]
        QuarazoResult GetVisitorOfflineLocations(VisitorFilter visitorFilter, SecurityToken token);

        [OperationContract]
        QuarazoResult GetVisitorsOnlineLocation(List<VisitorFilter> visitorsFilter, SecurityToken token);

        [OperationContract]
        QuarazoResult InventoryAnbars(string startIndex, string fetchNo, SecurityToken token);

        /// <summary>
        /// The password arrives wrapped in a PasswordWrapper, not as a bare string parameter.
        /// </summary>
        [OperationContract]
        QuarazoResult IsAdmin(PasswordWrapper password,SecurityToken token);

        [OperationContract]
        QuarazoResult KaGroups(SecurityToken token);

        [OperationContract]
        QuarazoResult KalaAnbByShKa(string ShKa , SecurityToken token);

        [OperationContract]
        QuarazoResult KalaAnbs(string startIndex, string fetchNo, SecurityToken token);

        [OperationContract]
        QuarazoResult KalaByShKa(string shKa, SecurityToken token);

        [OperationContract]
        QuarazoResult Kalas(string startIndex, string fetchNo,SecurityToken token);

        [OperationContract]
        QuarazoResult KalasByGroupId(string groupId, SecurityToken token);

        [OperationContract]
        QuarazoResult LastForoshPrice(string shmo, string shka, SecurityToken token);

        [OperationContract]
        QuarazoResult LoginVisitor(VisitorLogin visitorLogin, SecurityToken token);

        [OperationContract]
        QuarazoResult MaxShKa(SecurityToken token);

        [OperationContract]
        QuarazoResult MaxShMo(SecurityToken token);

        /// <summary>
        /// OrderDetailReport and OrdersReport return typed objects, not QuarazoResult, so their
        /// errors also travel only as faults.
        /// </summary>
        [OperationContract]
        PishFactorSumDetail OrderDetailReport(string type, string shFacfo, SecurityToken token);

        [OperationContract]
        List<PishFactorSum> OrdersReport(string shMO, string type, string beginDate, string endDate, SecurityToken token);

        [OperationContract]
        QuarazoResult ReadMessage(string id, SecurityToken token);

        [OperationContract]
        QuarazoResult RegisterDeviceAppId(string AppId, SecurityToken token);

        [OperationContract]
        QuarazoResult SaleFactNewReport(string shMO, string beginDate, string endDate, SecurityToken token);

        [OperationContract]
        QuarazoResult SaleFactPishReport(string shMO, string beginDate, string endDate, SecurityToken token);

        [OperationContract]
        QuarazoResult SaleFactReport(string shMO, string beginDate, string endDate, SecurityToken token);

        [OperationContract]
        QuarazoResult SaleLine(string sysid, SecurityToken token);

        [OperationContract]
        QuarazoResult SetCustomerLocation(QuarazoLocation location ,SecurityToken token);

        [OperationContract]
        QuarazoResult SetDeviceLocation(QuarazoLocation location , SecurityToken token);

        /// <summary>
        /// Takes a whole batch in one message; the binding's int.MaxValue message size and
        /// array-length quotas allow large lists.
        /// </summary>
        [OperationContract]
        QuarazoResult SetDeviceLocations(List<QuarazoLocation> locations, SecurityToken token);

        /// <summary>
        /// Needs no token argument, so a client can call it before it holds one.
        /// </summary>
        [OperationContract]
        string Version();

        /// <summary>
        /// VisitorMasir and VisitorMessages page with string startIndex and fetchNo, like Customers
        /// and Kalas.
        /// </summary>
        [OperationContract]
        QuarazoResult VisitorMasir(string startIndex, string fetchNo, SecurityToken token);

        [OperationContract]
        QuarazoResult VisitorMessages(string startIndex, string fetchNo, SecurityToken token);
    }
}
