/*
 * Holds one flat record in public auto-properties, with no constructor, validation or computed
 * members. Whatever code fills an instance sets each value directly, and readers get the values
 * exactly as stored. Nullable members can be null to mark a missing value. Non-nullable numbers
 * and bools fall back to zero or false, and strings to null.
 */
namespace SelreRen.DataAccess
{
	/// <summary>
	/// No property is derived from another: kol_price_tafif and kol_price_WithTAT keep whatever was
	/// assigned and are not recalculated when kol_price or Tafif_khales change.
	/// </summary>
	public class VWForushKhale
	{
		public string coka { get; set; }

		public decimal? vazn { get; set; }

		public int? sysid { get; set; }

		public string vis_name { get; set; }

		public long SHKA { get; set; }

		public string naka { get; set; }

		public int group_rdf { get; set; }

		public string group_name { get; set; }

		/// <summary>
		/// shfac is a non-nullable long, so it holds values beyond int range and reads as 0 when
		/// never set.
		/// </summary>
		public long shfac { get; set; }

		public string act_dis { get; set; }

		public string act_date { get; set; }

		public string user { get; set; }

		public int UserID { get; set; }

		public string vahsanj { get; set; }

		public long mohvah { get; set; }

		public decimal? tedvah_fel { get; set; }

		public int? tedjoz_fel { get; set; }

		public decimal? tedbastebandi_fel { get; set; }

		/// <summary>
		/// JOZPRICE is a non-nullable decimal while VAHPRICE beside it is nullable, so an unset
		/// JOZPRICE reads as 0 and cannot be told apart from a real zero.
		/// </summary>
		public decimal JOZPRICE { get; set; }

		public decimal? VAHPRICE { get; set; }

		public int rdf_kh { get; set; }

		public decimal? pervis { get; set; }

		public int vis_rdf { get; set; }

		public string moname { get; set; }

		public int shmo { get; set; }

		public decimal? kol_price { get; set; }

		public decimal? Tafif_khales { get; set; }

		public decimal? TafifHajmi { get; set; }

		public decimal? kol_price_tafif { get; set; }

		public int CountKala { get; set; }

		public decimal? Vis_sahm { get; set; }

		/// <summary>
		/// Status is an int? with no allowed range, so any integer or null is accepted.
		/// </summary>
		public int? Status { get; set; }

		public int? sh_taraz_kh { get; set; }

		public decimal? pertaf { get; set; }

		public int rdf_anbar { get; set; }

		public string name { get; set; }

		public int? rdf_driver { get; set; }

		public string driver_name { get; set; }

		public int? rdf_mamorp { get; set; }

		public string mamorp_name { get; set; }

		public string code { get; set; }

		public decimal? barbari { get; set; }

		public decimal? ptax { get; set; }

		public decimal? pavarez { get; set; }

		public string EnterdNaka { get; set; }

		public int rdf__ { get; set; }

		public int custGroupRdf { get; set; }

		public decimal? vahwe { get; set; }

		public string bastebandi { get; set; }

		public string CusAddre { get; set; }

		public string CusTell1 { get; set; }

		public string CusTell2 { get; set; }

		public decimal CusMan { get; set; }

		public decimal? SailMabDaryaftFactor { get; set; }

		public string CustomerCell { get; set; }

		public int RDFMasir { get; set; }

		public string MasirName { get; set; }

		public int RDFRegion { get; set; }

		public string RegionName { get; set; }

		public int RDFCity { get; set; }

		public string CityName { get; set; }

		public int RDFProvince { get; set; }

		public string ProvinceName { get; set; }

		public string CusGroupName { get; set; }

		public decimal? KHKol { get; set; }

		public string DateTasvieh { get; set; }

		public string TasviehStatus { get; set; }

		public decimal? kol_price_WithTAT { get; set; }

		public string description { get; set; }

		/// <summary>
		/// Gift, like IsNasei and Official, defaults to false when never set.
		/// </summary>
		public bool Gift { get; set; }

		public decimal? kolpricejayeze { get; set; }

		public decimal PerPromotion { get; set; }

		public decimal? PromotionValue { get; set; }

		public long ShfacTaeedErsal { get; set; }

		public string name_System { get; set; }

		public string time_ { get; set; }

		public string c_mel { get; set; }

		public string CodeEghtesadi { get; set; }

		public string CodePosti { get; set; }

		public bool IsNasei { get; set; }

		public string ScalerID { get; set; }

		public decimal HajmKala { get; set; }

		public string KalaID { get; set; }

		public string ShippingStatus { get; set; }

		public string AnbarCodePosti { get; set; }

		public string CodeNaghsh { get; set; }

		public bool Official { get; set; }

		/// <summary>
		/// FactorType takes any int and defaults to 0; nothing here limits it to known values.
		/// </summary>
		public int FactorType { get; set; }
	}
}
