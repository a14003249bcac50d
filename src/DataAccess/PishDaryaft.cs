/*
 * Holds one PishDaryaft record as settable properties: amounts, string-typed dates and times,
 * approval and rejection flags, references to customer, system, visitor and user objects, and
 * three child collections of check, multi-factor and Pos rows.
 */
using System.Collections.Generic;

namespace SelreRen.DataAccess
{
    public class PishDaryaft
    {
        public PishDaryaft()
        {
            // The child collections start empty so callers can add rows without null checks. These
            // HashSets compare by reference, because none of the three child classes override
            // Equals, so adding the same instance twice keeps one copy.
            PishDaryaftGetChecks = new HashSet<PishDaryaftGetCheck>();
            PishDaryaftMultiFactors = new HashSet<PishDaryaftMultiFactor>();
            this.PishDaryaftPos = new HashSet<PishDaryaftPos>();
        }

        public int GhnoPishDaryaft { get; set; }
        public decimal Naghd { get; set; }
        public string Date { get; set; }
        public string Comment { get; set; }
        public int Shmo { get; set; }
        public string DateRecive { get; set; }
        public int Shfac { get; set; }
        public int VisitorID { get; set; }
        public int SysID { get; set; }
        public string ClockTime { get; set; }
        /// <summary>
        /// This is nullable, so a record can exist with no approving user, and it is stored apart
        /// from the TaeedHesabdari flag with nothing here keeping the two in step.
        /// </summary>
        public int? UserTaeedHesabdari { get; set; }
        public string DateTaeedHesabdari { get; set; }
        public bool TaeedHesabdari { get; set; }
        public int? UserRejectedHesabdari { get; set; }
        public byte[] DateRejectedHesabdari { get; set; }
        public bool Rejected { get; set; }
        public string RejectedComment { get; set; }
        public int GhnoInDar { get; set; }
        public decimal ExtraPrice { get; set; }
        public virtual CUSTOMER CUSTOMER { get; set; }
        public virtual osystem osystem { get; set; }
        public virtual visitor visitor { get; set; }
        public virtual ICollection<PishDaryaftGetCheck> PishDaryaftGetChecks { get; set; }
        public virtual ICollection<PishDaryaftMultiFactor> PishDaryaftMultiFactors { get; set; }
        public virtual ICollection<PishDaryaftPos> PishDaryaftPos { get; set; }
        public virtual sys_users sys_users { get; set; }
        public virtual sys_users sys_users1 { get; set; }
    }
}
