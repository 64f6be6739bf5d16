/*
 * Checks the rules the migration depends on. These are Unix-to-local conversion, date text written
 * in a Spanish 12-hour format, how missing columns and database nulls are posted, and a failing
 * query inside one dataset.
 */
using System;
using System.Globalization;
using System.Threading;
using FService.Domain.Utils;
using Xunit;
using static FService.Tests.Branch;

namespace FService.Tests
{
    /// <summary>
    /// The rules the migrations rest on: the range's conversion, how columns are read, and a
    /// query that fails part way.
    /// </summary>
    public class RuleTests : IDisposable
    {
        private readonly Branch branch = new Branch();

        public void Dispose() => branch.Dispose();

        [Fact]
        public void UnixSecondsBecomeLocalTime()
        {
            // The expected value is built in UTC and then converted, so the test holds in any time
            // zone.
            Assert.Equal(new DateTime(2026, 12, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(), new Util().UnixTimestampToDateTime(1796083200));
        }

        [Fact]
        public void DateColumnsArePostedAs24HourText()
        {
            // As on the branches' machines, whose Spanish culture writes "p.m.".
            CultureInfo mexico = (CultureInfo)CultureInfo.GetCultureInfo("es-MX").Clone();
            // The designators are set explicitly so the stored "p.m." text parses the same way
            // whatever culture data the machine has.
            mexico.DateTimeFormat.AMDesignator = "a.m.";
            mexico.DateTimeFormat.PMDesignator = "p.m.";
            CultureInfo before = CultureInfo.CurrentCulture;
            // 02:07 p.m. must come out as 14:07:00 in the post.
            Execute(branch.FoxProDatabase, "UPDATE turnos SET apertura = '2026-12-03 02:07:00 p.m.';");
            try
            {
                // The default thread culture is also set, so threads used by the async migration
                // see the Spanish culture too.
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = mexico;
                var turno = branch.Migrate("Visual FoxPro", new[] { "turnos" })["set_turnos"]["turnos"][0];
                Assert.Equal("2026-12-03 14:07:00", (string)turno["apertura"]);
                Assert.Equal("2026-12-03 22:00:00", (string)turno["cierre"]);
            }
            finally
            {
                // Both settings are restored even on failure, so later tests run in the original
                // culture.
                CultureInfo.DefaultThreadCurrentCulture = null;
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void MissingColumnIsNullAndDatabaseNullIsEmpty()
        {
            Execute(branch.FoxProDatabase, "ALTER TABLE almacen DROP COLUMN tipo; UPDATE almacen SET nombre = NULL WHERE idalmacen = 1;");
            var almacen = branch.Migrate("Visual FoxPro", new[] { "almacenes" })["set_almacenes"]["almacenes"][0];
            Assert.Equal("1", (string)almacen["idalmacen"]);
            // A database null is posted as an empty string.
            Assert.Equal("", (string)almacen["nombre"]);
            // A dropped column is posted as JSON null instead of failing the dataset.
            Assert.Equal(Newtonsoft.Json.Linq.JTokenType.Null, almacen["tipo"].Type);
        }

        [Theory]
        [InlineData("SQL Server")]
        [InlineData("Visual FoxPro")]
        public void FailedQueryPostsNoPartOfItsDataset(string connectionType)
        {
            // A purchase without idcompra or folio, inside the range: its lines cannot be looked up.
            string insert = "INSERT INTO compras (fechaaplicacion) VALUES ('2026-12-04 09:00:00')";
            // Each connection type reads a different database, so the row goes where that branch
            // will query it.
            if (connectionType == "SQL Server") ExecutePos(insert); else Execute(branch.FoxProDatabase, insert);
            try
            {
                Assert.Empty(branch.Migrate(connectionType, new[] { "compras" }));
                // The log message is checked only for the SQL Server branch.
                Assert.True(connectionType != "SQL Server" || branch.Log.Contains("Exception en el repositorio : getCompras()"));
            }
            finally
            {
                // Only the SQL Server database is shared between tests; the FoxPro copy is deleted
                // with the branch, so only the former needs cleaning.
                ExecutePos("DELETE FROM compras WHERE idcompra IS NULL");
            }
        }
    }
}
