/*
 * Entity of the Invitations set: a code for a cell number, with an ApproveDate that may be null.
 */
namespace SelreRen.DataAccess
{
    using System;

    public class Invitation
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string CellNumber { get; set; }
        public Nullable<DateTime> ApproveDate { get; set; }
    }
}
