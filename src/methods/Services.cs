using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelreRen.DataAccess;
using SelreRen.Model;

namespace SelreRen.methods
{
    /// <summary>The Touch API's tokens, applications and product groups.</summary>
    public static class Services
    {
        /// <summary>What a valid token carries; UserType 2 is a customer ("C").</summary>
        public class TokenCode
        {
            public string Name { get; set; }
            public int UserID { get; set; }
            public int UserType { get; set; }
        }

        const int TokenHours = 24;

        /// <summary>A token for the Authorization header: base64 of name|userId|type|expiry (UTC ticks), a dot,
        /// and base64 of its HMAC-SHA256 under appSettings TokenKey.</summary>
        public static string GetSecurityToken(string name, int userId, string type)
        {
            var payload = Encoding.UTF8.GetBytes(name + "|" + userId + "|" + type + "|" + DateTime.UtcNow.AddHours(TokenHours).Ticks);
            return Convert.ToBase64String(payload) + "." + Convert.ToBase64String(Sign(payload));
        }

        /// <summary>The token's user, or null when the token is missing, forged, malformed or expired.</summary>
        public static TokenCode ValidateTokenCode(string token)
        {
            try
            {
                var parts = token.Split('.');
                var payload = Convert.FromBase64String(parts[0]);
                if (parts.Length != 2 || parts[1] != Convert.ToBase64String(Sign(payload))) return null;
                var fields = Encoding.UTF8.GetString(payload).Split('|');
                var n = fields.Length;
                if (new DateTime(long.Parse(fields[n - 1]), DateTimeKind.Utc) < DateTime.UtcNow) return null;
                return new TokenCode
                {
                    Name = string.Join("|", fields.Take(n - 3)),
                    UserID = int.Parse(fields[n - 3]),
                    UserType = fields[n - 2] == "C" ? 2 : 1
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        static byte[] Sign(byte[] payload)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["TokenKey"])))
                return hmac.ComputeHash(payload);
        }

        public static ApplicationDTO GetApplication(int id)
        {
            using (var db = new rahkaranEntities())
                return db.ApplicationRoles.Where(r => r.ID == id).Select(r => new ApplicationDTO { ID = r.ID, Icon = r.Icon }).FirstOrDefault();
        }

        /// <summary>The active product groups under parentId (0: the top level) with their subgroups, as JSON
        /// CategoryLevel_Touch items, leaving out the groups that exclude names.</summary>
        public static string GetAllKalaGroup(JArray exclude, int parentId, int formSettingId, int? refKedmatReson)
        {
            using (var db = sacEntities.Context())
            {
                var left = new HashSet<int>(exclude.Select(e => (int)e));
                var groups = db.kagroups.Where(g => g.Active).ToList().Where(g => !left.Contains(g.group_rdf)).ToList();
                List<CustomerSideMenu_Touch.CategoryLevel_Touch> Level(int parent) => groups
                    .Where(g => (g.ParentGroupRdf ?? 0) == parent)
                    .Select(g => new CustomerSideMenu_Touch.CategoryLevel_Touch
                    {
                        ID = g.group_rdf.ToString(),
                        PrevID = parent.ToString(),
                        Category = g.group_name,
                        SubCategory = Level(g.group_rdf)
                    }).ToList();
                return JsonConvert.SerializeObject(Level(parentId));
            }
        }
    }
}
