/*
 * Runs one full migration against a local API server and the two POS databases, then checks which
 * endpoints were posted and what rows they carried. Each test gets a fresh Branch, built before
 * the test and disposed after it.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static FService.Tests.Branch;

namespace FService.Tests
{
    /// <summary>
    /// One migration, as a timer tick runs it, against the stand-ins.
    /// </summary>
    public class MigrationTests : System.IDisposable
    {
        // Every dataset but "areas", which is left at 0.
        private static readonly string[] Flags =
        {
            "almacenes", "cheques", "cheques_detalles_temp", "compras", "gastos", "gruposi", "insumosdetalle",
            "kpi_mov_almacen", "movscaja", "movsCashType", "movsinv", "movtosalmacen"
        };

        private readonly Branch branch = new Branch();

        public void Dispose() => branch.Dispose();

        [Fact]
        public void SqlServerBranchPostsTheRequestedDatasets()
        {
            // The same flags and assertions apply to both connection types, so both repositories
            // must produce identical data.
            AssertRequestedDatasets(branch.Migrate("SQL Server", Flags));
        }

        [Fact]
        public void FoxProBranchPostsTheRequestedDatasets()
        {
            AssertRequestedDatasets(branch.Migrate("Visual FoxPro", Flags));
        }

        private static void AssertRequestedDatasets(Dictionary<string, JObject> posts)
        {
            // Endpoint names differ from the flags. For example, "movsCashType" posts to
            // set_cashMovsType and "kpi_mov_almacen" to set_mvakpi. Ordinal sort keeps the
            // expected list stable.
            Assert.Equal(new[] { "set_almacenes", "set_cashMovsType", "set_cheques", "set_chequesDetTmp", "set_compras", "set_gastos",
                "set_gruposi", "set_insumosdetalle", "set_movscaja", "set_movsinv", "set_movtosalmacen", "set_mvakpi" }, posts.Keys.OrderBy(k => k, System.StringComparer.Ordinal));
            // Every post carries the branch id written to the local database.
            Assert.All(posts.Values, post => Assert.Equal(Id, (int)post["sucursal"]));

            Assert.Equal(new[] { "1", "2" }, Values(posts["set_almacenes"], "almacenes", "idalmacen"));
            Assert.Equal(new[] { "10", "11" }, Values(posts["set_insumosdetalle"], "insumosdetalle", "idinsumo"));
            Assert.Equal(new[] { "Verduras", "Abarrotes" }, Values(posts["set_gruposi"], "gruposi", "descripcion"));
            Assert.Equal(new[] { "Retiro", "Deposito" }, Values(posts["set_cashMovsType"], "cashMovsType", "Name"));

            // Dated datasets: only rows strictly inside the range; check 103 sits on its lower bound.
            JObject cheques = posts["set_cheques"];
            Assert.Equal(new[] { "101", "104" }, Values(cheques, "cheques", "folio"));
            // Dates go out as 24-hour "yyyy-MM-dd HH:mm:ss" text.
            Assert.Equal("2026-12-03 13:30:00", (string)cheques["cheques"][0]["fecha"]);
            // Payments are nested inside their cheque, in the stored order.
            Assert.Equal(new[] { "300", "50" }, cheques["cheques"][0]["chequespagos"].Select(p => (string)p["importe"]));
            Assert.Equal(new[] { "201" }, Values(posts["set_chequesDetTmp"], "chequesDetTmp", "foliodet"));

            JObject compras = posts["set_compras"];
            Assert.Equal(new[] { "1" }, Values(compras, "compras", "folio"));
            // Purchase lines are nested under their purchase.
            Assert.Equal(new[] { "10", "11" }, compras["compras"][0]["comprasmovs"].Select(m => (string)m["idinsumo"]));

            JObject gastos = posts["set_gastos"];
            Assert.Equal(new[] { "1" }, Values(gastos, "gastos", "folio"));
            Assert.Equal("Consumo noviembre", (string)gastos["gastos"][0]["gastosmovtos"].Single()["descripcion"]);

            JObject movscaja = posts["set_movscaja"];
            Assert.Equal(new[] { "1" }, Values(movscaja, "movscaja", "folio"));
            Assert.Equal("Luis", (string)movscaja["movscaja"][0]["comisionista"]);

            // Movements carry the concept and warehouse ids the KPIs group by.
            Assert.Equal(new[] { "E01", "S01" }, Values(posts["set_movtosalmacen"], "movtosalmacen", "idconcepto"));
            // Both movements belong to warehouse 1.
            Assert.Equal(new[] { "1", "1" }, Values(posts["set_movtosalmacen"], "movtosalmacen", "idalmacen"));
            Assert.Equal(new[] { "1", "1" }, Values(posts["set_movsinv"], "movsinv", "idalmacen"));

            // The KPI adds up E… concepts as entradas and S… as salidas per warehouse, whatever the date.
            JToken almacen1 = posts["set_mvakpi"]["kpis"].Single(k => (string)k["idalmacen"] == "1");
            // The totals come from summing movements whose concept starts with E as entradas and
            // with S as salidas.
            Assert.Equal(100m, (decimal)almacen1["entradas"]);
            Assert.Equal(30m, (decimal)almacen1["salidas"]);
        }

        [Theory]
        [InlineData("false")]
        [InlineData(null)]
        public void BranchNotConfiguredOrMissingPostsNothing(string configured)
        {
            // With "false" the branch row exists but is refused; with null no row is written at
            // all. Both cases log the same message and post nothing.
            Assert.Empty(branch.Migrate("SQL Server", Flags, configured));
            Assert.Contains("No se ha recurperado la sucursal correctamente.", branch.Log);
        }

        [Fact]
        public void TokenRefusedByTheApiPostsNothing()
        {
            // The API answers 401 with no data for a wrong token, so no dataset is requested or
            // posted.
            Assert.Empty(branch.Migrate("SQL Server", Flags, token: "wrong-token"));
            Assert.Contains("Error al recueprar las solicitudes de la API.", branch.Log);
        }
    }
}
