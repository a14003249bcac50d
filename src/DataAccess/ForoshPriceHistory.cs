/*
 * Stores one history row as an Entity Framework entity: five decimal price values for a shka, a
 * text date, a DateTime, user and system ids, and three navigation properties. Each property
 * passes straight through to its private field.
 */
namespace SelreRen.DataAccess {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.SqlClient;
    using System.Diagnostics;

    public class ForoshPriceHistory
    {
        private int _rowID;
        public int RowID { get => _rowID; set => _rowID = value; }
        private long _shka;
        /// <summary>
        /// shka is a long here, while FavoriteProduct.Shka is an int. Copying a value from this
        /// class to that one needs a narrowing cast.
        /// </summary>
        public long shka { get => _shka; set => _shka = value; }
        private decimal _forosh1;
        /// <summary>
        /// forosh1 to forosh5 are decimals, so they keep exact base-10 digits. For example, 0.1
        /// plus 0.2 gives exactly 0.3, which double does not.
        /// </summary>
        public decimal forosh1 { get => _forosh1; set => _forosh1 = value; }
        private decimal _forosh2;
        public decimal forosh2 { get => _forosh2; set => _forosh2 = value; }
        private decimal _forosh3;
        public decimal forosh3 { get => _forosh3; set => _forosh3 = value; }
        private decimal _forosh4;
        public decimal forosh4 { get => _forosh4; set => _forosh4 = value; }
        private decimal _forosh5;
        public decimal forosh5 { get => _forosh5; set => _forosh5 = value; }
        private string _date;
        /// <summary>
        /// Date is free text with no format enforced here. DoneDate is a separate DateTime that
        /// reads DateTime.MinValue on a new instance until it is set.
        /// </summary>
        public string Date { get => _date; set => _date = value; }
        private DateTime _doneDate;
        public DateTime DoneDate { get => _doneDate; set => _doneDate = value; }
        private int _userID;
        public int UserID { get => _userID; set => _userID = value; }
        private int _sysID;
        public int SysID { get => _sysID; set => _sysID = value; }
    
        private forosh_price _foroshPrice;
        /// <summary>
        /// Each of the three navigations is virtual so it can be lazy-loaded by a proxy, and each
        /// stays null until it is loaded or assigned.
        /// </summary>
        public virtual forosh_price forosh_price { get => _foroshPrice; set => _foroshPrice = value; }
        private osystem _osystem;
        public virtual osystem osystem { get => _osystem; set => _osystem = value; }
        private sys_users _sysUsers;
        public virtual sys_users sys_users { get => _sysUsers; set => _sysUsers = value; }
    }

}
