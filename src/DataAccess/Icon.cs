namespace SelreRen.DataAccess
{
    public class Icon
    {
    }
}
