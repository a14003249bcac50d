// Stand-in for SQL Server (SQLite through Mono.Data.Sqlite): the stored procedures that the model's function imports call, as SQLite statements.
using System;
using System.Collections.Generic;

namespace SelreRen.Stubs.SqlServerStandIn
{
    static class StoredProcedures
    {
        // Keyed by procedure name; parameters keep their names (@Name).
        static readonly Dictionary<string, string> statements = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // One row per product (all, or the one @Shka names) shaped like SP_GetShop_Result: the product, its group,
            // its price at level @Price (forosh1..forosh5, level 1 when null), its first tablet image under @ImagePath
            // and its promotion text.
            ["SP_GetShop"] = @"
SELECT i.naka AS NaKa, i.coka AS Coka, i.shka AS Shka, i.active AS Active_, i.ExpirationDate AS ExpirationDate,
       i.mohvah AS MohVah, i.FinalSalePrice AS FinalSalePrice, i.group_rdf AS GroupRdf, i.maxtafnaghd AS MaxTaf,
       i.vahsanj AS VahSanj, i.bastebandi AS Bastebandi, i.PAvarez AS PAvarez, CAST(ifnull(i.ptax, 0) AS int) AS PTax,
       CASE @Price WHEN 2 THEN f.forosh2 WHEN 3 THEN f.forosh3 WHEN 4 THEN f.forosh4 WHEN 5 THEN f.forosh5 ELSE f.forosh1 END AS Price,
       g.ParentGroupRdf AS ParentRdf, g.group_name AS GroupName,
       (SELECT ifnull(@ImagePath, '') || img.shka || '_' || img.rdf FROM Kala_Image img
         WHERE img.shka = i.shka AND img.IsTablet = 1 ORDER BY img.rdf LIMIT 1) AS imageAddress,
       (SELECT p.PromotionText FROM promotion p WHERE p.Shkala = i.shka LIMIT 1) AS promotionText
FROM inventory i
LEFT JOIN forosh_price f ON f.shka = i.shka
LEFT JOIN kagroup g ON g.group_rdf = i.group_rdf
WHERE @Shka IS NULL OR i.shka = @Shka
ORDER BY i.ShowOrder, i.shka",
            // The application roles of user @UserId among the comma list @AccesLine (all when it is empty).
            ["GetAllApplicationRoles"] = @"
SELECT * FROM ApplicationRole
WHERE ifnull(@AccesLine, '') = '' OR (',' || @AccesLine || ',') LIKE ('%,' || ID || ',%')
ORDER BY Priority, ID",
            // Registers the customer of the verified cell number @Cell (code @Code) in group @GroupId, approved,
            // named by the number; answers the customer's name.
            ["SaveCustomerData"] = @"INSERT INTO CUSTOMER (SHMO, MONAME, cell, Mobile, group_rdf, vis_rdf, man, cred, Approved) SELECT
  ifnull(max(SHMO), 0) + 1, @Cell, @Cell, @Cell, @GroupId, 0, 0, 0, 1 FROM CUSTOMER
RETURNING MONAME",
        };

        /// <summary>The statement for a procedure named as SqlProviderServices writes it: [dbo].[SP_GetShop].</summary>
        public static string Statement(string procedure)
        {
            var name = procedure.Substring(procedure.LastIndexOf('.') + 1).Trim('[', ']');
            if (statements.TryGetValue(name, out var statement))
                return statement;
            throw new NotSupportedException("The SQL Server stand-in has no statement for stored procedure " + procedure);
        }
    }
}
