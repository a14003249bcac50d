/*
 * Entity of a customer group keyed by group_rdf, the value that CUSTOMER.group_rdf and
 * GroupNew.GroupRdfCustomer carry; price and Active may be null.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;

    public class custgroup
    {
        public int group_rdf { get; set; }
        public string group_name { get; set; }
        public Nullable<int> price { get; set; }
        public Nullable<bool> Active { get; set; }
    }
}
