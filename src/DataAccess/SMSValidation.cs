/*
 * Holds a cell number, a code and a server time as three strings, with each property reading and
 * writing only its own private backing field.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;
using System.Diagnostics;

namespace SelreRen.DataAccess
{
    /// <summary>
    /// No constructor sets values, so every property starts null, and the setters accept null or
    /// any text without checking it.
    /// </summary>
    public class SMSValidation
    {
        private string CellNumberField;

        private string CodeField;

        private string TimeServerField;

        public string CellNumber
        {
            get
            {
                return this.CellNumberField;
            }
            set
            {
                this.CellNumberField = value;
            }
        }
        public string Code
        {
            get
            {
                return this.CodeField;
            }
            set
            {
                this.CodeField = value;
            }
        }
        public string TimeServer
        {
            get
            {
                return this.TimeServerField;
            }
            set
            {
                this.TimeServerField = value;
            }
        }
    }
}
