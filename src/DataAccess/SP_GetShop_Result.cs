/*
 * Holds one row of shop data as plain settable properties with no logic. Callers fill and read
 * every value, and nothing here checks or links the fields.
 */
using System.Windows.Forms;

namespace SelreRen.DataAccess
{
	public class SP_GetShop_Result
	{
		public string NaKa
		{
			get;
			set;
		}

		public string Coka
		{
			get;
			set;
		}

		public long Shka
		{
			get;
			set;
		}

		public string Active_
		{
			get;
			set;
		}

		public string ExpirationDate
		{
			get;
			set;
		}

		public long MohVah
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a missing value stays null instead of reading as zero. PAvarez and Price
		/// work the same way, while PTax and GroupRdf start at 0.
		/// </summary>
		public decimal? FinalSalePrice
		{
			get;
			set;
		}

		public int GroupRdf
		{
			get;
			set;
		}

		public double? MaxTaf
		{
			get;
			set;
		}

		public string VahSanj
		{
			get;
			set;
		}

		public string Bastebandi
		{
			get;
			set;
		}

		public decimal? PAvarez
		{
			get;
			set;
		}

		public int PTax
		{
			get;
			set;
		}

		public decimal? Price
		{
			get;
			set;
		}

		public int? ParentRdf
		{
			get;
			set;
		}

		public string GroupName
		{
			get;
			set;
		}

		public string imageAddress
		{
			get;
			set;
		}

		public string promotionText
		{
			get;
			set;
		}

		public SP_GetShop_Result()
		{
		}
	}
}
