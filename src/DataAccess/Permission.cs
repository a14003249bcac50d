/*
 * Entity of the Permissions set tying an ID to an ApplicationRoleID.
 */
namespace SelreRen.DataAccess
{
    public class Permission
    {
        public int ID { get; set; }
        public int ApplicationRoleID { get; set; }
    }
}
