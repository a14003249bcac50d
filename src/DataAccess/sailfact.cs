/*
 * Holds one sailfact row as a plain Entity Framework entity class. Scalar properties carry the
 * row's values, and three virtual navigation properties link it to a CUSTOMER, to its subsailfact
 * rows and to a sys_users row. Only the constructor runs code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace SelreRen.DataAccess
{
    public class sailfact
    {
        /// <summary>
        /// Sets subsailfacts to an empty HashSet, so code can add or count rows on a newly created
        /// instance without first checking for null.
        /// </summary>
        public sailfact()
        {
            this.subsailfacts = new HashSet<subsailfact>();
        }
    
        public int rdf__ { get; set; }
        public long shfacfo { get; set; }
        /// <summary>
        /// The date and time values here (date, done_date, t_date, time_, TaeedDate) are strings,
        /// so sorting or comparing them works on text, not on calendar values.
        /// </summary>
        public string date { get; set; }
        public int shmo { get; set; }
        /// <summary>
        /// Nullable&lt;T&gt; properties such as this one can hold null. The plain int, long,
        /// decimal and bool properties cannot, and on a new instance they start at 0 or false.
        /// </summary>
        public Nullable<decimal> barbari { get; set; }
        public string description { get; set; }
        public int vis_rdf { get; set; }
        public decimal sumlineall { get; set; }
        public decimal all { get; set; }
        public decimal tafif { get; set; }
        public decimal SumTafifAghlam { get; set; }
        public string done_date { get; set; }
        public string panevis { get; set; }
        public string ismodify { get; set; }
        public string active { get; set; }
        public int modpar { get; set; }
        public int rdf_tahbarg { get; set; }
        public int nah_par { get; set; }
        public string nah_d_text { get; set; }
        public Nullable<decimal> man_gh { get; set; }
        public string t_date { get; set; }
        public string tasvieh { get; set; }
        public string driver_name { get; set; }
        public Nullable<int> rdf_driver { get; set; }
        public string mamorp_name { get; set; }
        public Nullable<int> rdf_mamorp { get; set; }
        public Nullable<int> bamandeh { get; set; }
        public Nullable<int> sh_taraz_kh { get; set; }
        public string time_ { get; set; }
        public Nullable<int> shpish { get; set; }
        public Nullable<int> ba_tarikh { get; set; }
        public Nullable<bool> chap_f { get; set; }
        public Nullable<bool> chap_h { get; set; }
        public Nullable<decimal> tax { get; set; }
        public string moname { get; set; }
        public Nullable<int> nahve_namayesh_daryaft { get; set; }
        public Nullable<decimal> vazn { get; set; }
        public Nullable<int> sysid { get; set; }
        public Nullable<decimal> avarez { get; set; }
        public Nullable<int> Status { get; set; }
        public string TaeedDate { get; set; }
        public string TaeedUser { get; set; }
        /// <summary>
        /// The _fel properties are nullable decimals that stand beside the non-nullable sumlineall,
        /// all, SumTafifAghlam and tafif and the nullable tax and avarez. Nothing in this class
        /// keeps each pair in step.
        /// </summary>
        public Nullable<decimal> sumlineall_fel { get; set; }
        public Nullable<decimal> all_fel { get; set; }
        public Nullable<decimal> SumTafifAghlam_fel { get; set; }
        public Nullable<decimal> tax_fel { get; set; }
        public Nullable<decimal> avarez_fel { get; set; }
        public int userid { get; set; }
        public Nullable<decimal> taffif_fel { get; set; }
        public Nullable<decimal> MabDaryaftFactor { get; set; }
        public Nullable<decimal> tdf { get; set; }
        public string ShSanadFerestande { get; set; }
        public Nullable<decimal> ExternalCosts { get; set; }
        public Nullable<decimal> HajmiOverall { get; set; }
        public bool ChapWithTasvieh { get; set; }
        public bool ChapWhitMande { get; set; }
        public Nullable<bool> IsNasei { get; set; }
        public Nullable<long> AllocatedPurchase { get; set; }
        public Nullable<int> FactorType { get; set; }
        public Nullable<decimal> TafifHajmiDastiForoshgahi { get; set; }
        public Nullable<decimal> TafifHajmiCusGroupForoshgahi { get; set; }
        public int CountPrint { get; set; }
        public Nullable<bool> Official { get; set; }
    
        /// <summary>
        /// Navigation properties are virtual, which Entity Framework needs so it can lazy-load them
        /// through proxies. CUSTOMER and sys_users each refer to a single related row.
        /// </summary>
        public virtual CUSTOMER CUSTOMER { get; set; }
        /// <summary>
        /// Holds the subsailfact rows tied to this record. Adding an instance that is already in
        /// the HashSet has no effect.
        /// </summary>
        public virtual ICollection<subsailfact> subsailfacts { get; set; }
        public virtual sys_users sys_users { get; set; }
    }
}
