/*
 * Maps one favorite-product row as an Entity Framework entity with two int values and a CUSTOMER
 * navigation, all as pass-through properties.
 */
namespace SelreRen.DataAccess {
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.SqlClient;
    using System.Diagnostics;

    public class FavoriteProduct
    {
        private int _favoriteProductID;
        public int FavoriteProductID { get => _favoriteProductID; set => _favoriteProductID = value; }
        private int _shka;
        public int Shka { get => _shka; set => _shka = value; }
        private int _shmo;
        public int Shmo { get => _shmo; set => _shmo = value; }
    
        private CUSTOMER _customer;
        /// <summary>
        /// Being virtual lets a proxy lazy-load the customer. The property is null until it is
        /// assigned or loaded.
        /// </summary>
        public virtual CUSTOMER CUSTOMER { get => _customer; set => _customer = value; }
    }

}
