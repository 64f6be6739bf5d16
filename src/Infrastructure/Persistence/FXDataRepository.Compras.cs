/*
 * Reads purchase records whose application date falls strictly between two bounds from an OLE DB
 * source and returns each one as a dynamic object. For each row, the column values are copied into
 * an ExpandoObject through the class's column helpers, and the purchase's line items are attached
 * by a further per-row lookup. The connection lives only for one call, and any error reaches the
 * caller.
 */
namespace FService.Infrastructure.Persistence
{
    using FSevice.Domain.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Dynamic;
    using System.Linq;
    using System.Xml.Serialization;


    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one ExpandoObject per matching row, in the order the reader yields them; an
        /// empty range yields an empty list, not null.
        /// </summary>
        public List<ExpandoObject> getCompras(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> result = new List<ExpandoObject>();
            // The using block closes the connection on both the return and the rethrow paths.
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                try
                {
                    // Both comparisons are strict, so a row whose fechaaplicacion equals ini or
                    // fin exactly is not returned.
                    OleDbCommand sqlCommand = new OleDbCommand(@"select * from compras where fechaaplicacion > ? and fechaaplicacion < ? ;", conn);
                    // OLE DB binds "?" placeholders by position, not by name, so ini must be added
                    // before fin to match the query's order.
                    sqlCommand.Parameters.Add(new OleDbParameter("?", ini));
                    sqlCommand.Parameters.Add(new OleDbParameter("?", fin));
                    conn.Open();
                    // The reader stays open across the whole loop, including each line-item lookup
                    // made for a row.
                    OleDbDataReader Registro = sqlCommand.ExecuteReader();
                    // When there are no rows, the loop is skipped and the empty list is returned.
                    if (Registro.HasRows)
                    {
                        while (Registro.Read())
                        {

                            dynamic compra = new ExpandoObject();
                            compra.idcompra = getColum(Registro, "idcompra");
                            compra.idempresa = getColum(Registro, "idempresa");
                            compra.folio = getColum(Registro, "folio");
                            // Only fechaaplicacion goes through the date helper; the other date
                            // columns are read with getColum.
                            compra.fechaaplicacion = getColumDate(Registro, "fechaaplicacion");
                            // The property is named idproveedor but is filled from the column
                            // "proveedor", so renaming either side changes what callers see.
                            compra.idproveedor = getColum(Registro, "proveedor");
                            compra.foliofactura = getColum(Registro, "foliofactura");
                            compra.fechafactura = getColum(Registro, "fechafactura");
                            compra.cancelado = getColum(Registro, "cancelado");
                            compra.fechavencimiento = getColum(Registro, "fechavencimiento");
                            compra.usuariocancelo = getColum(Registro, "usuariocancelo");
                            compra.usuario = getColum(Registro, "usuario");
                            compra.referencia = getColum(Registro, "referencia");
                            compra.descuento = getColum(Registro, "descuento");
                            compra.subtotal = getColum(Registro, "subtotal");
                            compra.impuesto1 = getColum(Registro, "impuesto1");
                            compra.impuesto2 = getColum(Registro, "impuesto2");
                            compra.impuesto3 = getColum(Registro, "impuesto3");
                            compra.total = getColum(Registro, "total");
                            compra.fiscal = getColum(Registro, "fiscal");
                            compra.reterenta = getColum(Registro, "reterenta");
                            compra.reteiva = getColum(Registro, "reteiva");
                            compra.reteica = getColum(Registro, "reteica");
                            compra.enviadoacentral = getColum(Registro, "enviadoacentral");
                            compra.editadosucursal = getColum(Registro, "editadosucursal");
                            compra.idcompracentral = getColum(Registro, "idcompracentral");
                            compra.polizagenerada = getColum(Registro, "polizagenerada");

                            // Line items are looked up by the purchase's folio, not by idcompra.
                            // If folio cannot be parsed as an Int32, the exception ends the read.
                            compra.comprasmovs = getComprasMovs(Int32.Parse(Registro["folio"].ToString()));

                            result.Add(compra);
                        }
                    }
                    return result;
                }
                catch (Exception)
                {
                    // Any failure, whether opening, querying or reading, is rethrown, so callers
                    // never get a partial list as if it were complete.
                    throw;
                }
            }

        }
    }
}
