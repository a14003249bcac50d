/*
 * Defines the WCF contract of the shop service: cards and card holders, customer login and
 * profile, favorites and cart, news, messages, polls and questions, requests, price history and
 * SMS activation. Most operations take a SecurityToken, as their first or last argument, and
 * answer with a plain DTO, a bool or a QuarazoResult. The operations that return ResultDTO take no
 * token and report a state, a mood and a message along with their result. Overloaded operations
 * stay hostable only because each one carries its own OperationContract Name, since WCF refuses a
 * contract in which two operations share a name.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using SelreRen.DataAccess;
using SelreRen.Model;

namespace SelreRen
{
    /// <summary>
    /// Only members marked OperationContract are exposed. Each operation's wire name is the C#
    /// method name unless Name overrides it, so renaming a method here breaks existing clients.
    /// </summary>
    [ServiceContract]
    public interface IShopServices
    {
        [OperationContract]
        CardDTO AddCard(CardDTO card, SecurityToken token);

        [OperationContract]
        CardHolderDTO AddCardHolder(CardHolderDTO cardHolder, SecurityToken token);

        /// <summary>
        /// AddCards reports the whole list with one bool, while AddCard hands back a CardDTO, so
        /// only AddCard gives a result for each card.
        /// </summary>
        [OperationContract]
        bool AddCards(List<CardDTO> cards, SecurityToken token);

        [OperationContract]
        bool AddFavoriteProduct(string shMo, string shKa, SecurityToken token);

        /// <summary>
        /// Every ResultDTO operation here takes no SecurityToken; the outcome is read from style,
        /// mood and message, and result holds the bool. Customer.CurrentCustomer reads a Touch
        /// caller from the Authorization header instead, and yields null for a missing, invalid or
        /// non-customer token.
        /// </summary>
        [OperationContract]
        ResultDTO<bool> AddMessage(MessageDTO Message);

        [OperationContract]
        NewsAddDTO AddNews(NewsAddDTO news, SecurityToken token);

        [OperationContract]
        int AddPoll(PollDTO Poll);

        [OperationContract]
        bool AddQuestion(QuestionDTO Question);

        [OperationContract]
        bool AddToCustomerCart(string shMo, string shKa, string quantity, SecurityToken token);

        [OperationContract]
        QuarazoResult ChangeCustomerPassword(CustomerLogin customerLogin, SecurityToken token);

        /// <summary>
        /// The V2 form returns the Customer itself, while the first form wraps its answer in the
        /// non-generic QuarazoResult rather than in the typed Results.QuarazoResult&lt;T&gt;. Both
        /// forms take the same CustomerLogin, so a client can switch between them by the operation
        /// name alone.
        /// </summary>
        [OperationContract]
        Customer ChangeCustomerPasswordV2(CustomerLogin customerLogin, SecurityToken token);

        [OperationContract]
        ResultAuthentication CheckForCellNumber(string CellNumber, SecurityToken token);

        [OperationContract]
        ResultDTO<bool> CheckUpdate(string Version);

        [OperationContract]
        bool ClearAllFavoriteProducts(string shMo, SecurityToken token);

        [OperationContract]
        SurveryModel CustomerPollAnswer(SecurityToken token, TblCustomerPollAnswerDTO entry);

        [OperationContract]
        bool DeleteMessage(string id, SecurityToken token);

        [OperationContract]
        bool DeleteRequestType(string id, SecurityToken token);

        [OperationContract]
        bool DontShowMessage(string id, string messageID, SecurityToken token);

        [OperationContract]
        CardDTO EditCard(CardDTO card, SecurityToken token);

        /// <summary>
        /// Unlike AddCardHolder, this takes and returns the CardHolder entity rather than
        /// CardHolderDTO, so any change to that entity's contract also changes this operation's
        /// messages.
        /// </summary>
        [OperationContract]
        CardHolder EditCardHolder(CardHolder cardHolder, SecurityToken token);

        [OperationContract]
        QuarazoResult EditCustomerProfile(CustomerLogin customerLogin, SecurityToken token);

        [OperationContract]
        Customer EditCustomerProfileV2(CustomerLogin customerLogin, SecurityToken token);

        [OperationContract]
        NewsAddDTO EditNews(NewsAddDTO news, SecurityToken token);

        /// <summary>
        /// Here shmo is an int and no token is passed, unlike the string shMo and the token taken
        /// by GetForoshPriceHistory; whether the import succeeded is read from result, and any text
        /// from message.
        /// </summary>
        [OperationContract]
        ResultDTO<bool> ForoshPriceHistoryImport(int shmo, List<ForoshPriceHistoryDTO> ForoshPriceHistory);

        [OperationContract]
        ResultDTO<List<ApplicationRoleTransDTO>> GetAllApplicationRoles(List<int> accesLine);

        [OperationContract]
        List<ApplicationRoleTransDTO> GetAllApplicationRolesCustomer();

        [OperationContract]
        List<NewsDTO> GetAllNews(SecurityToken token);

        [OperationContract]
        SurveryListDTO GetAllSurvay(SecurityToken token, GetPastSurveyModel entry);

        [OperationContract]
        List<CardHolderDTO> GetCardHolders(SecurityToken token);

        [OperationContract]
        CardDTO GetCartItem(string cardId,SecurityToken token);

        [OperationContract]
        QuarazoResult GetCustomerByLogin(CustomerLogin customerLogin,SecurityToken token);

        [OperationContract]
        Customer GetCustomerByLoginV2(CustomerLogin customerLogin, SecurityToken token);

        [OperationContract]
        List<CustomerInfoAccessDTO> GetCustomerInfoAccess(SecurityToken token);

        [OperationContract]
        ResultDTO<QuestionDTO> GetCustomerPollQuestions(int QuestionId);

        [OperationContract]
        ResultDTO<List<CustomerPollDTO>> GetCustomerPolls();

        [OperationContract]
        List<FavoriteProductDTO> GetFavoriteProducts(string shMo, SecurityToken token);

        /// <summary>
        /// Two C# overloads share this name, so each needs its own Name; clients call this one as
        /// GetForoshPriceHistory.
        /// </summary>
        [OperationContract(Name = "GetForoshPriceHistory")]
        List<ForoshPriceHistoryDTO> GetForoshPriceHistory(string shMo, SecurityToken token);

        /// <summary>
        /// Called as GetForoshPriceHistory2; it takes a row window (RowIndex, MaxRows) and no
        /// token.
        /// </summary>
        [OperationContract(Name = "GetForoshPriceHistory2")]
        List<ForoshPriceHistoryDTO> GetForoshPriceHistory(long ForoshPriceNumber, int RowIndex, int MaxRows);

        [OperationContract]
        List<CardHolderDTO> GetHomePollCardsList();

        [OperationContract]
        object GetLanding();

        [OperationContract(Name = "GetMessage")]
        List<MessageDTO> GetMessage(string id, SecurityToken token);

        /// <summary>
        /// Follows the same Name rule: the token-free overload is called GetMessage2 and answers
        /// with a ResultDTO.
        /// </summary>
        [OperationContract(Name = "GetMessage2")]
        ResultDTO<MessageDTO> GetMessage();

        [OperationContract]
        List<MessageDTO> GetMessageAll(SecurityToken token);

        [OperationContract]
        MessageDTO GetMessageByID(string id, SecurityToken token);

        [OperationContract]
        List<MessageDTO> GetMessageHistory(string id, SecurityToken token);

        [OperationContract]
        ResultDTO<List<MessageDTO>> GetMessages();

        [OperationContract]
        List<NewsDTO> GetNews(string shMo, string skip, string take, SecurityToken token);

        [OperationContract]
        int GetNewsCount(string shMo, SecurityToken token);

        [OperationContract]
        NewsAddDTO GetNewsItem(string newsId, SecurityToken token);

        [OperationContract]
        List<PollDTO> GetPoll(DateFromTo dateFromTo, SecurityToken token);

        /// <summary>
        /// This is a separate operation from GetPollById below: it takes an int PollID after the
        /// token, while GetPollById takes a string id before the token.
        /// </summary>
        [OperationContract]
        PollDTO GetPollByID(SecurityToken token, int PollID);

        [OperationContract]
        PollDTO GetPollById(string id, SecurityToken token);

        [OperationContract]
        List<PollDTO> GetPollCustomer(string shMo, SecurityToken token);

        [OperationContract]
        List<QuestionDTO> GetPollQuestion_Touch(int PollID);

        [OperationContract]
        PollDTO GetPollResultByID(SecurityToken token, GetPollResult entry);

        [OperationContract]
        PollByQuestionDTO GetPollWithQuestion(string id, SecurityToken token);

        [OperationContract]
        PollByQuestionDTO GetPollWithQuestionCustomer(string id, string shMo, SecurityToken token);

        [OperationContract]
        List<CardHolderDTO> GetProductPollCardsList();

        [OperationContract]
        List<QuestionDTO> GetQuestion(SecurityToken token);

        [OperationContract]
        QuestionDTO GetQuestionById(string id, SecurityToken token);

        [OperationContract]
        List<QuestionDTO> GetQuestionByPollId(string id, SecurityToken token);

        [OperationContract]
        List<RequestTypeDTO> GetRequestTypes(SecurityToken token);

        [OperationContract]
        List<RequestDTO> GetRequests(SecurityToken token);

        [OperationContract]
        object GetStaticMenu();

        [OperationContract]
        List<QuestionTypeDTO> GetTypeQuestion(SecurityToken token);

        /// <summary>
        /// Like ServiceFaultOperation, this answers with the generic Results.QuarazoResult, whose
        /// Result is a typed QuarazoError.
        /// </summary>
        [OperationContract]
        Results.QuarazoResult<QuarazoError> HamrahanFaultOperation(QuarazoError fault);

        [OperationContract]
        MessageDTO InsertMessage(MessageDTO Message, SecurityToken token);

        [OperationContract]
        RequestDTO InsertRequest(RequestDTO Request, SecurityToken token);

        [OperationContract]
        RequestTypeDTO InsertRequestType(string RequestType, SecurityToken token);

        [OperationContract]
        List<NewsDTO> LatestNews(string shMo, SecurityToken token);

        [OperationContract]
        bool ModifyCustomerCart(string shMo, string shKa, string quantity, SecurityToken token);

        [OperationContract]
        NewsAddDTO NewsItemAdmin(string newsId, SecurityToken token);

        [OperationContract]
        bool PostDeletePoll(string id, SecurityToken token);

        [OperationContract]
        bool PostDeleteQuestion(string id, SecurityToken token);

        [OperationContract]
        bool PostInsertAnswerQuestion(string shMo, List<AcswerQuestionDTO> answerQuestion, SecurityToken token);

        [OperationContract]
        PollDTO PostInsertPoll(PollDTO poll, SecurityToken token);

        [OperationContract]
        QuestionDTO PostInsertQuestion(QuestionDTO question, SecurityToken token);

        [OperationContract]
        bool PostPublishPoll(string id, SecurityToken token);

        [OperationContract]
        PollDTO PostUpdatePoll(string id, PollDTO poll, SecurityToken token);

        [OperationContract]
        QuestionDTO PostUpdateQuestion(string id, QuestionDTO question, SecurityToken token);

        [OperationContract]
        KgCustomer PreRegister(KgCustomer customer, SecurityToken token);

        [OperationContract]
        bool RemoveCard(string cardId, SecurityToken token);

        [OperationContract]
        bool RemoveCardHolder(string cardHolderId, SecurityToken token);

        [OperationContract]
        bool RemoveFavoriteProduct(string shMo, string shKa, SecurityToken token);

        [OperationContract]
        bool RemoveNews(string newsId, SecurityToken token);

        [OperationContract]
        bool SaveCustomerPollQuestions(List<OptionDTO> Options, string Text, long QuestionID);

        [OperationContract]
        List<NewsDTO> SearchNews(string shMo, string skip, string take, SearchNews searchNews, SecurityToken token);

        /// <summary>
        /// CustomMethods.SendActiveCode makes codes from 10000 to 99999 as 10000 plus a random
        /// 32-bit value mod 90000; for example, 95000 gives 5000, so the code is 15000.
        /// </summary>
        [OperationContract]
        ResultDTO<bool> SendActiveCode(string CellNumber);

        [OperationContract]
        Results.QuarazoResult<QuarazoError> ServiceFaultOperation(Exception fault);

        [OperationContract]
        bool SetCustomerInfoAccess(SetCustomerInfoAccessDTO info, SecurityToken token);

        [OperationContract]
        NormalResDTO SubmitAnswer(SecurityToken token, PollDTO entry);

        [OperationContract(Name = "UpdateMessage")]
        MessageDTO UpdateMessage(MessageDTO Message, SecurityToken token);

        /// <summary>
        /// This second overload is called as UpdateMessage2; it takes no token and answers with a
        /// ResultDTO&lt;bool&gt;.
        /// </summary>
        [OperationContract(Name = "UpdateMessage2")]
        ResultDTO<bool> UpdateMessage(MessageDTO Message);

        [OperationContract]
        ResultDTO<bool> UpdatePoll(PollDTO Poll);

        [OperationContract]
        bool UpdateQuestion(QuestionDTO Question);

        [OperationContract]
        RequestTypeDTO UpdateRequestType(RequestTypeDTO RequestType, SecurityToken token);

        /// <summary>
        /// Checks Code against the invitation that SendActiveCode stored for the same CellNumber,
        /// so both calls must get the cell number in the same form.
        /// </summary>
        [OperationContract]
        ResultDTO<string> VerifyActiveCode(string CellNumber, string Code);

        /// <summary>
        /// CustomerSideMenu_Touch nests CategoryLevel_Touch, the node type that
        /// Services.GetAllKalaGroup builds. There is one node per active group that is not
        /// excluded, SubCategory holds the groups whose parent is that node's id, and the top level
        /// holds the groups whose parent is null or 0.
        /// </summary>
        [OperationContract]
        CustomerSideMenu_Touch getCustomerSideMenu();
    }
}
