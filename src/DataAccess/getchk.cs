/*
 * Holds one record's values as a plain property bag. Each public property reads and writes only
 * its own private backing field, with no validation, conversion or side effects, so setting one
 * member never changes another. The only member holding another object is the sys_users reference,
 * and it is stored separately from every numeric field.
 */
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
    /// There is no explicit constructor. A new instance therefore starts with null strings, null
    /// nullable values and zero for every long, int and decimal field.
    /// </summary>
    public class getchk
    {
        private long _rdf;
        private string _getdate;
        private string _sardate;
        private string _getchkshhes;
        private string _getchbank;
        private string _getchkshobe;
        private string _shgetchk;
        /// <summary>
        /// The decimal has no range check, so negative and zero amounts are stored as given.
        /// </summary>
        private decimal _getchkmab;
        private long _shmo;
        private string _virtualName;
        private string _getchkdis;
        private int _shahrestan;
        private int _chkSatus;
        private int _ourBankrdf;
        private string _ourBankrdfDate;
        private string _naghddate;
        private string _back;
        private string _kharjDate;
        private long _kharjShmo;
        private string _karjVirtualname;
        private int _ghno;
        private int _rdfInGhno;
        private string _doneDate;
        private string _vagozarande;
        private string _ourBankrdfDonedate;
        private string _naghddonedate;
        private string _kharjDoneDate;
        /// <summary>
        /// These nullable fields can tell "never set" (null) apart from an explicit zero. The
        /// non-nullable ints above cannot: an unset one reads as 0, the same as a real 0.
        /// </summary>
        private int? _mod;
        private int? _visRdf;
        private int? _kharjMod;
        private int? _shfac;
        private int? _rdfMamorm;
        private int? _rdfMamorp;
        private int? _rdfDriver;
        private int _soo;
        private int? _sysid;
        private long? _docID;
        private long? _fromQuarazoDocID;
        private string _description;
        private int? _p;
        private int _ghnoPardakht;
        private int? _ghnoKharj;
        /// <summary>
        /// This field and _rdf are independent. _rdf is a long and this is an int, and neither
        /// property copies into the other.
        /// </summary>
        private int _rdfUnderscore;
        private long? _tafsilID;
        private int? _rdfP;
        private int _userID;
        private string _shenaseSayadi;
        /// <summary>
        /// The nullable bools have three states: null, true and false. Code testing them must
        /// handle null and not treat it as false by default.
        /// </summary>
        private bool? _confirmedShenaseSayadi;
        private string _explainEnteghalCheckSayadi;
        private bool? _enteghalCheckSayadi;
        private string _serialSayadi;
        /// <summary>
        /// This reference is stored apart from _userID. Assigning a user object does not update
        /// _userID, and changing _userID does not reload or clear this reference.
        /// </summary>
        private sys_users _sysUsers;
        /// <summary>
        /// Reflection and data binding see the property names, not the field names. Renaming a
        /// property changes its outside-visible name, while renaming a backing field does not.
        /// </summary>
        public long rdf { get => _rdf; set => _rdf = value; }
        /// <summary>
        /// Date-like values are kept as plain strings with no parsing or format check, so any text
        /// or null is accepted. Sorting or comparing them is ordinal string comparison, not date
        /// comparison.
        /// </summary>
        public string getdate { get => _getdate; set => _getdate = value; }
        public string sardate { get => _sardate; set => _sardate = value; }
        public string getchkshhes { get => _getchkshhes; set => _getchkshhes = value; }
        public string getchbank { get => _getchbank; set => _getchbank = value; }
        public string getchkshobe { get => _getchkshobe; set => _getchkshobe = value; }
        public string shgetchk { get => _shgetchk; set => _shgetchk = value; }
        public decimal getchkmab { get => _getchkmab; set => _getchkmab = value; }
        public long shmo { get => _shmo; set => _shmo = value; }
        /// <summary>
        /// The uppercase property name differs in case from its camel-case field. Only the property
        /// name is visible to reflection-based consumers.
        /// </summary>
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
        /// <summary>
        /// The trailing underscore keeps this int property distinct from the long rdf property,
        /// because the two differ only by that underscore and their casing.
        /// </summary>
        public int Rdf_ { get => _rdfUnderscore; set => _rdfUnderscore = value; }
        public long? TafsilID { get => _tafsilID; set => _tafsilID = value; }
        public int? Rdf_P { get => _rdfP; set => _rdfP = value; }
        /// <summary>
        /// The non-nullable int reads 0 when unassigned, which cannot be told apart from a user ID
        /// of 0.
        /// </summary>
        public int UserID { get => _userID; set => _userID = value; }
        public string ShenaseSayadi { get => _shenaseSayadi; set => _shenaseSayadi = value; }
        public bool? ConfirmedShenaseSayadi { get => _confirmedShenaseSayadi; set => _confirmedShenaseSayadi = value; }
        public string ExplainEnteghalCheckSayadi { get => _explainEnteghalCheckSayadi; set => _explainEnteghalCheckSayadi = value; }
        public bool? EnteghalCheckSayadi { get => _enteghalCheckSayadi; set => _enteghalCheckSayadi = value; }
        public string SerialSayadi { get => _serialSayadi; set => _serialSayadi = value; }
        /// <summary>
        /// The property shares its name with its type, which C# allows. Being virtual, it can be
        /// overridden by a derived type, such as an Entity Framework lazy-loading proxy when that
        /// feature is enabled.
        /// </summary>
        public virtual sys_users sys_users { get => _sysUsers; set => _sysUsers = value; }
    }
}
