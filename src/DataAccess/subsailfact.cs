/*
 * Carries one line of a sale record as plain properties. It links to a sailfact, an anbar and an
 * inventory through virtual references that sit beside their key values. Many amounts come in
 * pairs, a base property and one ending in _fel or Fel. The class sets no relation between the
 * two, so callers must fill both.
 */
using System.Windows.Forms;

namespace SelreRen.DataAccess
{
	public class subsailfact
	{
		public int rdf__
		{
			get;
			set;
		}

		public long shfacfo
		{
			get;
			set;
		}

		public long SHKA
		{
			get;
			set;
		}

		public int rdf_anbar
		{
			get;
			set;
		}

		public decimal TEDVAH
		{
			get;
			set;
		}

		/// <summary>
		/// TEDJOZ and most amount fields are nullable and start as null. TEDVAH, VAHPRICE,
		/// JOZPRICE, LINESUM, litakhma, TafifLine and TafifLineFel are non-nullable and start at 0.
		/// </summary>
		public int? TEDJOZ
		{
			get;
			set;
		}

		public decimal VAHPRICE
		{
			get;
			set;
		}

		public decimal JOZPRICE
		{
			get;
			set;
		}

		public string BASTEBANDI
		{
			get;
			set;
		}

		public decimal? TEDBASTEBANDI
		{
			get;
			set;
		}

		public decimal LINESUM
		{
			get;
			set;
		}

		public decimal? PERTAFIF
		{
			get;
			set;
		}

		public decimal? TafifAghlam
		{
			get;
			set;
		}

		public int RDF
		{
			get;
			set;
		}

		public decimal? PERVIS
		{
			get;
			set;
		}

		public decimal litakhma
		{
			get;
			set;
		}

		public string active
		{
			get;
			set;
		}

		public string naka
		{
			get;
			set;
		}

		public decimal? ptax
		{
			get;
			set;
		}

		public decimal? tax
		{
			get;
			set;
		}

		public decimal? avarez
		{
			get;
			set;
		}

		public decimal? pavarez
		{
			get;
			set;
		}

		public int? tedjoz_fel
		{
			get;
			set;
		}

		public decimal? tedvah_fel
		{
			get;
			set;
		}

		public decimal? tedbastebandi_fel
		{
			get;
			set;
		}

		public decimal? linesum_fel
		{
			get;
			set;
		}

		public decimal? litakhma_fel
		{
			get;
			set;
		}

		public decimal? tax_fel
		{
			get;
			set;
		}

		public decimal? avarez_fel
		{
			get;
			set;
		}

		public bool? Gift
		{
			get;
			set;
		}

		public decimal TafifLine
		{
			get;
			set;
		}

		public decimal? PerPromotion
		{
			get;
			set;
		}

		public decimal? PromotionValue
		{
			get;
			set;
		}

		public decimal TafifLineFel
		{
			get;
			set;
		}

		public string ScalerID
		{
			get;
			set;
		}

		public int? GoodsTarazID
		{
			get;
			set;
		}

		/// <summary>
		/// Virtual, so a derived type can override access to it. This reference and the rdf_anbar
		/// key are set independently.
		/// </summary>
		public virtual anbar anbar
		{
			get;
			set;
		}

		public virtual inventory inventory
		{
			get;
			set;
		}

		public virtual sailfact sailfact
		{
			get;
			set;
		}

		public subsailfact()
		{
		}
	}
}
