/*
 * Holds one BANK record. Its scalar properties carry the record's values, and its navigation
 * properties link it to a BANK_NAME, to one sys_users, and to collections of PishDaryaftPos and
 * sys_users rows.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class BANK
    {
        public int RDF { get; set; }
        /// <summary>
        /// START_DATE is a plain string, so nothing here parses or checks it as a date.
        /// </summary>
        public string START_DATE { get; set; }
        public string OWNER { get; set; }
        public string BANKNAME { get; set; }
        public string SHOBE { get; set; }
        public string ADDRE { get; set; }
        public string TELL1 { get; set; }
        public string TELL2 { get; set; }
        public string SHHE { get; set; }
        public decimal MAN { get; set; }
        public string TafsilCode { get; set; }
        /// <summary>
        /// The Nullable&lt;&gt; properties can be left without a value, unlike RDF, MAN and UserID,
        /// which are 0 when unset.
        /// </summary>
        public Nullable<int> AccountType { get; set; }
        public Nullable<int> BranchCode { get; set; }
        public Nullable<long> TafsilID { get; set; }
        public Nullable<bool> Active { get; set; }
        public Nullable<int> BankRdf { get; set; }
        public Nullable<bool> IsPos { get; set; }
        public Nullable<bool> IsCard { get; set; }
        public int UserID { get; set; }
        public Nullable<long> TafsilIDDeafault { get; set; }
    
        public virtual BANK_NAME BANK_NAME { get; set; }
        public virtual ICollection<PishDaryaftPos> PishDaryaftPos { get; set; }
        public virtual sys_users sys_users { get; set; }
        public virtual ICollection<sys_users> sys_users1 { get; set; }
    
        /// <summary>
        /// Both collections start as empty HashSet instances, so callers can add to them without a
        /// null check; BANK_NAME and sys_users stay null until assigned.
        /// </summary>
        public BANK()
        {
            this.PishDaryaftPos = new HashSet<PishDaryaftPos>();
            this.sys_users1 = new HashSet<sys_users>();
        }
    }
}
