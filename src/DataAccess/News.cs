/*
 * Describes a news item whose title, link, image and date fields are all stored as strings, with
 * an optional brand and keyword-free links to customers, groups and lines.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class News
    {
        public News()
        {
            // All three link collections begin as empty hash sets, so a new instance can take
            // related records without null checks.
            this.CustomerNews = new HashSet<CustomerNew>();
            this.GroupNews = new HashSet<GroupNew>();
            this.LineNews = new HashSet<LineNew>();
        }
    
        public int NewsID { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string Image { get; set; }
        public string ExpireDate { get; set; }
        public bool IsForAll { get; set; }
        public string ShowDate { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Nullable, so a news item can exist without any brand id.
        /// </summary>
        public Nullable<int> BrandId { get; set; }
        public string KalaIDs { get; set; }
    
        public virtual ICollection<CustomerNew> CustomerNews { get; set; }
        public virtual ICollection<GroupNew> GroupNews { get; set; }
        public virtual ICollection<LineNew> LineNews { get; set; }
        public virtual Brand Brand { get; set; }
    }
}
