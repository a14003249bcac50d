/*
 * Carries one row of data as public get/set properties with no logic or validation; its last
 * property refers to a related sailfact_pish object.
 */
using System;

namespace SelreRen.DataAccess
{
using System;
	
public class subsailfact_pish
{

    public int rdf__ { get; set; }

    public long shfacfo { get; set; }

    public long SHKA { get; set; }

    public int rdf_anbar { get; set; }

    public decimal TEDVAH { get; set; }

    /// <summary>
    /// Nullable, so this count can be left without a value, unlike TEDVAH and the non-nullable
    /// prices.
    /// </summary>
    public Nullable<int> TEDJOZ { get; set; }

    public decimal VAHPRICE { get; set; }

    public decimal JOZPRICE { get; set; }

    public string BASTEBANDI { get; set; }

    public Nullable<int> TEDBASTEBANDI { get; set; }

    public decimal LINESUM { get; set; }

    public decimal LINEGAIN { get; set; }

    public string ISRET { get; set; }

    public Nullable<decimal> PERTAFIF { get; set; }

    public int RDF { get; set; }

    public decimal jozgain { get; set; }

    public Nullable<decimal> PERVIS { get; set; }

    public decimal litakhma { get; set; }

    public string active { get; set; }

    /// <summary>
    /// Three states: true, false or no value at all.
    /// </summary>
    public Nullable<bool> amani { get; set; }

    public Nullable<decimal> Pavarez { get; set; }

    public Nullable<decimal> Avarez { get; set; }

    public Nullable<decimal> Ptax { get; set; }

    public Nullable<decimal> Tax { get; set; }

    public Nullable<int> Mp { get; set; }

    public Nullable<decimal> PerPromotion { get; set; }

    /// <summary>
    /// Virtual, so a derived type can override how the related object is reached.
    /// </summary>
    public virtual sailfact_pish sailfact_pish { get; set; }

}

}
