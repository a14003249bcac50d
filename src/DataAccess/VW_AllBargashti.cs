/*
 * Holds one record's values as a plain property bag with no behavior of its own. Every member is a
 * public get/set property, so callers fill and read it in any order. Nothing here validates, links
 * or computes values, so any consistency between fields is left to the code that populates it.
 */
using System.Diagnostics;

namespace SelreRen.DataAccess
{
    /// <summary>
    /// No constructor is declared, so a new instance starts with strings and nullable members null,
    /// non-nullable numbers zero and bools false until a caller sets them.
    /// </summary>
    public class VW_AllBargashti
    {
        /// <summary>
        /// Backed by the explicit field _coka rather than an auto-property, but it acts the same:
        /// the setter stores the value as given, null included, and the getter hands it back
        /// unchanged.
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
        /// Works like coka through _rdf_anbar; since the field is a plain int it reads 0 until
        /// assigned.
        /// </summary>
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

        /// <summary>
        /// Nullable members such as this one let an unset value (null) be told apart from a real
        /// zero, which the non-nullable int and decimal members cannot do.
        /// </summary>
        public int? rdf_kh { get; set; }

        public int? sysid { get; set; }

        public decimal? vahprice { get; set; }

        public decimal? litakhma { get; set; }

        public int rdf { get; set; }

        public int group_rdf { get; set; }

        public decimal? kol_price { get; set; }

        public decimal? kol_price_tafif { get; set; }

        public int act_id { get; set; }

        public decimal? vis_sahm { get; set; }

        public long shfac { get; set; }

        public int? sh_back_sanad { get; set; }

        /// <summary>
        /// Dates are kept as plain strings here, so no format is checked or parsed when they are
        /// set.
        /// </summary>
        public string act_date { get; set; }

        public string user { get; set; }

        public long shka { get; set; }

        public string naka { get; set; }

        /// <summary>
        /// Unlike vahprice or kol_price, this decimal is not nullable, so an unassigned value reads
        /// as 0 rather than null.
        /// </summary>
        public decimal barbari { get; set; }

        public long mohvah { get; set; }

        public decimal? tedvah { get; set; }

        public int? tedjoz { get; set; }

        public decimal? jozprice { get; set; }

        public decimal? ptax { get; set; }

        public int? vis_rdf { get; set; }

        public decimal? pertaf { get; set; }

        public decimal? pervis { get; set; }

        public decimal? pavarez { get; set; }

        public int? HAct_id { get; set; }

        public long? sh_sanad { get; set; }

        public long sh_factor { get; set; }

        public int shmo { get; set; }

        public string Moname { get; set; }

        public decimal CustomerMan { get; set; }

        public string addre { get; set; }

        public string tell1 { get; set; }

        public string tell2 { get; set; }

        public string cell { get; set; }

        public string c_mel { get; set; }

        public int CustGroupRDF { get; set; }

        public string CustGroupName { get; set; }

        public int CityID { get; set; }

        public int RegionID { get; set; }

        public int ProvinceID { get; set; }

        public int RDF_masir { get; set; }

        public int sh_taraz { get; set; }

        public string Type_bargashti { get; set; }

        public string date_forosh { get; set; }

        public string act_dis { get; set; }

        public decimal PerFine { get; set; }

        public string group_name { get; set; }

        public decimal PerPromotionSF { get; set; }

        public int rdf_driver { get; set; }

        public int rdf_mamorp { get; set; }

        public string active { get; set; }

        public string VisName { get; set; }

        public string BASTEBANDI { get; set; }

        public string NameAnbar { get; set; }

        public string done_date { get; set; }

        public decimal TafifHajmi1 { get; set; }

        public decimal TedBasteBandi { get; set; }

        public int? CanNegativeKaGroup { get; set; }

        public string VisNamePerfine { get; set; }

        public int VisIDPerfine { get; set; }

        public int RevocationID { get; set; }

        public string RevocationName { get; set; }

        public decimal visitorGarima { get; set; }

        public decimal InventoryPrice { get; set; }

        public string c_egh { get; set; }

        public decimal? vahwe { get; set; }

        public decimal vahsp { get; set; }

        /// <summary>
        /// Defaults to false when never set.
        /// </summary>
        public bool Official { get; set; }

        /// <summary>
        /// Reached only through the coka and rdf_anbar properties above.
        /// </summary>
        private string _coka;

        private int _rdf_anbar;
    }
}
