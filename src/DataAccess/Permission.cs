namespace SelreRen.DataAccess
{
    public class Permission
    {
    }
}
