namespace SelreRen.DataAccess
{
    public class Application
    {
    }
}
