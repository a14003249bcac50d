/*
 * Groups cards under a title with its own show order, card type and active flag. The constructor
 * starts Cards as an empty HashSet, so it is not null on a new object.
 */
namespace SelreRen.DataAccess
{
    using System.Collections.Generic;
    
    public partial class CardHolder
    {
        public CardHolder()
        {
            this.Cards = new HashSet<Card>();
        }
    
        public int CardHolderID { get; set; }
        public int ShowOrder { get; set; }
        public string Title { get; set; }
        public int CardType { get; set; }
        public bool Active { get; set; }
    
        public virtual ICollection<Card> Cards { get; set; }
    }
}
