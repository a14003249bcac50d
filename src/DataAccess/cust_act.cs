/*
 * Entity of one customer act: the rdf_ key, shmo, date text, optional act_id, act_dis, the act_bed
 * and act_bes amounts, optional ghno and a ShowInReport flag.
 */
namespace SelreRen.DataAccess
{
    using System;

    public class cust_act
    {
        public int rdf_ { get; set; }
        public int shmo { get; set; }
        public string date { get; set; }
        public Nullable<int> act_id { get; set; }
        public string act_dis { get; set; }
        public decimal act_bed { get; set; }
        public decimal act_bes { get; set; }
        public Nullable<long> ghno { get; set; }
        public bool ShowInReport { get; set; }
    }
}
