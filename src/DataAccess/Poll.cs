/*
 * Describes a poll: string-typed start and expiry dates, status flags and a Questions collection
 * that starts as an empty HashSet.
 */
using System.Collections.Generic;

namespace SelreRen.DataAccess
{
    public class Poll
    {
        public Poll()
        {
            Questions = new HashSet<Question>();
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public string StartDate { get; set; }
        public string ExpierDate { get; set; }
        public bool Active { get; set; }
        public bool Ready { get; set; }
        public string Description { get; set; }
        public int PollTypeID { get; set; }
        public bool IsDefault { get; set; }
        public bool IsExamination { get; set; }
        /// <summary>
        /// CountQuestion is stored on its own and not computed from Questions, so the two can
        /// differ.
        /// </summary>
        public int CountQuestion { get; set; }
        public virtual ICollection<Question> Questions { get; set; }
    }
}
