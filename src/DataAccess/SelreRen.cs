using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace SelreRen.DataAccess
{
    /// <summary>
    /// Entity Framework record for one received cheque. Every property is a plain get/set over its
    /// own field, so the class enforces no rule between values. For example, a status change does
    /// not fill any of the date properties. Checks of that kind belong to the code that writes the
    /// record.
    /// </summary>
    public class getchk
    {
        /// <summary>
        /// Each backing field is hidden from the debugger so that the watch window lists every
        /// value once, under its property name. Removing these attributes changes only what the
        /// debugger shows, not how the data behaves.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _rdf;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _getdate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sardate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _getchkshhes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _getchbank;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _getchkshobe;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _shgetchk;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _getchkmab;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _shmo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _virtualName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _getchkdis;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _shahrestan;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _chkSatus;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ourBankrdf;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ourBankrdfDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _naghddate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _back;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _kharjDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _kharjShmo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _karjVirtualname;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ghno;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _rdfInGhno;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _doneDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _vagozarande;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _ourBankrdfDonedate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _naghddonedate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _kharjDoneDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _mod;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _visRdf;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _kharjMod;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _shfac;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _rdfMamorm;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _rdfMamorp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _rdfDriver;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _soo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _sysid;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? _docID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? _fromQuarazoDocID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _p;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ghnoPardakht;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _ghnoKharj;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _rdfUnderscore;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? _tafsilID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _rdfP;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _userID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _shenaseSayadi;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _confirmedShenaseSayadi;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _explainEnteghalCheckSayadi;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _enteghalCheckSayadi;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _serialSayadi;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private sys_users _sysUsers;
        public long rdf { get => _rdf; set => _rdf = value; }
        /// <summary>
        /// Dates on this class are held as strings, and this class never parses them. Sorting or
        /// comparing them is therefore textual. Two dates only order correctly if every writer uses
        /// the same fixed-width format.
        /// </summary>
        public string getdate { get => _getdate; set => _getdate = value; }
        public string sardate { get => _sardate; set => _sardate = value; }
        public string getchkshhes { get => _getchkshhes; set => _getchkshhes = value; }
        public string getchbank { get => _getchbank; set => _getchbank = value; }
        public string getchkshobe { get => _getchkshobe; set => _getchkshobe = value; }
        public string shgetchk { get => _shgetchk; set => _shgetchk = value; }
        /// <summary>
        /// The amount is a decimal, so it keeps exact fractional values without binary rounding.
        /// Its default is 0, which cannot be told apart from an amount that was never set.
        /// </summary>
        public decimal getchkmab { get => _getchkmab; set => _getchkmab = value; }
        public long shmo { get => _shmo; set => _shmo = value; }
        public string VIRTUALNAME { get => _virtualName; set => _virtualName = value; }
        public string getchkdis { get => _getchkdis; set => _getchkdis = value; }
        public int shahrestan { get => _shahrestan; set => _shahrestan = value; }
        public int chk_satus { get => _chkSatus; set => _chkSatus = value; }
        public int our_bankrdf { get => _ourBankrdf; set => _ourBankrdf = value; }
        public string our_bankrdf_date { get => _ourBankrdfDate; set => _ourBankrdfDate = value; }
        public string naghddate { get => _naghddate; set => _naghddate = value; }
        public string back { get => _back; set => _back = value; }
        public string kharj_date { get => _kharjDate; set => _kharjDate = value; }
        public long kharj_shmo { get => _kharjShmo; set => _kharjShmo = value; }
        public string karj_virtualname { get => _karjVirtualname; set => _karjVirtualname = value; }
        public int ghno { get => _ghno; set => _ghno = value; }
        public int rdf_in_ghno { get => _rdfInGhno; set => _rdfInGhno = value; }
        public string done_date { get => _doneDate; set => _doneDate = value; }
        public string vagozarande { get => _vagozarande; set => _vagozarande = value; }
        public string our_bankrdf_donedate { get => _ourBankrdfDonedate; set => _ourBankrdfDonedate = value; }
        public string naghddonedate { get => _naghddonedate; set => _naghddonedate = value; }
        public string kharj_done_date { get => _kharjDoneDate; set => _kharjDoneDate = value; }
        /// <summary>
        /// From here, several numeric fields are nullable while others such as soo and UserID are
        /// not. For the nullable ones, null and 0 are different states. A non-nullable field reads
        /// 0 when the stored row has no value set by the caller.
        /// </summary>
        public int? mod { get => _mod; set => _mod = value; }
        public int? vis_rdf { get => _visRdf; set => _visRdf = value; }
        public int? kharj_mod { get => _kharjMod; set => _kharjMod = value; }
        public int? shfac { get => _shfac; set => _shfac = value; }
        public int? rdf_mamorm { get => _rdfMamorm; set => _rdfMamorm = value; }
        public int? rdf_mamorp { get => _rdfMamorp; set => _rdfMamorp = value; }
        public int? rdf_driver { get => _rdfDriver; set => _rdfDriver = value; }
        public int soo { get => _soo; set => _soo = value; }
        public int? sysid { get => _sysid; set => _sysid = value; }
        public long? DocID { get => _docID; set => _docID = value; }
        public long? FromQuarazoDocID { get => _fromQuarazoDocID; set => _fromQuarazoDocID = value; }
        public string Description { get => _description; set => _description = value; }
        public int? p { get => _p; set => _p = value; }
        public int GhnoPardakht { get => _ghnoPardakht; set => _ghnoPardakht = value; }
        public int? GhnoKharj { get => _ghnoKharj; set => _ghnoKharj = value; }
        public int Rdf_ { get => _rdfUnderscore; set => _rdfUnderscore = value; }
        public long? TafsilID { get => _tafsilID; set => _tafsilID = value; }
        public int? Rdf_P { get => _rdfP; set => _rdfP = value; }
        public int UserID { get => _userID; set => _userID = value; }
        public string ShenaseSayadi { get => _shenaseSayadi; set => _shenaseSayadi = value; }
        /// <summary>
        /// This flag and EnteghalCheckSayadi are nullable, so there are three states: true, false
        /// and unset. A check such as "== true" treats unset like false, while "!= false" treats
        /// unset like true.
        /// </summary>
        public bool? ConfirmedShenaseSayadi { get => _confirmedShenaseSayadi; set => _confirmedShenaseSayadi = value; }
        public string ExplainEnteghalCheckSayadi { get => _explainEnteghalCheckSayadi; set => _explainEnteghalCheckSayadi = value; }
        public bool? EnteghalCheckSayadi { get => _enteghalCheckSayadi; set => _enteghalCheckSayadi = value; }
        public string SerialSayadi { get => _serialSayadi; set => _serialSayadi = value; }
        /// <summary>
        /// Virtual navigation property. When Entity Framework creates a proxy, it can load the
        /// related sys_users row lazily on first read. That load needs the owning context to still
        /// be open. This reference and the scalar UserID are separate values, and changing one does
        /// not update the other until Entity Framework synchronises them.
        /// </summary>
        public virtual sys_users sys_users { get => _sysUsers; set => _sysUsers = value; }
    }

    /// <summary>
    /// Entity Framework record for one reported map position from a device at a given moment.
    /// </summary>
    public class GetVisitorLocation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _deviceID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _dateAndTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _longitude;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _latitude;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _persianTime;
        public int DeviceID { get => _deviceID; set => _deviceID = value; }
        /// <summary>
        /// DateAndTime and PersianTime are stored independently, and nothing here derives one from
        /// the other. A writer that sets only one of them leaves the pair inconsistent.
        /// </summary>
        public long DateAndTime { get => _dateAndTime; set => _dateAndTime = value; }
        /// <summary>
        /// Longitude and Latitude are separate doubles, and no range is enforced. Passing them in
        /// swapped order to a mapping call compiles without complaint, so keep the names paired
        /// with their arguments. Both default to 0 when unset, which is also a valid coordinate.
        /// </summary>
        public double Longitude { get => _longitude; set => _longitude = value; }
        public double Latitude { get => _latitude; set => _latitude = value; }
        public string PersianTime { get => _persianTime; set => _persianTime = value; }
    }

    /// <summary>
    /// Entity Framework record that links one customer group to one news item. It carries both the
    /// raw key values and the navigation references.
    /// </summary>
    public class GroupNew
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _groupNewsID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _newID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _groupRdfCustomer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private custgroup _custgroup;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private News _news;
        public int GroupNewsID { get => _groupNewsID; set => _groupNewsID = value; }
        /// <summary>
        /// NewID and GroupRdfCustomer hold the keys, while News and custgroup hold the related
        /// objects. Setting a reference does not change the key field on this class, and setting a
        /// key does not load the reference. Entity Framework reconciles the two when changes are
        /// detected or saved.
        /// </summary>
        public int NewID { get => _newID; set => _newID = value; }
        public int GroupRdfCustomer { get => _groupRdfCustomer; set => _groupRdfCustomer = value; }
        public int FirstLevelGroupID { get; set; }
        /// <summary>
        /// Virtual so that Entity Framework proxies can load the related row on first access. That
        /// load works only while the context that produced this object is still alive.
        /// </summary>
        public virtual custgroup custgroup { get => _custgroup; set => _custgroup = value; }
        public virtual News News { get => _news; set => _news = value; }
    }
}
