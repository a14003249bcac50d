/*
 * Holds one flat record of text, whole-number, decimal and flag values behind public get/set
 * properties, with no computation anywhere in it. Each property reads and writes exactly one
 * private field, so nothing is derived, cached or checked, and values set in any order come back
 * unchanged. The empty constructor assigns nothing, so a fresh instance has null in every string
 * and nullable member, zero in every int, long and decimal, and false in the one bool. Three
 * groups of members share the prefixes N, KH and B and repeat many of the same suffixes, but each
 * group is stored independently of the others.
 */
namespace SelreRen.DataAccess
{
    /// <summary>
    /// A plain mutable class with no equality override, so two instances holding identical values
    /// are still unequal under == and Equals, which compare references.
    /// </summary>
    public class VW_Forush_DarBazeZamani
    {
        /// <summary>
        /// _coka is a string, so it starts as null rather than empty; code that calls string
        /// methods on coka must handle null first.
        /// </summary>
        private string _coka;

        /// <summary>
        /// Being int?, _sh_taraz_kh keeps null distinct from 0; reading .Value on an instance where
        /// it was never set throws InvalidOperationException.
        /// </summary>
        private int? _sh_taraz_kh;

        /// <summary>
        /// _Pcustomer through _Pbargashti are non-nullable decimals, so an unset value reads as 0m
        /// and cannot be told apart from a real zero.
        /// </summary>
        private decimal _Pcustomer;

        private decimal _Pzayeat;

        private decimal _Psalem;

        private decimal _pricesalem;

        private decimal _pricezayeat;

        private decimal _Pbargashti;

        /// <summary>
        /// _CountJayeze, _KindKala and the later int counters default to 0, and nothing here keeps
        /// them non-negative or within any range.
        /// </summary>
        private int _CountJayeze;

        private int _KindKala;

        /// <summary>
        /// _mohvah is a long, unlike the int counters beside it; assigning it to an int needs an
        /// explicit cast, which silently wraps values above 2,147,483,647 in an unchecked context.
        /// </summary>
        private long _mohvah;

        private string _pathname;

        /// <summary>
        /// _ProvinceID, _CityRDF and _RegionID are nullable ints while the matching name fields are
        /// plain strings; each ID and name is set on its own, so nothing keeps them consistent with
        /// each other.
        /// </summary>
        private int? _ProvinceID;

        private string _ProvinceName;

        private int? _CityRDF;

        private int? _RegionID;

        private string _Cityname;

        /// <summary>
        /// _vazn is decimal?, whereas _Nvazn, _KHvazn and _Bvazn further down are plain decimal, so
        /// only this one can record that no value was given.
        /// </summary>
        private decimal? _vazn;

        /// <summary>
        /// _tell1, _tell2, _cell and _addre are kept exactly as assigned, with no trimming,
        /// formatting or length check on set.
        /// </summary>
        private string _tell1;

        private string _tell2;

        private string _cell;

        private string _addre;

        private string _code;

        /// <summary>
        /// _active is a string rather than a bool, so any text, including null or empty, can be
        /// stored; nothing in this class maps it to true or false.
        /// </summary>
        private string _active;

        /// <summary>
        /// _t_date is held as text, not as a DateTime, so this class neither parses nor validates
        /// it; ordering two such values is a text comparison, where an ordinal compare puts "9"
        /// after "10".
        /// </summary>
        private string _t_date;

        private string _c_mel;

        /// <summary>
        /// _MabDaryaftFactor and _tdf are non-nullable decimals that start at 0m.
        /// </summary>
        private decimal _MabDaryaftFactor;

        private decimal _tdf;

        private string _tasvieh;

        /// <summary>
        /// _CustomerMan is nullable while _man below is not, so on a fresh instance CustomerMan
        /// reads null but man reads 0m.
        /// </summary>
        private decimal? _CustomerMan;

        private string _CustomerManDetail;

        private decimal _man;

        /// <summary>
        /// _act_date is another date-like value held as a string, with the same lack of parsing as
        /// _t_date.
        /// </summary>
        private string _act_date;

        /// <summary>
        /// _vis_rdf is paired with the string _vis_name further down only by name; the two fields
        /// are independent, so setting one never updates the other.
        /// </summary>
        private int _vis_rdf;

        private string _naka;

        private int _CountKala;

        private int _countcustomer;

        private string _vis_name;

        private string _user;

        /// <summary>
        /// _group_rdf and _group_name, like _RdfGroupCust and _NameGroupCust later, are a separate
        /// int and string that the class never links.
        /// </summary>
        private int _group_rdf;

        private string _group_name;

        /// <summary>
        /// _rdf_mamorp, _RDF_masir and _rdf_driver are nullable, but _rdf_anbar and _rdf_kh are
        /// not, so only the first three can be left explicitly unset.
        /// </summary>
        private int? _rdf_mamorp;

        /// <summary>
        /// _shka and _facfo are longs; reading either into an int variable requires a cast.
        /// </summary>
        private long _shka;

        private int _rdf_anbar;

        private int? _RDF_masir;

        private int? _rdf_driver;

        /// <summary>
        /// _Status is int? and no set of allowed values is enforced here, so any integer or null is
        /// accepted.
        /// </summary>
        private int? _Status;

        private int? _sysid;

        private int _rdf_kh;

        private long _facfo;

        private string _moname;

        /// <summary>
        /// _shmo is independent of _ShmoKhales at the end of the field list; neither is computed
        /// from the other.
        /// </summary>
        private int _shmo;

        private int _RdfGroupCust;

        private string _NameGroupCust;

        /// <summary>
        /// Fields prefixed N start here; most are nullable, but _Ntafif, _Ntedvah, _Nvazn and
        /// _NCountFactor are not, so those four read 0 when unset.
        /// </summary>
        private decimal? _NPricekol;

        private decimal? _Ntax;

        private decimal? _Navarez;

        private decimal _Ntafif;

        /// <summary>
        /// _NTafifHajmi has no counterpart in the KH or B groups.
        /// </summary>
        private decimal? _NTafifHajmi;

        private decimal? _Nbarbari;

        /// <summary>
        /// _Ntedjoz is int? while _Ntedvah is decimal; adding them gives a decimal? that is null
        /// whenever _Ntedjoz is null, e.g. null + 4m yields null, not 4m.
        /// </summary>
        private int? _Ntedjoz;

        private decimal _Ntedvah;

        private decimal? _Nvis_Sahm;

        private decimal _Nvazn;

        private int _NCountFactor;

        /// <summary>
        /// _JOZPRICE and _pertaf carry no group prefix; JOZPRICE is a non-nullable decimal while
        /// pertaf is nullable.
        /// </summary>
        private decimal _JOZPRICE;

        private decimal? _pertaf;

        private decimal? _NPricekol_Taf;

        /// <summary>
        /// Fields prefixed KH start here; unlike the N group, _KHtafif and _KHtedvah are nullable,
        /// so code that handles N and KH values alike must allow null for these two.
        /// </summary>
        private decimal? _KHPricekol;

        private decimal? _KHvis_sahm;

        private decimal? _KHbarbari;

        private decimal? _KHtax;

        private decimal? _KHavarez;

        /// <summary>
        /// _KHshfacfo is a non-nullable long, while the matching _BShfacfo is long?, so only the B
        /// value can be null.
        /// </summary>
        private long _KHshfacfo;

        /// <summary>
        /// _KHvazn and _KHCountFactor are non-nullable, matching _Nvazn and _NCountFactor, so they
        /// read 0 on a fresh instance.
        /// </summary>
        private decimal _KHvazn;

        private int _KHCountFactor;

        private decimal? _KHPricekol_Taf;

        private decimal? _KHtafif;

        private int? _KHtedjoz;

        private decimal? _KHtedvah;

        /// <summary>
        /// Fields prefixed B start here, beginning with the nullable _BShfacfo.
        /// </summary>
        private long? _BShfacfo;

        /// <summary>
        /// _Brdf_anbar is an int held apart from _rdf_anbar; the class never compares or copies one
        /// into the other.
        /// </summary>
        private int _Brdf_anbar;

        private decimal? _Btedvah;

        private int? _Btedjoz;

        private decimal? _BPricekol;

        /// <summary>
        /// _Bvazn, _Bvaznzayeat and _Bvaznsalem are three separate decimals with no rule tying
        /// them, so for example 10, 3 and 5 can all be stored together.
        /// </summary>
        private decimal _Bvazn;

        private decimal _Bvaznzayeat;

        private decimal _Bvaznsalem;

        /// <summary>
        /// _BCountFactor is a non-nullable int like its N and KH counterparts.
        /// </summary>
        private int _BCountFactor;

        /// <summary>
        /// _Bbarbari through _Btafif mirror the nullable KH members of the same suffix and start as
        /// null.
        /// </summary>
        private decimal? _Bbarbari;

        private decimal? _Bvis_sahm;

        private decimal? _Btax;

        private decimal? _Bavarez;

        private decimal? _BPricekol_Taf;

        private decimal? _Btafif;

        /// <summary>
        /// _ShSanadFerestande is a string while _ShfacTaeedErsal and _DocNumber are long and int,
        /// so these three are not interchangeable without conversion.
        /// </summary>
        private string _ShSanadFerestande;

        private string _LineName;

        private long _ShfacTaeedErsal;

        private int _DocNumber;

        private string _c_egh;

        /// <summary>
        /// _vahwe is decimal? but _vahsp is decimal, so only vahwe can hold null.
        /// </summary>
        private decimal? _vahwe;

        private decimal _vahsp;

        /// <summary>
        /// _Official is the only bool in the class; it starts false, so an instance that never sets
        /// it reads as false.
        /// </summary>
        private bool _Official;

        /// <summary>
        /// _ShmoKhales is an int that defaults to 0 and is stored separately from _shmo.
        /// </summary>
        private int _ShmoKhales;

        /// <summary>
        /// Does no work, so an object initializer such as new VW_Forush_DarBazeZamani { shmo = 5 }
        /// leaves every other member at null, 0 or false.
        /// </summary>
        public VW_Forush_DarBazeZamani()
        {
        }

        /// <summary>
        /// Each property from here on is a direct pass-through: the getter returns its field and
        /// the setter stores value with no check, event or side effect.
        /// </summary>
        public string coka
        {
            get
            {
                return this._coka;
            }
            set
            {
                this._coka = value;
            }
        }

        /// <summary>
        /// The setter accepts null, which clears any number stored before.
        /// </summary>
        public int? sh_taraz_kh
        {
            get
            {
                return this._sh_taraz_kh;
            }
            set
            {
                this._sh_taraz_kh = value;
            }
        }

        /// <summary>
        /// Accepts any decimal, including negative values, since nothing here checks the sign.
        /// </summary>
        public decimal Pcustomer
        {
            get
            {
                return this._Pcustomer;
            }
            set
            {
                this._Pcustomer = value;
            }
        }

        public decimal Pzayeat
        {
            get
            {
                return this._Pzayeat;
            }
            set
            {
                this._Pzayeat = value;
            }
        }

        public decimal Psalem
        {
            get
            {
                return this._Psalem;
            }
            set
            {
                this._Psalem = value;
            }
        }

        public decimal pricesalem
        {
            get
            {
                return this._pricesalem;
            }
            set
            {
                this._pricesalem = value;
            }
        }

        public decimal pricezayeat
        {
            get
            {
                return this._pricezayeat;
            }
            set
            {
                this._pricezayeat = value;
            }
        }

        public decimal Pbargashti
        {
            get
            {
                return this._Pbargashti;
            }
            set
            {
                this._Pbargashti = value;
            }
        }

        public int CountJayeze
        {
            get
            {
                return this._CountJayeze;
            }
            set
            {
                this._CountJayeze = value;
            }
        }

        public int KindKala
        {
            get
            {
                return this._KindKala;
            }
            set
            {
                this._KindKala = value;
            }
        }

        public long mohvah
        {
            get
            {
                return this._mohvah;
            }
            set
            {
                this._mohvah = value;
            }
        }

        public string pathname
        {
            get
            {
                return this._pathname;
            }
            set
            {
                this._pathname = value;
            }
        }

        public int? ProvinceID
        {
            get
            {
                return this._ProvinceID;
            }
            set
            {
                this._ProvinceID = value;
            }
        }

        public string ProvinceName
        {
            get
            {
                return this._ProvinceName;
            }
            set
            {
                this._ProvinceName = value;
            }
        }

        public int? CityRDF
        {
            get
            {
                return this._CityRDF;
            }
            set
            {
                this._CityRDF = value;
            }
        }

        public int? RegionID
        {
            get
            {
                return this._RegionID;
            }
            set
            {
                this._RegionID = value;
            }
        }

        public string Cityname
        {
            get
            {
                return this._Cityname;
            }
            set
            {
                this._Cityname = value;
            }
        }

        /// <summary>
        /// A caller needing a number can read vazn ?? 0m, which treats an unset value as zero.
        /// </summary>
        public decimal? vazn
        {
            get
            {
                return this._vazn;
            }
            set
            {
                this._vazn = value;
            }
        }

        public string tell1
        {
            get
            {
                return this._tell1;
            }
            set
            {
                this._tell1 = value;
            }
        }

        public string tell2
        {
            get
            {
                return this._tell2;
            }
            set
            {
                this._tell2 = value;
            }
        }

        public string cell
        {
            get
            {
                return this._cell;
            }
            set
            {
                this._cell = value;
            }
        }

        public string addre
        {
            get
            {
                return this._addre;
            }
            set
            {
                this._addre = value;
            }
        }

        public string code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        public string active
        {
            get
            {
                return this._active;
            }
            set
            {
                this._active = value;
            }
        }

        /// <summary>
        /// The getter returns the stored text unchanged, so any date handling happens in the
        /// caller.
        /// </summary>
        public string t_date
        {
            get
            {
                return this._t_date;
            }
            set
            {
                this._t_date = value;
            }
        }

        public string c_mel
        {
            get
            {
                return this._c_mel;
            }
            set
            {
                this._c_mel = value;
            }
        }

        public decimal MabDaryaftFactor
        {
            get
            {
                return this._MabDaryaftFactor;
            }
            set
            {
                this._MabDaryaftFactor = value;
            }
        }

        public decimal tdf
        {
            get
            {
                return this._tdf;
            }
            set
            {
                this._tdf = value;
            }
        }

        public string tasvieh
        {
            get
            {
                return this._tasvieh;
            }
            set
            {
                this._tasvieh = value;
            }
        }

        /// <summary>
        /// Because this is decimal?, combining it with man, e.g. CustomerMan + man, gives null
        /// whenever CustomerMan is null.
        /// </summary>
        public decimal? CustomerMan
        {
            get
            {
                return this._CustomerMan;
            }
            set
            {
                this._CustomerMan = value;
            }
        }

        public string CustomerManDetail
        {
            get
            {
                return this._CustomerManDetail;
            }
            set
            {
                this._CustomerManDetail = value;
            }
        }

        public decimal man
        {
            get
            {
                return this._man;
            }
            set
            {
                this._man = value;
            }
        }

        public string act_date
        {
            get
            {
                return this._act_date;
            }
            set
            {
                this._act_date = value;
            }
        }

        public int vis_rdf
        {
            get
            {
                return this._vis_rdf;
            }
            set
            {
                this._vis_rdf = value;
            }
        }

        public string naka
        {
            get
            {
                return this._naka;
            }
            set
            {
                this._naka = value;
            }
        }

        public int CountKala
        {
            get
            {
                return this._CountKala;
            }
            set
            {
                this._CountKala = value;
            }
        }

        public int countcustomer
        {
            get
            {
                return this._countcustomer;
            }
            set
            {
                this._countcustomer = value;
            }
        }

        public string vis_name
        {
            get
            {
                return this._vis_name;
            }
            set
            {
                this._vis_name = value;
            }
        }

        public string user
        {
            get
            {
                return this._user;
            }
            set
            {
                this._user = value;
            }
        }

        public int group_rdf
        {
            get
            {
                return this._group_rdf;
            }
            set
            {
                this._group_rdf = value;
            }
        }

        public string group_name
        {
            get
            {
                return this._group_name;
            }
            set
            {
                this._group_name = value;
            }
        }

        public int? rdf_mamorp
        {
            get
            {
                return this._rdf_mamorp;
            }
            set
            {
                this._rdf_mamorp = value;
            }
        }

        public long shka
        {
            get
            {
                return this._shka;
            }
            set
            {
                this._shka = value;
            }
        }

        public int rdf_anbar
        {
            get
            {
                return this._rdf_anbar;
            }
            set
            {
                this._rdf_anbar = value;
            }
        }

        public int? RDF_masir
        {
            get
            {
                return this._RDF_masir;
            }
            set
            {
                this._RDF_masir = value;
            }
        }

        public int? rdf_driver
        {
            get
            {
                return this._rdf_driver;
            }
            set
            {
                this._rdf_driver = value;
            }
        }

        /// <summary>
        /// Reading Status.GetValueOrDefault() returns 0 for null, which merges the unset case with
        /// an explicit 0.
        /// </summary>
        public int? Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        public int? sysid
        {
            get
            {
                return this._sysid;
            }
            set
            {
                this._sysid = value;
            }
        }

        public int rdf_kh
        {
            get
            {
                return this._rdf_kh;
            }
            set
            {
                this._rdf_kh = value;
            }
        }

        public long facfo
        {
            get
            {
                return this._facfo;
            }
            set
            {
                this._facfo = value;
            }
        }

        public string moname
        {
            get
            {
                return this._moname;
            }
            set
            {
                this._moname = value;
            }
        }

        public int shmo
        {
            get
            {
                return this._shmo;
            }
            set
            {
                this._shmo = value;
            }
        }

        public int RdfGroupCust
        {
            get
            {
                return this._RdfGroupCust;
            }
            set
            {
                this._RdfGroupCust = value;
            }
        }

        public string NameGroupCust
        {
            get
            {
                return this._NameGroupCust;
            }
            set
            {
                this._NameGroupCust = value;
            }
        }

        /// <summary>
        /// Assigning a plain decimal here converts implicitly, while copying it into a non-nullable
        /// decimal needs a cast or a ?? fallback.
        /// </summary>
        public decimal? NPricekol
        {
            get
            {
                return this._NPricekol;
            }
            set
            {
                this._NPricekol = value;
            }
        }

        public decimal? Ntax
        {
            get
            {
                return this._Ntax;
            }
            set
            {
                this._Ntax = value;
            }
        }

        public decimal? Navarez
        {
            get
            {
                return this._Navarez;
            }
            set
            {
                this._Navarez = value;
            }
        }

        /// <summary>
        /// As a plain decimal, this cannot take a decimal? directly; Ntafif = KHtafif ?? 0m stores
        /// 0 when KHtafif is null.
        /// </summary>
        public decimal Ntafif
        {
            get
            {
                return this._Ntafif;
            }
            set
            {
                this._Ntafif = value;
            }
        }

        public decimal? NTafifHajmi
        {
            get
            {
                return this._NTafifHajmi;
            }
            set
            {
                this._NTafifHajmi = value;
            }
        }

        public decimal? Nbarbari
        {
            get
            {
                return this._Nbarbari;
            }
            set
            {
                this._Nbarbari = value;
            }
        }

        public int? Ntedjoz
        {
            get
            {
                return this._Ntedjoz;
            }
            set
            {
                this._Ntedjoz = value;
            }
        }

        public decimal Ntedvah
        {
            get
            {
                return this._Ntedvah;
            }
            set
            {
                this._Ntedvah = value;
            }
        }

        public decimal? Nvis_Sahm
        {
            get
            {
                return this._Nvis_Sahm;
            }
            set
            {
                this._Nvis_Sahm = value;
            }
        }

        public decimal Nvazn
        {
            get
            {
                return this._Nvazn;
            }
            set
            {
                this._Nvazn = value;
            }
        }

        public int NCountFactor
        {
            get
            {
                return this._NCountFactor;
            }
            set
            {
                this._NCountFactor = value;
            }
        }

        public decimal JOZPRICE
        {
            get
            {
                return this._JOZPRICE;
            }
            set
            {
                this._JOZPRICE = value;
            }
        }

        public decimal? pertaf
        {
            get
            {
                return this._pertaf;
            }
            set
            {
                this._pertaf = value;
            }
        }

        public decimal? NPricekol_Taf
        {
            get
            {
                return this._NPricekol_Taf;
            }
            set
            {
                this._NPricekol_Taf = value;
            }
        }

        public decimal? KHPricekol
        {
            get
            {
                return this._KHPricekol;
            }
            set
            {
                this._KHPricekol = value;
            }
        }

        public decimal? KHvis_sahm
        {
            get
            {
                return this._KHvis_sahm;
            }
            set
            {
                this._KHvis_sahm = value;
            }
        }

        public decimal? KHbarbari
        {
            get
            {
                return this._KHbarbari;
            }
            set
            {
                this._KHbarbari = value;
            }
        }

        public decimal? KHtax
        {
            get
            {
                return this._KHtax;
            }
            set
            {
                this._KHtax = value;
            }
        }

        public decimal? KHavarez
        {
            get
            {
                return this._KHavarez;
            }
            set
            {
                this._KHavarez = value;
            }
        }

        /// <summary>
        /// Copying BShfacfo into this property needs .Value or ??, because that one is long? and
        /// this one is long.
        /// </summary>
        public long KHshfacfo
        {
            get
            {
                return this._KHshfacfo;
            }
            set
            {
                this._KHshfacfo = value;
            }
        }

        public decimal KHvazn
        {
            get
            {
                return this._KHvazn;
            }
            set
            {
                this._KHvazn = value;
            }
        }

        public int KHCountFactor
        {
            get
            {
                return this._KHCountFactor;
            }
            set
            {
                this._KHCountFactor = value;
            }
        }

        public decimal? KHPricekol_Taf
        {
            get
            {
                return this._KHPricekol_Taf;
            }
            set
            {
                this._KHPricekol_Taf = value;
            }
        }

        public decimal? KHtafif
        {
            get
            {
                return this._KHtafif;
            }
            set
            {
                this._KHtafif = value;
            }
        }

        public int? KHtedjoz
        {
            get
            {
                return this._KHtedjoz;
            }
            set
            {
                this._KHtedjoz = value;
            }
        }

        public decimal? KHtedvah
        {
            get
            {
                return this._KHtedvah;
            }
            set
            {
                this._KHtedvah = value;
            }
        }

        /// <summary>
        /// A null here is kept as null on read; nothing substitutes KHshfacfo or any other value.
        /// </summary>
        public long? BShfacfo
        {
            get
            {
                return this._BShfacfo;
            }
            set
            {
                this._BShfacfo = value;
            }
        }

        public int Brdf_anbar
        {
            get
            {
                return this._Brdf_anbar;
            }
            set
            {
                this._Brdf_anbar = value;
            }
        }

        public decimal? Btedvah
        {
            get
            {
                return this._Btedvah;
            }
            set
            {
                this._Btedvah = value;
            }
        }

        public int? Btedjoz
        {
            get
            {
                return this._Btedjoz;
            }
            set
            {
                this._Btedjoz = value;
            }
        }

        public decimal? BPricekol
        {
            get
            {
                return this._BPricekol;
            }
            set
            {
                this._BPricekol = value;
            }
        }

        /// <summary>
        /// Setting Bvazn leaves Bvaznzayeat and Bvaznsalem untouched, since none of the three
        /// setters touches another field.
        /// </summary>
        public decimal Bvazn
        {
            get
            {
                return this._Bvazn;
            }
            set
            {
                this._Bvazn = value;
            }
        }

        public decimal Bvaznzayeat
        {
            get
            {
                return this._Bvaznzayeat;
            }
            set
            {
                this._Bvaznzayeat = value;
            }
        }

        public decimal Bvaznsalem
        {
            get
            {
                return this._Bvaznsalem;
            }
            set
            {
                this._Bvaznsalem = value;
            }
        }

        public int BCountFactor
        {
            get
            {
                return this._BCountFactor;
            }
            set
            {
                this._BCountFactor = value;
            }
        }

        public decimal? Bbarbari
        {
            get
            {
                return this._Bbarbari;
            }
            set
            {
                this._Bbarbari = value;
            }
        }

        public decimal? Bvis_sahm
        {
            get
            {
                return this._Bvis_sahm;
            }
            set
            {
                this._Bvis_sahm = value;
            }
        }

        public decimal? Btax
        {
            get
            {
                return this._Btax;
            }
            set
            {
                this._Btax = value;
            }
        }

        public decimal? Bavarez
        {
            get
            {
                return this._Bavarez;
            }
            set
            {
                this._Bavarez = value;
            }
        }

        public decimal? BPricekol_Taf
        {
            get
            {
                return this._BPricekol_Taf;
            }
            set
            {
                this._BPricekol_Taf = value;
            }
        }

        public decimal? Btafif
        {
            get
            {
                return this._Btafif;
            }
            set
            {
                this._Btafif = value;
            }
        }

        public string ShSanadFerestande
        {
            get
            {
                return this._ShSanadFerestande;
            }
            set
            {
                this._ShSanadFerestande = value;
            }
        }

        public string LineName
        {
            get
            {
                return this._LineName;
            }
            set
            {
                this._LineName = value;
            }
        }

        public long ShfacTaeedErsal
        {
            get
            {
                return this._ShfacTaeedErsal;
            }
            set
            {
                this._ShfacTaeedErsal = value;
            }
        }

        public int DocNumber
        {
            get
            {
                return this._DocNumber;
            }
            set
            {
                this._DocNumber = value;
            }
        }

        public string c_egh
        {
            get
            {
                return this._c_egh;
            }
            set
            {
                this._c_egh = value;
            }
        }

        public decimal? vahwe
        {
            get
            {
                return this._vahwe;
            }
            set
            {
                this._vahwe = value;
            }
        }

        public decimal vahsp
        {
            get
            {
                return this._vahsp;
            }
            set
            {
                this._vahsp = value;
            }
        }

        /// <summary>
        /// The setter stores the flag as given; nothing else in the class reads it.
        /// </summary>
        public bool Official
        {
            get
            {
                return this._Official;
            }
            set
            {
                this._Official = value;
            }
        }

        /// <summary>
        /// Last member; like every property above, it only reads and writes its own field.
        /// </summary>
        public int ShmoKhales
        {
            get
            {
                return this._ShmoKhales;
            }
            set
            {
                this._ShmoKhales = value;
            }
        }
    }
}
