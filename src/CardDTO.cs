using System.Data.Entity.Spatial;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace SelreRen
{
    /// <summary>
    /// Entity Container to get all information of Banners of site.
    /// </summary>
    public class CardDTO
    {
        /// <summary>
        /// To get or set cardID as int
        /// </summary>
        [DataMember]
        public int CardID { get; set; }

        /// <summary>
        /// To get or set cardHolderID as int
        /// </summary>
        [DataMember]
        public int CardHolderID { get; set; }

        /// <summary>
        /// To get or set showOrder as int
        /// </summary>
        [DataMember]
        public int ShowOrder { get; set; }

        /// <summary>
        /// To get or set shka as long
        /// </summary>
        [DataMember]
        public long? shka { get; set; }

        /// <summary>
        /// To get or set imageURL as string
        /// </summary>
        [DataMember]
        public string ImageURL { get; set; }

        /// <summary>
        /// To get or set imageFile as string
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public string ImageFile { get; set; }

        /// <summary>
        /// To get or set imageURLTablet as string
        /// </summary>
        [DataMember]
        public string ImageURLTablet { get; set; }

        /// <summary>
        /// To get or set imageFileTablet as string
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public string ImageFileTablet { get; set; }

        /// <summary>
        /// To get or set imageURLMobile as string
        /// </summary>
        [DataMember]
        public string ImageURLMobile { get; set; }

        /// <summary>
        /// To get or set imageFileMobile as string
        /// </summary>
        [JsonIgnore]
        [DataMember]
        public string ImageFileMobile { get; set; }

        /// <summary>
        /// To get or set title as string
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// To get or set link as string
        /// </summary>
        [DataMember]
        public string Link { get; set; }

        /// <summary>
        /// To get or set BackgroundColor as string
        /// </summary>
        [DataMember]
        public string BackgroundColor { get; set; }

        /// <summary>
        /// To get or set ButtonColor as string
        /// </summary>
        [DataMember]
        public string ButtonColor { get; set; }

        /// <summary>
        /// To get or set ButtonTextColor as string
        /// </summary>
        [DataMember]
        public string ButtonTextColor { get; set; }

        /// <summary>
        /// To get or set TextColor as string
        /// </summary>
        [DataMember]
        public string TextColor { get; set; }

        /// <summary>
        /// To get or set Subtitle as string
        /// </summary>
        [DataMember]
        public string Subtitle { get; set; }

        /// <summary>
        /// To get or set ButtonText as string
        /// </summary>
        [DataMember]
        public string ButtonText { get; set; }

        /// <summary>
        /// To get or set IsFullBanner as bool
        /// </summary>
        [DataMember]
        public bool IsFullBanner { get; set; }

        /// <summary>
        /// To get or set BrandId as int
        /// </summary>
        [DataMember]
        public int? BrandId { get; set; }

        /// <summary>
        /// To get or set KalaIDs as List of int
        /// </summary>
        [DataMember]
        public List<int> KalaIDs { get; set; }
    }
}
