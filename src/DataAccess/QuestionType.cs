/*
 * Entity of the QuestionTypes set: ID, name and description.
 */
namespace SelreRen.DataAccess
{
    public class QuestionType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
