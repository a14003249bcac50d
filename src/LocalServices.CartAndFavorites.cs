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


        public bool ModifyCustomerCart(string shMo, string shKa, string quantity, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);

                var bl = new { shmo = int.Parse(shMo), shka = int.Parse(shKa) };
                var q = int.Parse(quantity);
                var db = DataAccess.sacEntities.Context();
                var entity = db.CustomerCarts.FirstOrDefault(exp => exp.Shka == bl.shka && exp.Shmo == bl.shmo);
                if (entity == null)
                {
                    var NewOne = new DataAccess.CustomerCart();
                    NewOne.Shka = bl.shka;
                    NewOne.Shmo = bl.shmo;
                    NewOne.Quantity = q;
                    db.CustomerCarts.Add(NewOne);
                    db.SaveChanges();

                }
                else if (q == 0)
                {
                    db.CustomerCarts.Remove(entity);
                }
                else
                {
                    entity.Quantity = q;
                }

                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public bool AddToCustomerCart(string shMo, string shKa, string quantity, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);

                var bl = new { shmo = int.Parse(shMo), shka = int.Parse(shKa) };
                var q = int.Parse(quantity);
                var db = DataAccess.sacEntities.Context();
                var entity = db.CustomerCarts.FirstOrDefault(exp => exp.Shka == bl.shka && exp.Shmo == bl.shmo);
                
                if (entity == null)
                {
                    var NewOne = new DataAccess.CustomerCart();
                    NewOne.Shka = bl.shka;
                    NewOne.Shmo = bl.shmo;
                    NewOne.Quantity = q;
                    db.CustomerCarts.Add(NewOne);
                    db.SaveChanges();

                }
                else if (q == 0)
                {
                    db.CustomerCarts.Remove(entity);
                }
                else
                {
                    entity.Quantity += q;
                }

                db.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public List<FavoriteProductDTO> GetFavoriteProducts(string shMo, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var db = DataAccess.sacEntities.Context();
                var bl = new { shmo = int.Parse(shMo) };

                var dt = db.FavoriteProducts.Where(exp => exp.Shmo == bl.shmo).Select(_ => new FavoriteProductDTO
                {
                    Shka = (_.Shka),
                    Shmo = _.Shmo,
                }).ToList();

                return dt;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public bool AddFavoriteProduct(string shMo, string shKa, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var db = DataAccess.sacEntities.Context();
                var bl_shmo = int.Parse(shMo);
                var bl_shka = int.Parse(shKa);
                var favorite = new DataAccess.FavoriteProduct();
                favorite.Shka = bl_shka;
                favorite.Shmo = bl_shmo;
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
                var bl = new
                {
                    shmo = int.Parse(shMo),
                    shka = int.Parse(shKa),
                };
                var db = DataAccess.sacEntities.Context();
                var entity = db.FavoriteProducts.FirstOrDefault(exp => exp.Shka == bl.shka && exp.Shmo == bl.shmo);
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

        public Results.QuarazoResult<QuarazoError> HamrahanFaultOperation(QuarazoError fault)
        {
            var result = new Results.QuarazoResult<QuarazoError>();
            result.Status = Enums.eResultStatus.fault;
            fault.ErrorMessage = "HAMRAHAN_FAULT " + fault.ErrorMessage;
            result.Result = fault;
            return result;
        }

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
                var bl = new { shmo = int.Parse(shMo) };
                var db = DataAccess.sacEntities.Context();
                var entity = db.FavoriteProducts.Where(exp => exp.Shmo == bl.shmo).ToList();
                if (entity == null)
                    throw FaultMaker.NotFound();
                db.FavoriteProducts.RemoveRange(entity);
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
        public ResultAuthentication CheckForCellNumber(string CellNumber, SecurityToken token)
        {
            try
            {
                DataAccess.sacEntities db = DataAccess.sacEntities.Context();
                if(db.CUSTOMERS.Any(exp => exp.cell == CellNumber && exp.Username != null && exp.Username.Length > 1 && exp.active == "1"))
                {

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
