/*
 * Row carrying only a long shka, the same type CalVahPrice takes.
 */
namespace SelreRen.DataAccess
{
    using System;

    public class VW_InventoryAnbars
    {
        public long shka { get; set; }
    }
}
