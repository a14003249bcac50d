/*
 * Entity Framework context that exposes the model's entity sets and two function imports. Sets are
 * queried with LINQ. GetAllApplicationRoles and SaveCustomerData turn their arguments into
 * ObjectParameters and run the named function through the underlying ObjectContext. Each returns
 * an ObjectResult that can be enumerated only once and must be read before the context is
 * disposed.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;

    /// <summary>
    /// Database-first context of the Touch API, through its own connection string "rahkaranEntities".
    /// </summary>
    public class rahkaranEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework take the named connection string from
        /// configuration and fail if it is absent, instead of treating the text as a database name.
        /// </summary>
        public rahkaranEntities() : base("name=rahkaranEntities")
        { }

        /// <summary>
        /// The model must come from the connection string's metadata; if Entity Framework ever
        /// falls back to building it by code-first convention, this throws instead of guessing a
        /// schema.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// The sets are virtual so that tests or proxies can replace them; each maps to the table
        /// or view named in the model.
        /// </summary>
        public virtual DbSet<CardHolder> CardHolders { get; set; }
        public virtual DbSet<Card> Cards { get; set; }
        public virtual DbSet<overal_setting> overal_setting { get; set; }
        public virtual DbSet<ApplicationRole> ApplicationRoles { get; set; }
        public virtual DbSet<ApplicationRole1> ApplicationRole1 { get; set; }
        public virtual DbSet<Application> Applications { get; set; }
        public virtual DbSet<Permission> Permissions { get; set; }
        public virtual DbSet<Icon> Icons { get; set; }
        public virtual DbSet<CUSTOMER> CUSTOMERs { get; set; }
        public virtual DbSet<setting> settings { get; set; }
        public virtual DbSet<GroupNew> GroupNews { get; set; }
        public virtual DbSet<Invitation> Invitations { get; set; }
        public virtual DbSet<Poll> Polls { get; set; }
        public virtual DbSet<Question> Questions { get; set; }
        public virtual DbSet<QuestionType> QuestionTypes { get; set; }
        public virtual DbSet<Option> Options { get; set; }
        public virtual DbSet<CustomerPollAnswer> CUSTOMERPOLLANSWERs { get; set; }
        public virtual DbSet<Message> Messages { get; set; }
        public virtual DbSet<SubMessage> SubMessages { get; set; }
        public virtual DbSet<APPUpdate> APPUpdates { get; set; }
        /// <summary>Written by raw SQL only (ForoshPriceHistoryImport); the set makes the stand-in create the table on a new database.</summary>
        public virtual DbSet<ForoshPriceHistory> ForoshPriceHistories { get; set; }

        /// <summary>The application roles of the user among accesLine (all when empty), passed on as a comma list.</summary>
        public virtual ObjectResult<ApplicationRole> GetAllApplicationRoles(Nullable<int> userId, List<int> accesLine)
        {
            // A null userId still produces a UserId parameter, typed int with a null value, so the
            // function always receives the argument.
            var userIdParameter = userId.HasValue ? new ObjectParameter("UserId", userId) : new ObjectParameter("UserId", typeof(int));
            // For example, [3, 7, 12] becomes "3,7,12"; a null list is treated as empty and gives
            // the empty string.
            var accesLineParameter = new ObjectParameter("AccesLine", string.Join(",", accesLine ?? new List<int>()));
            // Runs the function import by name and materializes each row as an ApplicationRole
            // that this context tracks.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<ApplicationRole>("GetAllApplicationRoles", userIdParameter, accesLineParameter);
        }

        /// <summary>Registers the customer of a verified cell number in a group; answers the customer's name.</summary>
        public virtual ObjectResult<string> SaveCustomerData(string cell, string code, Nullable<int> groupId)
        {
            // Each null argument becomes a typed null parameter, so the function is always called
            // with Cell, Code and GroupId.
            var cellParameter = cell != null ? new ObjectParameter("Cell", cell) : new ObjectParameter("Cell", typeof(string));
            var codeParameter = code != null ? new ObjectParameter("Code", code) : new ObjectParameter("Code", typeof(string));
            var groupIdParameter = groupId.HasValue ? new ObjectParameter("GroupId", groupId) : new ObjectParameter("GroupId", typeof(int));
            // Each row's single string column comes back as one element of the result.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("SaveCustomerData", cellParameter, codeParameter, groupIdParameter);
        }
    }
}
