namespace SelreRen.DataAccess
{
    public class ApplicationRole1
    {
    }
}
