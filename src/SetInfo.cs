/*
 * A settings object whose constructor fills in starting values; callers then read or overwrite its
 * public fields and properties directly. Unlike the other contracts here, it has no DataContract
 * attribute, and only some of its members carry DataMember, so marked and unmarked members are
 * mixed throughout. Two boolean properties keep their values in private backing fields declared at
 * the end of the class.
 */
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    public class SetInfo
    {
        [DataMember]
        public string password { get; set; }
        [DataMember]
        public int defaultPriceGrp;
        [DataMember]
        public string _ownerNum { get; set; }
        [DataMember]
        public string _InventoryNum { get; set; }
        [DataMember]
        public string _QuarazoNum { get; set; }
        [DataMember]
        public string _carrierNum { get; set; }
        /// <summary>
        /// These fields carry no DataMember attribute; any the constructor does not set start at 0
        /// or false.
        /// </summary>
        public int PriceGrpType;
        public int VisitRangeLimit;
        public int mojoodiType;
        public int PrintCount;
        public int timeF;
        public int displacement;
        public int ActsLimit;
        public int MaxAllowedSyncDays;
        public int VisitSendTimeLimit;
        public bool canChangeLoc;
        public bool OutOfStockOrder;
        public bool ShowAllInventoriesSum;
        public bool NewVis4NoLoc;
        public bool VisitHasLocation;
        public bool discountApply;
        public bool jozChange;
        public bool sendLoc;
        public bool VisitorSeeIP;
        public bool SelectByMasir;

        /// <summary>
        /// Wraps _isRoozMasir with no extra logic; roozMasir below does the same with its own
        /// field, and the two values are independent.
        /// </summary>
        [DataMember]
        public bool isRoozMasir
        {
            get { return _isRoozMasir; }
            set { _isRoozMasir = value; }
        }
        [DataMember]
        public bool roozMasir
        {
            get { return _roozMasir; }
            set { _roozMasir = value; }
        }
        [DataMember]
        public string _ActiveLine { get; set; }
        [DataMember]
        public string _serverAdd { get; set; }
        public DTOCompany DTOCompany;
        public bool hasAccessPishDaryaft;
        public bool hasAccessPishFactor;
        public bool hasAccessRahyab;
        public string serverNamesList;
        public string serversList;

        public bool selectivePrice;
        public bool selectiveMp;

        /// <summary>
        /// Sets numeric and boolean defaults, for example defaultPriceGrp 2, timeF 300,
        /// displacement 50 and ActsLimit 20. MaxAllowedSyncDays, VisitorSeeIP, SelectByMasir, the
        /// hasAccess flags, DTOCompany and every string member are left at 0, false or null.
        /// </summary>
        public SetInfo()
        {
            defaultPriceGrp = 2;
            PriceGrpType = 0;
            VisitRangeLimit = 10;
            mojoodiType = 1;
            PrintCount = 2;
            timeF = 300;
            displacement = 50;
            ActsLimit = 20;
            VisitSendTimeLimit = 1;
            canChangeLoc = false;
            OutOfStockOrder = true;
            ShowAllInventoriesSum = false;
            NewVis4NoLoc = true;
            VisitHasLocation = true;
            discountApply = true;
            jozChange = true;
            sendLoc = true;
            selectivePrice = true;
            selectiveMp = true;
        }

        private bool _isRoozMasir;
        private bool _roozMasir;
    }
}
