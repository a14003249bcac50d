/*
 * Holds one row joining integer keys with related CUSTOMER, osystem and sys_users objects, with no
 * logic.
 */
using System;

namespace SelreRen.DataAccess
{
using System;
	
public class sys_cus
{

    public int rdf { get; set; }

    public int SysID { get; set; }

    public int Shmo { get; set; }

    public int UserID { get; set; }

    /// <summary>
    /// Nullable, so it can be true, false or unset.
    /// </summary>
    public Nullable<bool> BlackList { get; set; }

    public virtual CUSTOMER CUSTOMER { get; set; }

    public virtual osystem osystem { get; set; }

    public virtual sys_users sys_users { get; set; }

}

}
