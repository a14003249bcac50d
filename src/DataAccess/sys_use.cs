/*
 * Holds one row with integer keys and references to an osystem and two separate sys_users objects.
 */
namespace SelreRen.DataAccess
{
public class sys_use
{

    public int rdf { get; set; }

    public int SysID { get; set; }

    public int shuse { get; set; }

    public int UserID { get; set; }

    public virtual osystem osystem { get; set; }

    public virtual sys_users sys_users { get; set; }

    public virtual sys_users sys_users1 { get; set; }

}

}
