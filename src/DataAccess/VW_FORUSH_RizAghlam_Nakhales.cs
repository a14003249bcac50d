/*
 * Holds one flat record as public get/set auto-properties with no behaviour, validation or links
 * between fields, so callers can fill and read them in any order.
 */
namespace SelreRen.DataAccess
{
  /// <summary>
  /// The class has no constructor, so a new instance starts with null for every string and nullable
  /// field and with zero or false for all the others.
  /// </summary>
  public class VW_FORUSH_RizAghlam_Nakhales
  {
    public string coka { get; set; }

    /// <summary>
    /// vazn is nullable, so it must be checked or given a default before arithmetic, because adding
    /// a null decimal? to a number yields null in C#.
    /// </summary>
    public decimal? vazn { get; set; }

    public string tasvieh { get; set; }

    public string active { get; set; }

    public decimal tdf { get; set; }

    public decimal MabDaryaftFactor { get; set; }

    public int RdfGroupCust { get; set; }

    public string NameGroupCust { get; set; }

    public long shka { get; set; }

    public string naka { get; set; }

    public int group_rdf { get; set; }

    public string group_name { get; set; }

    public long shfac { get; set; }

    /// <summary>
    /// act_date is typed as string, so no date parsing or checking happens here and any text is
    /// accepted.
    /// </summary>
    public string act_date { get; set; }

    public string user { get; set; }

    public int UserID { get; set; }

    public string vahsanj { get; set; }

    public long mohvah { get; set; }

    public decimal tedvah { get; set; }

    /// <summary>
    /// tedjoz is int? while tedvah beside it is a non-nullable decimal, so only tedjoz can show
    /// that no value was set; an unset tedvah reads as 0.
    /// </summary>
    public int? tedjoz { get; set; }

    public decimal? tedbastebandi { get; set; }

    public decimal price { get; set; }

    public int rdf_kh { get; set; }

    public decimal? ptax { get; set; }

    public decimal? pertaf { get; set; }

    public decimal? tax { get; set; }

    public decimal litakhma { get; set; }

    public decimal? pavarez { get; set; }

    public decimal? avarez { get; set; }

    public decimal? pervis { get; set; }

    public int vis_rdf { get; set; }

    public string vis_name { get; set; }

    public string moname { get; set; }

    public int shmo { get; set; }

    public decimal JOZPRICE { get; set; }

    public decimal VAHPRICE { get; set; }

    public decimal? TafifHajmi { get; set; }

    public string act_dis { get; set; }

    public decimal? priceKol_tafif { get; set; }

    public decimal? price_kol { get; set; }

    public int CountKala { get; set; }

    public decimal? vis_sahm { get; set; }

    public int? Status { get; set; }

    public int? sh_taraz_kh { get; set; }

    public int rdf_anbar { get; set; }

    public string name { get; set; }

    public int? rdf_driver { get; set; }

    public string driver_name { get; set; }

    public int? rdf_mamorp { get; set; }

    public string mamorp_name { get; set; }

    public int? rdf_city { get; set; }

    public decimal man { get; set; }

    public int rdf_region { get; set; }

    public int? RDF_masir { get; set; }

    public string code { get; set; }

    public int? sysid { get; set; }

    public decimal? barbari { get; set; }

    /// <summary>
    /// t_date, like act_date, is plain text, so comparing two values compares characters rather
    /// than dates.
    /// </summary>
    public string t_date { get; set; }

    public int rdf__ { get; set; }

    public string tell1 { get; set; }

    public string tell2 { get; set; }

    public string cell { get; set; }

    public string addre { get; set; }

    public string c_mel { get; set; }

    public string description { get; set; }

    public string bastebandi { get; set; }

    public string EnterdNaka { get; set; }

    public decimal? NKol { get; set; }

    public string ShSanadFerestande { get; set; }

    public decimal? PriceKolWithTAT { get; set; }

    public string LineName { get; set; }

    public decimal PerPromotion { get; set; }

    public decimal PromotionValue { get; set; }

    public long ShfacTaeedErsal { get; set; }

    public string time_ { get; set; }

    public string CodeEghtesadi { get; set; }

    public string CodePosti { get; set; }

    /// <summary>
    /// IsNasei is a non-nullable bool, so an unset value reads as false and cannot be told apart
    /// from an explicit false.
    /// </summary>
    public bool IsNasei { get; set; }

    public string ScalerID { get; set; }

    public string c_egh { get; set; }

    public decimal? vahwe { get; set; }

    public decimal vahsp { get; set; }

    public bool Official { get; set; }

    /// <summary>
    /// FactorType is a plain int with no enum or range check here, so any integer, including zero
    /// for an unset value, is accepted.
    /// </summary>
    public int FactorType { get; set; }
  }
}
