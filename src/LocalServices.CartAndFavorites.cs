/*
 * Keeps a customer's cart rows and favorite products through the data context, checks a cell
 * number against active customers, and wraps errors into fault results. The cart and favorite
 * methods check the security token, parse their string arguments as integers, open a context, save
 * changes and return true. Any exception, including parse errors and the not-found fault, is
 * passed through FaultMaker.Exception and rethrown. Cart rows and favorites are looked up by the
 * pair of Shmo and Shka values.
 */
using SelreRen.Model;
using SelreRen.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {

       





        #region LocalServices


        #region Customers


        /// <summary>
        /// Sets the stored quantity outright. For example, a row holding 3 becomes 5 when quantity
        /// is "5", and quantity "0" deletes the row. When no row exists for the pair, a new row is
        /// inserted with the parsed count as given.
        /// </summary>
        public bool ModifyCustomerCart(string shMo, string shKa, string quantity, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);

                var shmo = int.Parse(shMo);
                var shka = int.Parse(shKa);
                var count = int.Parse(quantity);
                var db = DataAccess.sacEntities.Context();
                var entity = db.CustomerCarts.FirstOrDefault(exp => exp.Shka == shka && exp.Shmo == shmo);
                if (entity == null)
                {
                    var newItem = new DataAccess.CustomerCart();
                    newItem.Shka = shka;
                    newItem.Shmo = shmo;
                    newItem.Quantity = count;
                    db.CustomerCarts.Add(newItem);
                    db.SaveChanges();

                }
                else if (count == 0)
                {
                    // Remove only marks the row for deletion; the row is deleted by the
                    // SaveChanges call after the branches.
                    db.CustomerCarts.Remove(entity);
                }
                else
                {
                    entity.Quantity = count;
                }

                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        /// <summary>
        /// Works like ModifyCustomerCart except for an existing row, where the count is added
        /// instead of assigned. For example, a row holding 3 becomes 5 after adding "2". A quantity
        /// of "0" still deletes the row rather than leaving it unchanged.
        /// </summary>
        public bool AddToCustomerCart(string shMo, string shKa, string quantity, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);

                var shmo = int.Parse(shMo);
                var shka = int.Parse(shKa);
                var count = int.Parse(quantity);
                var db = DataAccess.sacEntities.Context();
                var entity = db.CustomerCarts.FirstOrDefault(exp => exp.Shka == shka && exp.Shmo == shmo);
                
                if (entity == null)
                {
                    var newItem = new DataAccess.CustomerCart();
                    newItem.Shka = shka;
                    newItem.Shmo = shmo;
                    newItem.Quantity = count;
                    db.CustomerCarts.Add(newItem);
                    db.SaveChanges();

                }
                else if (count == 0)
                {
                    db.CustomerCarts.Remove(entity);
                }
                else
                {
                    // Negative counts are not rejected, so adding "-1" to a row holding 3 leaves
                    // 2.
                    entity.Quantity += count;
                }

                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        /// <summary>
        /// Returns only the two key values of each favorite for this Shmo. If there are none, the
        /// result is an empty list, not a fault.
        /// </summary>
        public List<FavoriteProductDTO> GetFavoriteProducts(string shMo, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var db = DataAccess.sacEntities.Context();
                var shmo = int.Parse(shMo);

                // The query runs when ToList is called, and the DTO projection is translated as
                // part of it.
                return db.FavoriteProducts.Where(exp => exp.Shmo == shmo).Select(x => new FavoriteProductDTO
                {
                    Shka = x.Shka,
                    Shmo = x.Shmo,
                }).ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        /// <summary>
        /// Inserts without looking for an existing pair, so a repeated call stores a duplicate or
        /// fails on save, depending on the store's constraints.
        /// </summary>
        public bool AddFavoriteProduct(string shMo, string shKa, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var db = DataAccess.sacEntities.Context();
                var shmo = int.Parse(shMo);
                var shka = int.Parse(shKa);
                var favorite = new DataAccess.FavoriteProduct();
                favorite.Shka = shka;
                favorite.Shmo = shmo;
                db.FavoriteProducts.Add(favorite);
                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        public bool RemoveFavoriteProduct(string shMo, string shKa, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var shmo = int.Parse(shMo);
                var shka = int.Parse(shKa);
                var db = DataAccess.sacEntities.Context();
                var entity = db.FavoriteProducts.FirstOrDefault(exp => exp.Shka == shka && exp.Shmo == shmo);
                // The not-found fault thrown here is caught by the catch below and also passed
                // through FaultMaker.Exception.
                if (entity == null)
                {
                    throw FaultMaker.NotFound();
                }

                db.FavoriteProducts.Remove(entity);
                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        /// <summary>
        /// Changes the fault object the caller passed in by prefixing its message, then returns it
        /// inside a result whose status is fault.
        /// </summary>
        public Results.QuarazoResult<QuarazoError> HamrahanFaultOperation(QuarazoError fault)
        {
            var result = new Results.QuarazoResult<QuarazoError>();
            result.Status = Enums.eResultStatus.fault;
            fault.ErrorMessage = "HAMRAHAN_FAULT " + fault.ErrorMessage;
            result.Result = fault;
            return result;
        }

        /// <summary>
        /// Copies only the exception's message under the ServiceFault code. The exception type,
        /// stack trace and inner exceptions are not kept.
        /// </summary>
        public Results.QuarazoResult<QuarazoError> ServiceFaultOperation(Exception fault)
        {
            var result = new Results.QuarazoResult<QuarazoError>();
            var e = new QuarazoError();
            e.ErrorCode = (int)Enums.QuarazoErrorCode.ServiceFault;
            e.ErrorMessage = fault.Message;
            result.Status = Enums.eResultStatus.fault;
            result.Result = e;
            return result;
        }
        public bool ClearAllFavoriteProducts(string shMo, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var shmo = int.Parse(shMo);
                var db = DataAccess.sacEntities.Context();
                var favorites = db.FavoriteProducts.Where(exp => exp.Shmo == shmo).ToList();
                if (favorites == null)
                    throw FaultMaker.NotFound();
                // When the customer has no favorites, an empty range is removed and true is still
                // returned.
                db.FavoriteProducts.RemoveRange(favorites);
                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        #endregion 

        #region Authentication
        /// <summary>
        /// Looks for active customers with this cell number and a username longer than one
        /// character. Exactly one match returns true with an empty message; two or more return
        /// false with one message; none returns false with another.
        /// </summary>
        public ResultAuthentication CheckForCellNumber(string CellNumber, SecurityToken token)
        {
            try
            {
                DataAccess.sacEntities db = DataAccess.sacEntities.Context();
                if(db.CUSTOMERS.Any(exp => exp.cell == CellNumber && exp.Username != null && exp.Username.Length > 1 && exp.active == "1"))
                {

                    // Repeats the same filter to count the matches, so the database is queried
                    // twice for a number that exists.
                    if(db.CUSTOMERS.Where(exp => exp.cell == CellNumber && exp.Username != null && exp.Username.Length > 1 && exp.active == "1").Count() == 1)
                    {
                        return new ResultAuthentication() { Result = true, Message = string.Empty };
                    }
                    return new ResultAuthentication() { Result = false, Message = "این شماره همراه قبلا ثبت شده است." };
                }
                return new ResultAuthentication() { Result = false, Message = "شماره همراه وارد شده صحیح نمی باشد لطفا مجددا بررسی کنید" };
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        #endregion

        #endregion
    }
}
