/*
 * Gives typed access to an Entity Framework 6 database-first model, with one DbSet per mapped
 * entity and a wrapper around the SP_GetShop stored procedure. Callers get an instance from the
 * static Context factory, which passes a connection value from ContextOption.getInfo to the base
 * DbContext. Because OnModelCreating throws, the model must come from mapping metadata carried by
 * that connection, not from Code First conventions. Each instance is a separate unit of work that
 * the caller creates, queries and disposes.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;

    public class sacEntities : DbContext
    {
        /// <summary>
        /// EF calls this only when it has to build the model by Code First conventions, which
        /// happens when the connection has no model metadata. Throwing here makes that mistake fail
        /// on the first query instead of producing a model that does not match the database.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// Each set is virtual, so a test subclass or mocking library can override it and return an
        /// in-memory substitute without touching the database.
        /// </summary>
        public virtual DbSet<DeviceLocation> DeviceLocations { get; set; }
        public virtual DbSet<Device> Devices { get; set; }
        public virtual DbSet<DeviceMessage> DeviceMessages { get; set; }
        public virtual DbSet<PishDaryaftGetCheck> PishDaryaftGetChecks { get; set; }
        public virtual DbSet<PishDaryaftMultiFactor> PishDaryaftMultiFactors { get; set; }
        public virtual DbSet<PishDaryaftPos> PishDaryaftPos { get; set; }
        public virtual DbSet<DeviceSetting> DeviceSettings { get; set; }
        public virtual DbSet<anbar> anbars { get; set; }
        public virtual DbSet<BANK> BANKs { get; set; }
        public virtual DbSet<BANK_NAME> BANK_NAME { get; set; }
        public virtual DbSet<Company> Companies { get; set; }
        public virtual DbSet<cust_act> cust_act { get; set; }
        public virtual DbSet<custgroup> custgroups { get; set; }
        public virtual DbSet<CUSTOMER> CUSTOMERS { get; set; }
        public virtual DbSet<forosh_price> forosh_price { get; set; }
        public virtual DbSet<getchk> getchks { get; set; }
        public virtual DbSet<inventory> inventories { get; set; }
        public virtual DbSet<inventory_anbars> inventory_anbars { get; set; }
        public virtual DbSet<ka_image> ka_image { get; set; }
        public virtual DbSet<kagroup> kagroups { get; set; }
        public virtual DbSet<MasirDay> MasirDays { get; set; }
        public virtual DbSet<osystem> osystems { get; set; }
        public virtual DbSet<overal_setting> overal_setting { get; set; }
        public virtual DbSet<SaleFactTasvieh> SaleFactTasviehs { get; set; }
        public virtual DbSet<subsailfact> subsailfacts { get; set; }
        public virtual DbSet<subsailfact_pish> subsailfact_pish { get; set; }
        public virtual DbSet<sys_anb> sys_anb { get; set; }
        public virtual DbSet<sys_cus> sys_cus { get; set; }
        public virtual DbSet<sys_kal> sys_kal { get; set; }
        public virtual DbSet<sys_vis> sys_vis { get; set; }
        public virtual DbSet<visitor> visitors { get; set; }
        public virtual DbSet<VW_AllBargashti> VW_AllBargashti { get; set; }
        public virtual DbSet<VW_Forush_DarBazeZamani> VW_Forush_DarBazeZamani { get; set; }
        public virtual DbSet<VW_FORUSH_RizAghlam_Nakhales> VW_FORUSH_RizAghlam_Nakhales { get; set; }
        public virtual DbSet<VW_InventoryAnbars> VW_InventoryAnbars { get; set; }
        public virtual DbSet<VWForushKhale> VWForushKhales { get; set; }
        public virtual DbSet<LimitedService> LimitedServices { get; set; }
        public virtual DbSet<PishDaryaft> PishDaryafts { get; set; }
        public virtual DbSet<TabletCustomer> TabletCustomers { get; set; }
        public virtual DbSet<Visit> Visits { get; set; }
        public virtual DbSet<promotion> promotions { get; set; }
        public virtual DbSet<GetVisitorLocation> GetVisitorLocations { get; set; }
        public virtual DbSet<Kala_Image> Kala_Image { get; set; }
        public virtual DbSet<Brand> Brands { get; set; }
        public virtual DbSet<TblMostSalesGood> TblMostSalesGoods { get; set; }
        public virtual DbSet<Card> Cards { get; set; }
        public virtual DbSet<CardHolder> CardHolders { get; set; }
        public virtual DbSet<CustomerCart> CustomerCarts { get; set; }
        public virtual DbSet<CustomerNew> CustomerNews { get; set; }
        public virtual DbSet<FavoriteProduct> FavoriteProducts { get; set; }
        public virtual DbSet<GroupNew> GroupNews { get; set; }
        public virtual DbSet<LineNew> LineNews { get; set; }
        public virtual DbSet<News> News { get; set; }
        public virtual DbSet<TblMostSalesGoodsBriraRex> TblMostSalesGoodsBriraRexs { get; set; }
        public virtual DbSet<KGCustomer> KGCustomers { get; set; }
        public virtual DbSet<sailfact> sailfacts { get; set; }
        public virtual DbSet<sailfact_pish> sailfact_pish { get; set; }
        public virtual DbSet<SMSValidation> SMSValidations { get; set; }
        public virtual DbSet<sys_users> sys_users { get; set; }
        public virtual DbSet<sys_use> sys_use { get; set; }
        public virtual DbSet<InventorySetting> InventorySettings { get; set; }
        public virtual DbSet<CustomerPollAnswer> CustomerPollAnswers { get; set; }
        public virtual DbSet<Option> Options { get; set; }
        public virtual DbSet<Poll> Polls { get; set; }
        public virtual DbSet<Question> Questions { get; set; }
        public virtual DbSet<QuestionType> QuestionTypes { get; set; }
        public virtual DbSet<TBL_CustomerPollAnswer> TBL_CustomerPollAnswer { get; set; }
        public virtual DbSet<ForoshPriceHistory> ForoshPriceHistories { get; set; }
        public virtual DbSet<Request> Requests { get; set; }
        public virtual DbSet<RequestType> RequestTypes { get; set; }
        public virtual DbSet<car> cars { get; set; }
        public virtual DbSet<Message> Messages { get; set; }
        public virtual DbSet<SubMessage> SubMessages { get; set; }
        public virtual DbSet<LineManagement> LineManagements { get; set; }
    
        /// <summary>
        /// Runs the SP_GetShop function import and returns its rows as SP_GetShop_Result objects.
        /// The ObjectResult reads from the open data reader, so it can be enumerated only once and
        /// must be consumed before this context is disposed.
        /// </summary>
        public virtual ObjectResult<SP_GetShop_Result> SP_GetShop(Nullable<int> shka, string imagePath, Nullable<int> price)
        {
            // A null argument still needs a parameter whose type is declared. For example, shka =
            // 5 sends Shka = 5, while shka = null sends a Shka parameter of type int with no
            // value, which reaches the procedure as a database null.
            var shkaParameter = shka.HasValue ?
                new ObjectParameter("Shka", shka) :
                new ObjectParameter("Shka", typeof(int));
    
            // Strings are reference types, so the check is against null rather than HasValue. An
            // empty string is still passed as a value, not as null.
            var imagePathParameter = imagePath != null ?
                new ObjectParameter("ImagePath", imagePath) :
                new ObjectParameter("ImagePath", typeof(string));
    
            var priceParameter = price.HasValue ?
                new ObjectParameter("Price", price) :
                new ObjectParameter("Price", typeof(int));
    
            // ExecuteFunction is only exposed on the underlying ObjectContext, which is why the
            // cast to IObjectContextAdapter is needed. The name and the three parameter names must
            // match the function import in the model, or the call throws at run time.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GetShop_Result>("SP_GetShop", shkaParameter, imagePathParameter, priceParameter);
        }
        /// <summary>
        /// The argument is handed directly to DbContext, which treats it either as the name of a
        /// configured connection string or as a full connection string. For this model it must
        /// include the mapping metadata, because OnModelCreating rejects Code First.
        /// </summary>
        public sacEntities(string connection) : base(connection)
        { }

        /// <summary>
        /// Every call returns a new, independent context with its own change tracking. The caller
        /// owns that context and should dispose it, usually with a using block.
        /// </summary>
        public static sacEntities Context()
        {
            return new sacEntities(SelreRen.Helper.ContextOption.getInfo());
        }

    }
}
