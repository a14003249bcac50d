/*
 * Entity stored in the ApplicationRoles set and returned by the GetAllApplicationRoles function
 * import. It holds a role's portal, Pebble and customer availability flags, its name, icon text,
 * priority and links, plus navigations to child rows, its application, its permissions and its
 * icon.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;

    public class ApplicationRole
    {
        public int ID { get; set; }
        public Nullable<int> iconAppID { get; set; }
        public Nullable<int> ParentID { get; set; }
        public Nullable<int> subSystemID { get; set; }
        public bool availableInPortal { get; set; }
        public bool availableInPebble { get; set; }
        public bool availableInCustomer { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public Nullable<int> Priority { get; set; }
        public string link { get; set; }
        public string Updateurl { get; set; }

        /// <summary>
        /// The navigations are virtual, so Entity Framework can return proxies that load them on
        /// first access, which needs a live context.
        /// </summary>
        public virtual ICollection<ApplicationRole1> ApplicationRole1 { get; set; }
        public virtual Application Application { get; set; }
        public virtual ICollection<Permission> Permission { get; set; }
        /// <summary>
        /// Named Icon1 because the string property Icon already uses the name Icon.
        /// </summary>
        public virtual Icon Icon1 { get; set; }
    }
}
