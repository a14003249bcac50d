/*
 * Defines the data contracts for news items: NewsDTO is read back from a DataAccess.News row,
 * NewsAddDTO carries the input for creating one, and SearchNews holds a single search string.
 * NewsDTO.Set copies the row's fields one for one. Its only conversion turns the row's
 * comma-separated KalaIDs text into a list of ints. NewsAddDTO adds a flag and id lists for
 * choosing who the news targets, plus an image file field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace SelreRen
{
    [Serializable]
    [DataContract(Name = "NewsDTO")]
    public class NewsDTO
    {
        [DataMember]
        public int NewsID { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string ShowDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Link { get; set; }
        [DataMember]
        public string Image { get; set; }
        [DataMember]
        public string ExpireDate { get; set; }
        [DataMember]
        public int? BrandId { get; set; }
        [DataMember]
        public List<int> KalaIDs { get; set; }

        /// <summary>
        /// Fills this instance in place and returns it, so a call such as new NewsDTO().Set(row)
        /// can be used inline.
        /// </summary>
        public NewsDTO Set(DataAccess.News n)
        {
            NewsID = n.NewsID; Title = n.Title; Date = n.Date; ShowDate = n.ShowDate; Description = n.Description;
            Link = n.Link; Image = n.Image; ExpireDate = n.ExpireDate; BrandId = n.BrandId;
            // A null or empty string gives a null list, not an empty one. For example, "3,17"
            // becomes [3, 17]. An empty entry, as in "3,,5", makes int.Parse throw a
            // FormatException.
            KalaIDs = string.IsNullOrEmpty(n.KalaIDs) ? null : n.KalaIDs.Split(',').Select(int.Parse).ToList();
            return this;
        }
    }

    [Serializable]
    [DataContract(Name = "NewsAddDTO")]
    public class NewsAddDTO
    {
        [DataMember]
        public int NewsID { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string ShowDate { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Link { get; set; }
        [DataMember]
        public string Image { get; set; }
        /// <summary>
        /// Json.NET honours JsonIgnore, so JSON output leaves ImageFile out, while DataContract
        /// serializers still include it through DataMember.
        /// </summary>
        [DataMember]
        [JsonIgnore]
        public string ImageFile { get; set; }
        [DataMember]
        public string ExpireDate { get; set; }
        [DataMember]
        public bool IsForAll { get; set; }
        [DataMember]
        public bool IsShop { get; set; }
        [DataMember]
        public List<int> Lines { get; set; }
        [DataMember]
        public List<int> Customers { get; set; }
        [DataMember]
        public List<int> Groups { get; set; }

        [DataMember]
        public int? BrandId { get; set; }
        [DataMember]
        public List<int> KalaIDs { get; set; }
    }

    [Serializable]
    [DataContract(Name = "SearchNews")]
    public class SearchNews
    {
        [DataMember]
        public string SearchString { get; set; }
    }
}
