/*
 * Carries an integer ID, a description and an optional day count, each exposed through a property
 * that stores and returns its backing field unchanged.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;
using System.Diagnostics;

namespace SelreRen.DataAccess
{
    public class SaleFactTasvieh
    {
        private int TasviehIDField;

        private string DescriptionField;

        /// <summary>
        /// Nullable, unlike TasviehID: an unset TedRooz reads null, while an unset TasviehID reads
        /// 0, the same as an assigned 0.
        /// </summary>
        private int? TedRoozField;

        public int TasviehID
        {
            get
            {
                return this.TasviehIDField;
            }
            set
            {
                this.TasviehIDField = value;
            }
        }
        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                this.DescriptionField = value;
            }
        }
        public int? TedRooz
        {
            get
            {
                return this.TedRoozField;
            }
            set
            {
                this.TedRoozField = value;
            }
        }
    }
}
