/*
 * Describes a Brand by its id, its name and a required Active flag, and links it to inventory,
 * News and Card records.
 */
namespace SelreRen.DataAccess
{
    using System.Collections.Generic;
    
    public class Brand
    {
        public int BrandID { get; set; }
        public string BrandName { get; set; }
        public bool Active { get; set; }
    
        public virtual ICollection<inventory> inventories { get; set; }
        public virtual ICollection<News> News { get; set; }
        public virtual ICollection<Card> Cards { get; set; }
    
        /// <summary>
        /// All three collections start as empty HashSets, so a new Brand never exposes a null list.
        /// </summary>
        public Brand()
        {
            this.inventories = new HashSet<inventory>();
            this.News = new HashSet<News>();
            this.Cards = new HashSet<Card>();
        }
    }
}
