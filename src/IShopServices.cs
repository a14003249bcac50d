using System;
using System.Collections.Generic;
using System.ServiceModel;
using SelreRen.DataAccess;
using SelreRen.Model;

namespace SelreRen
{
    [ServiceContract]
    public interface IShopServices
    {
        [OperationContract]
        CardDTO AddCard(CardDTO card, SecurityToken token);

        [OperationContract]
        CardHolderDTO AddCardHolder(CardHolderDTO cardHolder, SecurityToken token);

        [OperationContract]
        bool AddCards(List<CardDTO> cards, SecurityToken token);

        [OperationContract]
        bool AddFavoriteProduct(string shMo, string shKa, SecurityToken token);

        [OperationContract]
        bool AddToCustomerCart(string shMo, string shKa, string quantity, SecurityToken token);

        [OperationContract]
        ResultAuthentication CheckForCellNumber(string CellNumber, SecurityToken token);

        [OperationContract]
        bool ClearAllFavoriteProducts(string shMo, SecurityToken token);

        [OperationContract]
        bool DeleteMessage(string id, SecurityToken token);

        [OperationContract]
        bool DontShowMessage(string id, string messageID, SecurityToken token);

        [OperationContract]
        CardDTO EditCard(CardDTO card, SecurityToken token);

        [OperationContract]
        CardHolder EditCardHolder(CardHolder cardHolder, SecurityToken token);

        [OperationContract]
        List<CardHolderDTO> GetCardHolders(SecurityToken token);

        [OperationContract]
        CardDTO GetCartItem(string cardId,SecurityToken token);

        [OperationContract]
        List<FavoriteProductDTO> GetFavoriteProducts(string shMo, SecurityToken token);

        [OperationContract]
        List<MessageDTO> GetMessage(string id, SecurityToken token);

        [OperationContract]
        int GetNewsCount(string shMo, SecurityToken token);

        [OperationContract]
        List<PollDTO> GetPollCustomer(string shMo, SecurityToken token);

        [OperationContract]
        List<QuestionDTO> GetQuestionByPollId(string id, SecurityToken token);

        [OperationContract]
        Results.QuarazoResult<QuarazoError> HamrahanFaultOperation(QuarazoError fault);

        [OperationContract]
        bool ModifyCustomerCart(string shMo, string shKa, string quantity, SecurityToken token);

        [OperationContract]
        bool RemoveCard(string cardId, SecurityToken token);

        [OperationContract]
        bool RemoveCardHolder(string cardHolderId, SecurityToken token);

        [OperationContract]
        bool RemoveFavoriteProduct(string shMo, string shKa, SecurityToken token);

        [OperationContract]
        Results.QuarazoResult<QuarazoError> ServiceFaultOperation(Exception fault);

        [OperationContract]
        bool SetCustomerInfoAccess(SetCustomerInfoAccessDTO info, SecurityToken token);

        [OperationContract]
        MessageDTO UpdateMessage(MessageDTO Message, SecurityToken token);
    }
}
