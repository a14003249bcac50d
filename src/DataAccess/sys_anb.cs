/*
 * Holds one row linking integer keys to related anbar, osystem and sys_users objects, with no
 * logic.
 */
namespace SelreRen.DataAccess
{
public class sys_anb
{

    public int rdf { get; set; }

    public int SysID { get; set; }

    public int shanb { get; set; }

    public int UserID { get; set; }

    public virtual anbar anbar { get; set; }

    public virtual osystem osystem { get; set; }

    public virtual sys_users sys_users { get; set; }

}

}
