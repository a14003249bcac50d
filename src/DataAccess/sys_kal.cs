/*
 * Holds one row with a long shka key and int keys, plus related inventory, osystem and sys_users
 * objects.
 */
using System;

namespace SelreRen.DataAccess
{
using System;
	
public class sys_kal
{

    public int rdf { get; set; }

    public int sysid { get; set; }

    public long shka { get; set; }

    public int UserID { get; set; }

    /// <summary>
    /// May be true, false or unset.
    /// </summary>
    public Nullable<bool> BlackList { get; set; }

    public virtual inventory inventory { get; set; }

    public virtual osystem osystem { get; set; }

    public virtual sys_users sys_users { get; set; }

}

}
