/*
 * One selectable option of a Question, carrying display priority, an active flag and whether it
 * counts as an answer.
 */
namespace SelreRen.DataAccess
{
    public class Option
    {
        public long ID { get; set; }
        public string Text { get; set; }
        public long QuestionID { get; set; }
        public int Priority { get; set; }
        public bool Active { get; set; }
        public bool IsAnswer { get; set; }
    
        public virtual Question Question { get; set; }
    }
}
