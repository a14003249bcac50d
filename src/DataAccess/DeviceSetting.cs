/*
 * Holds a set of setting values as an Entity Framework 6 entity. Every setting is a public
 * property over a private backing field, and neither accessor has any logic, so the properties
 * behave like auto-properties and are what the context maps. The class carries integers, flags and
 * text lists, plus one navigation property to a visitor. Nothing in it links these values together
 * or checks them, so any rule about their ranges or combinations has to be enforced by whoever
 * sets them.
 */
namespace SelreRen.DataAccess {
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.SqlClient;
    using System.Diagnostics;


    /// <summary>
    /// There is no constructor. A new instance therefore starts with 0 in every int, false in every
    /// bool, and null in every string and in visitor.
    /// </summary>
    public class DeviceSetting
    {
        private int _id;
        /// <summary>
        /// ID matches the Entity Framework naming convention for a primary key, so unless it is
        /// configured otherwise it becomes this entity's key.
        /// </summary>
        public int ID { get => _id; set => _id = value; }
        private int _visitorId;
        public int VisitorId { get => _visitorId; set => _visitorId = value; }
        private string _ownersList;
        /// <summary>
        /// OwnersList, LinesList, ServerNamesList, ServersList and InventoryList each keep a whole
        /// list in one string. This class neither splits nor checks that text, so its separator and
        /// format depend entirely on the code that writes it.
        /// </summary>
        public string OwnersList { get => _ownersList; set => _ownersList = value; }
        private string _linesList;
        public string LinesList { get => _linesList; set => _linesList = value; }
        private string _defaultServer;
        public string DefaultServer { get => _defaultServer; set => _defaultServer = value; }
        private int _defaultPriceGrp;
        public int DefaultPriceGrp { get => _defaultPriceGrp; set => _defaultPriceGrp = value; }
        private int _visitRangeLimit;
        public int VisitRangeLimit { get => _visitRangeLimit; set => _visitRangeLimit = value; }
        private int _mojoodiType;
        public int MojoodiType { get => _mojoodiType; set => _mojoodiType = value; }
        private int _printCount;
        public int PrintCount { get => _printCount; set => _printCount = value; }
        private int _actsLimit;
        /// <summary>
        /// None of the int settings has a range check here. Zero or negative values, such as an
        /// ActsLimit of -1, are stored exactly as given.
        /// </summary>
        public int ActsLimit { get => _actsLimit; set => _actsLimit = value; }
        private int _trackingTimeDiff;
        public int TrackingTimeDiff { get => _trackingTimeDiff; set => _trackingTimeDiff = value; }
        private int _trackingDisplacementDiff;
        public int TrackingDisplacementDiff { get => _trackingDisplacementDiff; set => _trackingDisplacementDiff = value; }
        private bool _newVis4NoLoc;
        public bool NewVis4NoLoc { get => _newVis4NoLoc; set => _newVis4NoLoc = value; }
        private bool _visitHasLocation;
        public bool VisitHasLocation { get => _visitHasLocation; set => _visitHasLocation = value; }
        private bool _discountApply;
        public bool DiscountApply { get => _discountApply; set => _discountApply = value; }
        private bool _jozChange;
        public bool JozChange { get => _jozChange; set => _jozChange = value; }
        private bool _sendLoc;
        public bool SendLoc { get => _sendLoc; set => _sendLoc = value; }
        private bool _visitorSeeIP;
        public bool VisitorSeeIP { get => _visitorSeeIP; set => _visitorSeeIP = value; }
        private bool _hasAccessPishDaryaft;
        public bool HasAccessPishDaryaft { get => _hasAccessPishDaryaft; set => _hasAccessPishDaryaft = value; }
        private bool _hasAccessPishFactor;
        public bool HasAccessPishFactor { get => _hasAccessPishFactor; set => _hasAccessPishFactor = value; }
        private bool _hasAccessRahyab;
        public bool HasAccessRahyab { get => _hasAccessRahyab; set => _hasAccessRahyab = value; }
        private string _serverNamesList;
        public string ServerNamesList { get => _serverNamesList; set => _serverNamesList = value; }
        private string _serversList;
        public string ServersList { get => _serversList; set => _serversList = value; }
        private int _priceGrpType;
        public int PriceGrpType { get => _priceGrpType; set => _priceGrpType = value; }
        private string _inventoryList;
        public string InventoryList { get => _inventoryList; set => _inventoryList = value; }
        private bool _roozMasir;
        public bool RoozMasir { get => _roozMasir; set => _roozMasir = value; }
        private int _maxAllowedSyncDays;
        public int MaxAllowedSyncDays { get => _maxAllowedSyncDays; set => _maxAllowedSyncDays = value; }
        private bool _selectByMasir;
        public bool SelectByMasir { get => _selectByMasir; set => _selectByMasir = value; }
        private int _visitSendTimeLimit;
        public int VisitSendTimeLimit { get => _visitSendTimeLimit; set => _visitSendTimeLimit = value; }
        private bool _canChangeLoc;
        /// <summary>
        /// canChangeLoc starts with a lower-case letter, unlike the properties around it. Because
        /// C# names are case-sensitive, any reference to it by name must use this exact spelling.
        /// </summary>
        public bool canChangeLoc { get => _canChangeLoc; set => _canChangeLoc = value; }
        private bool _outOfStockOrder;
        public bool OutOfStockOrder { get => _outOfStockOrder; set => _outOfStockOrder = value; }
        private bool _showAllInventoriesSum;
        public bool ShowAllInventoriesSum { get => _showAllInventoriesSum; set => _showAllInventoriesSum = value; }
        private string _showAllPrice;
        /// <summary>
        /// ShowAllPrice is typed as a string rather than a bool like the nearby flags. It can
        /// therefore hold null or any text, and it is not a true/false value by type.
        /// </summary>
        public string ShowAllPrice { get => _showAllPrice; set => _showAllPrice = value; }
        private string _roll;
        public string Roll { get => _roll; set => _roll = value; }
        private bool _priceCusGroup;
        public bool PriceCusGroup { get => _priceCusGroup; set => _priceCusGroup = value; }
    
        private visitor _visitor;
        /// <summary>
        /// visitor is virtual so that Entity Framework can override it in a proxy subclass for lazy
        /// loading when proxies are enabled. It stays null until it is assigned or loaded.
        /// </summary>
        public virtual visitor visitor { get => _visitor; set => _visitor = value; }
    }

}
