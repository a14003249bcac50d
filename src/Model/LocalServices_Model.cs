/*
 * Defines the data contracts the service operations exchange: the customer side-menu tree, poll,
 * answer, message and banner DTOs, plus login, price-history, request, setting and
 * application-role shapes. DataContract and DataMember attributes decide which members travel and
 * under which names. Members without DataMember, such as the four audit fields of
 * ForoshPriceHistoryDTO, are not written by DataContractSerializer. CustomerSideMenu_Touch with
 * its nested classes and ForoshPriceHistoryDTO contain construction logic; the other types are
 * property bags that the service code fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Collections;
using SelreRen.DataAccess;

namespace SelreRen.Model
{
    #region Customer

    /// <summary>
    /// Side-menu tree returned by getCustomerSideMenu. Each nested section class carries its own
    /// DataContract.
    /// </summary>
    [DataContract]
    public class CustomerSideMenu_Touch
    {
        /// <summary>
        /// Every section starts as an empty object or list. A menu built when there is no current
        /// customer therefore still serializes with all seven keys present instead of nulls.
        /// </summary>
        public CustomerSideMenu_Touch()
        {
            aboutContent = new List<AboutContent_Touch>();
            Payment = new Payment_Touch();
            Catalog = new Catalog_Touch();
            Message = new Message_Touch();
            LogOut = new LogOut_Touch();
            Category = new List<CategoryLevel_Touch>();
            Filter = new Filter_Touch();
        }

        /// <summary>
        /// Here the serialized members are fields rather than properties. Each Name repeats its
        /// field name, so the wire key survives a field rename only as long as Name is left as it
        /// is.
        /// </summary>
        [DataMember(Name = "aboutContent")] public List<AboutContent_Touch> aboutContent;

        [DataMember(Name = "Payment")] public Payment_Touch Payment;

        [DataMember(Name = "Catalog")] public Catalog_Touch Catalog;

        [DataMember(Name = "Message")] public Message_Touch Message;

        [DataMember(Name = "LogOut")] public LogOut_Touch LogOut;

        [DataMember(Name = "Category")] public List<CategoryLevel_Touch> Category;

        [DataMember(Name = "Filter")] public Filter_Touch Filter;


        /// <summary>
        /// The section types share the same ID plus IconName pair, where IconName is the "fa
        /// "-prefixed class built from the application's Icon.
        /// </summary>
        [DataContract]
        public class AboutContent_Touch
        {
            public AboutContent_Touch()
            {
            }

            [DataMember(Name = "ID")] public int ID;

            [DataMember(Name = "IconName")] public string IconName;
        }

        /// <summary>
        /// Adds a fixed Title and a Description that holds the customer's name.
        /// </summary>
        [DataContract]
        public class Payment_Touch
        {
            public Payment_Touch()
            {
            }

            [DataMember(Name = "ID")] public int ID;

            [DataMember(Name = "IconName")] public string IconName;

            [DataMember(Name = "Title")] public string Title;

            [DataMember(Name = "Description")] public string Description;
        }

        [DataContract]
        public class Catalog_Touch
        {
            public Catalog_Touch()
            {
            }

            [DataMember(Name = "ID")] public int ID;

            [DataMember(Name = "IconName")] public string IconName;
        }

        [DataContract]
        public class Message_Touch
        {
            public Message_Touch()
            {
            }

            [DataMember(Name = "ID")] public int ID;

            [DataMember(Name = "IconName")] public string IconName;
        }

        [DataContract]
        public class LogOut_Touch
        {
            /// <summary>
            /// Icon is created up front, so a fresh LogOut_Touch can take an icon name without a
            /// null check.
            /// </summary>
            public LogOut_Touch()
            {
                Icon = new Icon_Touch();
            }

            [DataMember(Name = "Icon")] public Icon_Touch Icon;

            [DataContract]
            public class Icon_Touch
            {
                public Icon_Touch()
                {
                }

                /// <summary>
                /// Holds a full CSS class string such as "fa fa-power-off".
                /// </summary>
                [DataMember(Name = "name")] public string name;
            }
        }

        /// <summary>
        /// One node of the recursive category tree that getCustomerSideMenu deserializes from the
        /// JSON of Services.GetAllKalaGroup. Matching is by the DataMember names ID, PrevID,
        /// Category, menu and SubCategory.
        /// </summary>
        [DataContract]
        public class CategoryLevel_Touch
        {
            /// <summary>
            /// All members default to null, so a node whose JSON has no SubCategory key keeps
            /// SubCategory null rather than an empty list.
            /// </summary>
            public CategoryLevel_Touch()
            {
                menu = null;
                SubCategory = null;
            }

            [DataMember(Name = "ID")] public string ID = null;

            [DataMember(Name = "PrevID")] public string PrevID = null;

            [DataMember(Name = "Category")] public string Category = null;

            [DataMember(Name = "menu")] public string menu;

            /// <summary>
            /// Children use the same type, so the tree nests as deep as the JSON provides.
            /// </summary>
            [DataMember(Name = "SubCategory")] public List<CategoryLevel_Touch> SubCategory;
        }

        [DataContract]
        public class Filter_Touch
        {
            public Filter_Touch()
            {
            }

            [DataMember(Name = "ID")] public int ID;

            [DataMember(Name = "IconName")] public string IconName;

            [DataMember(Name = "Title")] public string Title;
        }
    }

    #endregion


    #region Poll

    /// <summary>
    /// Poll row returned to customers. StartDate and ExpierDate are strings here, while PollDTO
    /// declares them as DateTime. GetCustomerPolls fills NumberOfParticipants from the caller's
    /// answers.
    /// </summary>
    [DataContract]
    public class CustomerPollDTO
    {
        [DataMember] public System.Boolean Active { get; set; }

        [DataMember] public System.Int32 ID { get; set; }

        [DataMember] public System.String Name { get; set; }

        [DataMember] public System.String StartDate { get; set; }

        [DataMember] public System.String ExpierDate { get; set; }

        [DataMember] public System.Int32 CountQuestion { get; set; }
        [DataMember]
        public int NumberOfParticipants { get; set; }
    }

    /// <summary>
    /// Option of a question. An ID of 0 marks a new option for UpdateQuestion and makes
    /// SaveCustomerPollQuestions reject the whole answer.
    /// </summary>
    [DataContract]
    public class OptionDTO
    {
        [DataMember] public System.Boolean Active { get; set; }

        [DataMember] public System.Int64 ID { get; set; }

        [DataMember] public System.Int64 QuestionID { get; set; }

        [DataMember] public System.String Text { get; set; }

        [DataMember] public System.Int32 Priority { get; set; }

    }


    /// <summary>
    /// One stored answer. moname is copied from the MONAME of the answering CUSTOMER by the
    /// question reads.
    /// </summary>
    [DataContract]
    public class CustomerPollAnswerDTO
    {
        [DataMember] public System.Boolean Active { get; set; }

        [DataMember] public System.Int64 ID { get; set; }

        [DataMember] public System.Int32 shmo { get; set; }

        [DataMember] public System.Int64 QuestionID { get; set; }

        [DataMember] public System.String Response { get; set; }

        /// <summary>
        /// Nullable because an answer row may have no option. GetCustomerPollQuestions and
        /// GetPollQuestion_Touch do not set it.
        /// </summary>
        [DataMember] public System.Int64? OptionID { get; set; }
        [DataMember] public string moname { get; set; }
    }

    [DataContract]
    public class QuestionTypeDTO
    {
        [DataMember] public System.Boolean Active { get; set; }

        [DataMember] public System.Int64 ID { get; set; }

        [DataMember] public System.String Name { get; set; }

        [DataMember] public System.Boolean HaveOption { get; set; }
    }

    /// <summary>
    /// Poll input for AddPoll and UpdatePoll, which copy only Name, StartDate, ExpierDate and
    /// CountQuestion. ID selects the row to update.
    /// </summary>
    [DataContract]
    public class PollDTO
    {
        [DataMember]
        public System.Boolean Active { get; set; }
        [DataMember]
        public System.Int32 ID { get; set; }
        [DataMember]
        public System.String Name { get; set; }
        [DataMember]
        public System.DateTime StartDate { get; set; }
        [DataMember]
        public System.DateTime ExpierDate { get; set; }
        [DataMember]
        public System.Int32 CountQuestion { get; set; }
        [DataMember]
        public int NumberOfParticipants { get; set; }
        [DataMember] public Boolean Ready { get; set; }
    }

    /// <summary>
    /// Question shape used in both directions. The reads fill Answers, NumberOfReplies, _options
    /// and _type, while AddQuestion and UpdateQuestion read the question fields and _options.
    /// </summary>
    [DataContract]
    public class QuestionDTO
    {
        [DataMember]
        public System.Boolean Active { get; set; }
        [DataMember]
        public System.Int64 ID { get; set; }
        [DataMember]
        public System.Int32 PollID { get; set; }
        [DataMember]
        public System.String Text { get; set; }
        [DataMember]
        public System.String Description { get; set; }
        [DataMember]
        public System.Int64 TypeID { get; set; }
        [DataMember]
        public System.Int32 Priority { get; set; }
        [DataMember]
        public List<CustomerPollAnswerDTO> Answers { get; set; }
        [DataMember]
        public CustomerPollAnswerDTO LastAnswer { get; set; }
        /// <summary>
        /// AddQuestion and UpdateQuestion iterate this list without a null check, so it must be
        /// non-null on input.
        /// </summary>
        [DataMember]
        public virtual List<OptionDTO> _options { get; set; }
        [DataMember]
        public virtual QuestionTypeDTO _type { get; set; }
        [DataMember] public Boolean Ready { get; set; }
        [DataMember] public int NumberOfReplies { get; set; }
    }

    #endregion

    #region FinancialReport

    /// <summary>
    /// Wallet summary card. Balance is a double and ExpirationDate is carried as text, not as a
    /// DateTime.
    /// </summary>
    [DataContract]
    public class WalletDTO
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public double Balance { get; set; }

        [DataMember]
        public IconDTO Icon { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ExpirationDate { get; set; }
    }

    /// <summary>
    /// One wallet movement. Amounts are doubles, so decimal fractions are approximate. Date is
    /// plain text.
    /// </summary>
    [DataContract]
    public class WalletTransactionDTO
    {
        [DataMember]
        public string TransactionType { get; set; }

        [DataMember]
        public double Amount { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public double ExistingCredit { get; set; }
    }
    #endregion

    #region Message

    /// <summary>
    /// Message as sent and returned by the PostMessage operations. shmo lists the recipients when
    /// IsForAll is false, and the reads return it empty for broadcast messages.
    /// </summary>
    [DataContract]
    public class MessageDTO
    {
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        public string Text { get; set; }

        /// <summary>
        /// Dates are strings. GetMessage orders by FromDate as a string, so the format stored here
        /// decides which message counts as the latest.
        /// </summary>
        [DataMember]
        public string FromDate { get; set; }

        [DataMember]
        public string ToDate { get; set; }

        [DataMember]
        public Boolean IsForAll { get; set; }

        [DataMember]
        public List<long> shmo { get; set; }

        /// <summary>
        /// Not filled by AddMessage, UpdateMessage, GetMessage or GetMessages.
        /// </summary>
        [DataMember]
        public int NumberOfRecipient { get; set; }
    }

    #endregion

    #region InitialLoad
    /// <summary>
    /// Banner holder with its cards. IsRequired = true on CardHolderID makes deserialization fail
    /// when that member is absent.
    /// </summary>
    [DataContract]
    public class CardHolderDTO
    {
        [DataMember(IsRequired = true, Order = 1)]
        public int CardHolderID { get; set; }

        [DataMember(IsRequired = false, Order = 2)]
        public Nullable<int> ShowOrder { get; set; }

        [DataMember(IsRequired = false, Order = 3)]
        public string Title { get; set; }

        /// <summary>
        /// Byte-sized type code that the card-list reads compare when choosing holders.
        /// </summary>
        [DataMember(IsRequired = false, Order = 4)]
        public Nullable<byte> CardType { get; set; }

        [DataMember(IsRequired = false, Order = 5)]
        public virtual List<CardDTO> Cards { get; set; }
    }

    /// <summary>
    /// One banner card. DataContractSerializer writes members without an Order, here shka, before
    /// the ordered ones. It breaks the tie between the two Order = 10 members alphabetically, so
    /// ButtonColor precedes ButtonTextColor.
    /// </summary>
    [DataContract]
    public class CardDTO
    {
        [DataMember(IsRequired = false, Order = 1)]
        public int CardID { get; set; }
        [DataMember(IsRequired = true, Order = 2)]
        public int CardHolderID { get; set; }

        [DataMember(IsRequired = false, Order = 3)]
        public Nullable<int> ShowOrder { get; set; }
        [DataMember]
        public Nullable<long> shka { get; set; }
        [DataMember(IsRequired = false, Order = 4)]
        public string ImageURL { get; set; }
        [DataMember(IsRequired = false, Order = 5)]
        public string ImageURLTablet { get; set; }
        [DataMember(IsRequired = false, Order = 6)]
        public string ImageURLMobile { get; set; }
        [DataMember(IsRequired = false, Order = 7)]
        public string Title { get; set; }
        [DataMember(IsRequired = false, Order = 8)]
        public string Link { get; set; }
        [DataMember(IsRequired = false, Order = 9)]
        public string BackgroundColor { get; set; }
        [DataMember(IsRequired = false, Order = 10)]
        public string ButtonColor { get; set; }
        [DataMember(IsRequired = false, Order = 10)]
        public string ButtonTextColor { get; set; }
        [DataMember(IsRequired = false, Order = 11)]
        public string TextColor { get; set; }
        [DataMember(IsRequired = false, Order = 12)]
        public string Subtitle { get; set; }
        [DataMember(IsRequired = false, Order = 13)]
        public string ButtonText { get; set; }
        [DataMember(IsRequired = false, Order = 14)]
        public Nullable<bool> IsFullBanner { get; set; }

        [DataMember(IsRequired = false, Order = 15)]
        public Nullable<int> BrandId { get; set; }
        /// <summary>
        /// Parsed by the card-list reads from the entity's comma-separated text. The list is empty
        /// when that text is null or empty.
        /// </summary>
        [DataMember(IsRequired = false, Order = 16)]
        public List<int> KalaIDs { get; set; }
    }

    #endregion


    #region Login

    /// <summary>
    /// User login model
    /// </summary>
    [DataContract]
    public class UserLogin
    {
        /// <summary>
        /// MaxLength and Display come from DataAnnotations and take effect only where that
        /// validation runs. The serializer itself enforces only IsRequired.
        /// </summary>
        [Display(Name = "نام کاربری")]
        [MaxLength(50, ErrorMessage = "نام کاربری حداکثر 50 حرف است")]
        [DataMember(IsRequired = true, Order = 0)]
        public string UserName { get; set; }

        [Display(Name = "رمز عبور")]
        [MaxLength(150, ErrorMessage = "رمز عبور حداکثر 150 حرف است")]
        [DataMember(IsRequired = true, Order = 1)]
        public string Password { get; set; }

        /// <summary>
        /// IsRequired members must appear in incoming data. This includes nullable RememberMe,
        /// which may be present with a null value.
        /// </summary>
        [DataMember(IsRequired = true, Order = 2)]
        public int UserType { get; set; }

        [Display(Name = "ثبت اطلاعات ورود")]
        [DataMember(IsRequired = true, Order = 3)]
        public Boolean? RememberMe { get; set; }

        [DataMember(IsRequired = true, Order = 4)]
        public string CellNumber { get; set; }

        [DataMember(IsRequired = false, Order = 5)]
        public Boolean? isConfirm { get; set; }

        /// <summary>
        /// Members from Order 5 onward are optional on input.
        /// </summary>
        [DataMember(IsRequired = false, Order = 6)]
        public int CapchaService { get; set; }

        [DataMember(IsRequired = false, Order = 7)]
        public string Capcha { get; set; }

        [DataMember(IsRequired = false, Order = 8)]
        public string DisplayTitle { get; set; }

        [DataMember(IsRequired = false, Order = 9)]
        public Int32 logoImageBaseId { get; set; }
    }

    #endregion

    #region ForoshPriceHistory

    /// <summary>
    /// Price-history row. ForoshPriceHistoryImport reads Date, Time, NaKa, Price1, Price2, DPrice,
    /// Cur, Fer and PriceType; the inventory-based constructor fills the price, row and item
    /// members.
    /// </summary>
    [DataContract]
    public class ForoshPriceHistoryDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string Time { get; set; }
        [DataMember]
        public int MotID { get; set; }
        [DataMember]
        public string NaKa { get; set; }
        /// <summary>
        /// Price1 and Price2 are 16-bit, so values outside -32768 to 32767 cannot be carried.
        /// </summary>
        [DataMember]
        public short Price1 { get; set; }
        [DataMember]
        public short Price2 { get; set; }
        [DataMember]
        public string DPrice { get; set; }
        [DataMember]
        public string MUser { get; set; }
        [DataMember]
        public string PriceType { get; set; }
        [DataMember]
        public decimal Cur { get; set; }
        [DataMember]
        public string Fer { get; set; }
        [DataMember]
        public int RowID { get; set; }
        [DataMember]
        public long Shka { get; set; }
        [DataMember]
        public decimal ForoshPrice1 { get; set; }
        [DataMember]
        public decimal ForoshPrice2 { get; set; }
        [DataMember]
        public decimal ForoshPrice3 { get; set; }
        [DataMember]
        public decimal ForoshPrice4 { get; set; }
        [DataMember]
        public decimal ForoshPrice5 { get; set; }
        [DataMember]
        public decimal BForoshPrice1 { get; set; }
        [DataMember]
        public decimal BForoshPrice2 { get; set; }
        [DataMember]
        public decimal BForoshPrice3 { get; set; }
        [DataMember]
        public decimal BForoshPrice4 { get; set; }
        [DataMember]
        public decimal BForoshPrice5 { get; set; }
        /// <summary>
        /// These four members have no DataMember, so they are not serialized and exist only in
        /// memory.
        /// </summary>
        public DateTime creator_time { get; set; }
        public DateTime editor_time { get; set; }
        public int bokte { get; set; }
        public long shb { get; set; }

        /// <summary>
        /// Parameterless constructor for deserialization and for filling the members by hand.
        /// </summary>
        public ForoshPriceHistoryDTO() { }

        /// <summary>A history row of a good with its name; shb is the good, bokte its black_list.</summary>
        public ForoshPriceHistoryDTO(ForoshPriceHistory f, inventory i)
        {
            // Time is the 24-hour hour and minute of DoneDate, such as 14:05. Both audit times
            // take DoneDate itself.
            RowID = f.RowID; Date = f.Date; Time = f.DoneDate.ToString("HH:mm"); creator_time = editor_time = f.DoneDate;
            ForoshPrice1 = f.forosh1; ForoshPrice2 = f.forosh2; ForoshPrice3 = f.forosh3; ForoshPrice4 = f.forosh4; ForoshPrice5 = f.forosh5;
            // Shka and shb both receive i.shka, and a null black_list gives 0.
            Shka = shb = i.shka; NaKa = i.naka; bokte = i.black_list ?? 0;
        }
    }

    #endregion

    #region Request

    /// <summary>
    /// Request category shown to users as an id with a name.
    /// </summary>
    [DataContract]
    public class RequestTypeDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// A submitted request with contact fields and its time as text. The type is given both as
    /// RequestTypeID and as the RequestType name.
    /// </summary>
    [DataContract]
    public class RequestDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public int RequestTypeID { get; set; }
        [DataMember]
        public string RequestType { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public string Enail { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string DateTime { get; set; }
    }

    #endregion

    #region OverallSettings

    /// <summary>
    /// General setting as an id, a numeric Value and a text Description.
    /// </summary>
    [DataContract]
    public class OverallSettingGeneralDTO
    {
        [DataMember]
        public Int32 ID { get; set; }
        [DataMember]
        public Int64 Value { get; set; }
        [DataMember]
        public String Description { get; set; }
    }

    /// <summary>
    /// Same shape as OverallSettingGeneralDTO, plus a SettingName text.
    /// </summary>
    [DataContract]
    public class OverallSettingCatalogGeneralDTO
    {
        [DataMember]
        public Int32 ID { get; set; }
        [DataMember]
        public Int64 Value { get; set; }
        [DataMember]
        public String Description { get; set; }
        [DataMember]
        public String SettingName { get; set; }
    }

    #endregion


    #region ApplicationRole
    /// <summary>
    /// Flattened application role returned by both role-list operations. The navigation members
    /// carry entity types, so serializing this DTO also serializes those related entities.
    /// </summary>
    [DataContract]
    public class ApplicationRoleTransDTO
    {

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public Nullable<int> iconAppID { get; set; }

        [DataMember]
        public Nullable<int> ParentID { get; set; }

        [DataMember]
        public Nullable<int> subSystemID { get; set; }

        /// <summary>
        /// Availability flags per client. GetAllApplicationRolesCustomer keeps only the rows with
        /// availableInCustomer set to true.
        /// </summary>
        [DataMember]
        public bool availableInPortal { get; set; }

        [DataMember]
        public bool availableInPebble { get; set; }

        [DataMember]
        public bool availableInCustomer { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Icon { get; set; }

        [DataMember]
        public Nullable<int> Priority { get; set; }

        [DataMember]
        public string link { get; set; }

        [DataMember]
        public string Updateurl { get; set; }

        #region navigationProperty
        [DataMember]
        public  ICollection<ApplicationRole1> ApplicationRole1 { get; set; }
        [DataMember]
        public virtual  Application Application { get; set; }
        [DataMember]
        public  ICollection<Permission> Permission { get; set; }
        [DataMember]
        public virtual  Icon Icon1 { get; set; }
        #endregion
    }
    #endregion
}
