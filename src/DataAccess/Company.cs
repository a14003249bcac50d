/*
 * Holds one company's details as flat fields: names and contact text, an rdf integer, a raw byte
 * array, date text and two nullable integers.
 */
namespace SelreRen.DataAccess
{
    using System;
    
    public partial class Company
    {
        public string name { get; set; }
        public string modir_amel { get; set; }
        public int rdf { get; set; }
        public string current_ { get; set; }
        public string addre { get; set; }
        public string tell1 { get; set; }
        public string fax { get; set; }
        public string cell { get; set; }
        public string tell2 { get; set; }
        /// <summary>
        /// arm is a plain byte array, so nothing here fixes its content or size.
        /// </summary>
        public byte[] arm { get; set; }
        /// <summary>
        /// date__ is a string, so this class neither parses nor checks it as a date.
        /// </summary>
        public string date__ { get; set; }
        public Nullable<int> t_kind { get; set; }
        public string C_meli { get; set; }
        public string C_egh { get; set; }
        public string C_pos { get; set; }
        public Nullable<int> foroshgahi_active { get; set; }
        public string CompanyTag { get; set; }
    }
}
