/*
 * Declares plain data carriers for customer access, favorites, login results and polls, with no
 * behavior of their own. Types marked DataContract expose only their DataMember properties to
 * DataContractSerializer, each under an explicit contract name equal to its class name.
 * ResultAuthentication, ResultSavedPassword and the types from DateFromTo onward carry no
 * DataContract attribute. Poll data nests: a PollDTO holds QuestionDTO items, which hold OptionDTO
 * and answer items, and several responses pair their content with a shared Error object. List
 * properties have no initializers, so they stay null until a caller or the deserializer fills
 * them.
 */
using SelreRen.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelreRen
{
    /// <summary>
    /// Because the contract name is set explicitly, renaming the class leaves the serialized type
    /// name unchanged. Renaming a property still changes its element name, and the contract
    /// namespace still follows the CLR namespace SelreRen.
    /// </summary>
    [DataContract(Name = "CustomerInfoAccessDTO")]
    [Serializable]
    public class CustomerInfoAccessDTO
    {
        [DataMember]
        public int Shmo { get; set; }
        [DataMember]
        public string Moname { get; set; }
        [DataMember]
        public bool ShopAccess { get; set; }
        /// <summary>
        /// Dates travel as strings here and across the poll types. Deserialization therefore
        /// neither parses them nor checks their format.
        /// </summary>
        [DataMember]
        public string ExpirationDateShopAccess { get; set; }
        [DataMember]
        public string LastDateSailfactPish { get; set; }
        [DataMember]
        public decimal Man { get; set; }
        [DataMember]
        public string BedBes { get; set; }

    }
    [DataContract(Name = "SetCustomerInfoAccessDTO")]
    [Serializable]
    public class SetCustomerInfoAccessDTO
    {
        /// <summary>
        /// A single ShopAccess flag and a single expiration string accompany this whole list of
        /// Shmo values.
        /// </summary>
        [DataMember]
        public List<int> Shmos { get; set; }
        [DataMember]
        public bool ShopAccess { get; set; }
        [DataMember]
        public string ExpirationDateShopAccess { get; set; }
        /// <summary>
        /// Nullable, so null is a third state that the serializer keeps apart from false.
        /// </summary>
        [DataMember]
        public bool? HloSMS { get; set; }
    }

    [DataContract(Name = "FavoriteProductDTO")]
    [Serializable]
    public class FavoriteProductDTO
    {
        [DataMember]
        public long Shka { get; set; }
        [DataMember]
        public int Shmo { get; set; }
    }

    /// <summary>
    /// Has DataMember attributes but, unlike the surrounding contract types, no DataContract
    /// attribute. ResultSavedPassword inherits Result and Message and adds UserName.
    /// </summary>
    public class ResultAuthentication
    {
        [DataMember]
        public bool Result { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
    public class ResultSavedPassword : ResultAuthentication
    {
        [DataMember]
        public string UserName { get; set; }
    }
    [DataContract(Name = "UserLogin")]
    [Serializable]
    public  class UserLogin
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string NewPassword { get; set; }
        [DataMember]
        public string ConfirmPassword { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public int RoleId { get; set; }
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public string GUID { get; set; }
    }
    #region Poll
    [DataContract(Name = "PollDTO")]
    [Serializable]
    public class PollDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string StartDate { get; set; }
        [DataMember]
        public string ExpierDate { get; set; }
        [DataMember]
        public int CountQuestion { get; set; }
        [DataMember]
        public int NumberOfParticipants { get; set; }
        [DataMember]
        public bool Participation { get; set; }
        /// <summary>
        /// Serialized under the name Publish, so clients see Publish while C# code reads and writes
        /// Ready. QuestionDTO.Ready is renamed the same way, so changing either attribute changes
        /// the wire format.
        /// </summary>
        [DataMember(Name = "Publish")]
        public bool Ready { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int PollTypeID { get; set; }
        /// <summary>
        /// PollByQuestionDTO also pairs a poll with a question list. Nothing in these classes ties
        /// that list to this one, so either may be filled or left null independently.
        /// </summary>
        [DataMember]
        public List<QuestionDTO> PollQuestions { get; set; }
        [DataMember]
        public Error Error { get; set; }
    }
    [DataContract(Name = "PollByQuestionDTO")]
    [Serializable]
    public class PollByQuestionDTO
    {
        [DataMember]
        public PollDTO _Poll { get; set; }
        [DataMember]
        public System.Collections.Generic.List<QuestionDTO> _Question { get; set; }
    }
    [DataContract(Name = "QuestionDTO")]
    [Serializable]
    public class QuestionDTO
    {
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// The question type is held twice, as the _type object and as TypeID, and PollID repeats
        /// the owning poll. Nothing in these classes keeps the two type values, or PollID and its
        /// parent PollDTO, consistent.
        /// </summary>
        [DataMember]
        public QuestionTypeDTO _type { get; set; }
        [DataMember]
        public int TypeID { get; set; }
        [DataMember]
        public int PollID { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public System.Collections.Generic.List<OptionDTO> _options { get; set; }
        [DataMember]
        public int NumberOfReplies { get; set; }
        [DataMember]
        public string Answer { get; set; }
        [DataMember(Name = "Publish")]
        public bool Ready { get; set; }
        [DataMember]
        public List<CustomerPollAnswerDTO> Answers { get; set; }
        [DataMember]
        public string SendOption { get; set; }
        [DataMember]
        public string ResonceOption { get; set; }
        [DataMember]
        public int shmo { get; set; }
    }
    [DataContract(Name = "AcswerQuestionDTO")]
    [Serializable]
    public class AcswerQuestionDTO
    {
        [DataMember]
        public long QuestionID { get; set; }
        [DataMember]
        public string Answer { get; set; }
    }  
    [DataContract(Name = "OptionDTO")]
    [Serializable]
    public class OptionDTO
    {
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public long QuestionID { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public int CountIsAnswer { get; set; }
        /// <summary>
        /// Sits beside CountIsAnswer, and no code here ties that count to the length of this list.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<string> CustomerAnswer { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool IsAnswer { get; set; }
    }
    [DataContract(Name = "QuestionTypeDTO")]
    [Serializable]
    public class QuestionTypeDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
    public class DateFromTo
    {
        public string From { get; set; }
        public string TO { get; set; }
    }
    /// <summary>
    /// Not a data contract. PollDTO, NormalResDTO, SurveryModel and SurveryListDTO all embed it to
    /// carry a flag and a message with their responses.
    /// </summary>
    public class Error
    {
        public bool Successfull { get; set; }
        public string ErrorMessage { get; set; }
    }
    public class NormalResDTO
    {
        public Error Error { get; set; }
    }
    public class SurveryModel
    {
        public Error Error { get; set; }
    }
    public class SurveryListDTO
    {
        public List<PollDTO> Content { get; set; }
        public int Maxversion { get; set; }
        public Error Error { get; set; }
    }
    public class GetPastSurveyModel
    {
        public bool acceptOrreject { get; set; }
    }
    public class GetPollResult
    {
        public int PollID { get; set; }
    }
    /// <summary>
    /// The answer columns BS1 through BS4 and comment are plain strings. PollID is the only key
    /// they carry.
    /// </summary>
    public class TblCustomerPollAnswerDTO
    {
        public int PollID { get; set; }
        public string BS1 { get; set; }
        public string BS2 { get; set; }
        public string BS3 { get; set; }
        public string BS4 { get; set; }
        public string comment { get; set; }
    }
    #endregion
}
