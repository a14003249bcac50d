/*
 * Turns an online order into a visit holding that one order and saves it through AddVisitV2,
 * returning the first result. The caller's token is checked first. Two fields of the visit come
 * from setting rows 99 and 125. The rest come from the order, apart from fixed coordinates and the
 * IsBriraRex flag.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public VisitResult AddOnlineOrderV2(OnlineOrder onlineOrder, SecurityToken token)
        {
            try
            {
                // The token is checked before any database read, so an invalid token stops the
                // call without touching the context.
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                var overalSetting = context.overal_setting.Where(i => i.id == 99).FirstOrDefault();

                Visit visit = new Visit();
                Order order = new Order();
                order.RawPrice = onlineOrder.RawPrice;
                order.DiscountPrice = onlineOrder.DiscountPrice;
                order.TotalPrice = onlineOrder.TotalPrice;
                order.Created = onlineOrder.Created;
                order.CreatedDate = onlineOrder.CreatedDate;
                order.Description = onlineOrder.Description;
                order.Stamp = onlineOrder.Stamp;
                order.Status = onlineOrder.Status;
                order.MpKol = onlineOrder.MpKol;
                order.MpIsAuto = onlineOrder.MpIsAuto;
                order.Details = onlineOrder.Details;

                visit.Orders = new System.Collections.Generic.List<Order>();
                visit.Orders.Add(order);
                

                // VisRdf parses row 99's value as text, while SysID below casts row 125's value
                // directly.
                visit.VisRdf = int.Parse(overalSetting.value.ToString());
                visit.SysID = (int)context.overal_setting.Where(i => i.id == 125).Select(i => i.value).FirstOrDefault();
                // All four coordinates are fixed at zero rather than taken from the order.
                visit.SaveLat = 0;
                visit.SaveLng = 0;
                visit.SentLat = 0;
                visit.SentLng = 0;
                visit.RdfAnbar = onlineOrder.RdfAnbar;
                visit.Shmo = onlineOrder.Shmo;
                visit.Created = onlineOrder.Created;
                visit.IsBriraRex = true;

                // The same token is passed on; the first result is returned, or the default if
                // there is none.
                return AddVisitV2(visit, token).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Any failure, including a rejected token, is converted by FaultMaker.Exception
                // and thrown.
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
