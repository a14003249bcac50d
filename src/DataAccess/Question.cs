/*
 * Describes one question of a poll, tied to it by PollID and the Poll reference, with a TypeID and
 * QuestionType, a Priority, and collections of options and customer answers.
 */
using System.Collections.Generic;

namespace SelreRen.DataAccess
{
    public class Question
    {
        public Question()
        {
            // Both collections begin as empty HashSets, so a new question reports zero options and
            // answers instead of null.
            CustomerPollAnswers = new HashSet<CustomerPollAnswer>();
            Options = new HashSet<Option>();
        }

        public long ID { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public int TypeID { get; set; }
        public int PollID { get; set; }
        public int Priority { get; set; }
        public bool Active { get; set; }
        public string SendOption { get; set; }
        public string ResonceOption { get; set; }
        public bool Ready { get; set; }
        public virtual ICollection<CustomerPollAnswer> CustomerPollAnswers { get; set; }
        public virtual ICollection<Option> Options { get; set; }
        public virtual Poll Poll { get; set; }
        public virtual QuestionType QuestionType { get; set; }
    }
}
