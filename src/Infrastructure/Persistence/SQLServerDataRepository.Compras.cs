/*
 * Reads purchases whose application date falls strictly between two instants from SQL Server and
 * returns each one as a dynamic ExpandoObject, filled column by column through getColum and
 * getColumDate. For every purchase row it calls getComprasMovs with that row's idcompra and stores
 * the result on the object, so one extra query runs per purchase while the outer reader is still
 * open. The connection string and the logs object come from the rest of this partial class. Errors
 * are logged and rethrown rather than returned.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Data.SqlClient;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Both bounds are exclusive: with ini at 00:00 and fin at 23:59:59 of the same day, a row
        /// stamped exactly 00:00 is left out.
        /// </summary>
        public List<ExpandoObject> getCompras(DateTime ini, DateTime fin)
        {
            var returnList = new List<ExpandoObject>();
            using (var connection = new SqlConnection(connectionString))
            {
                try
                {
                    // The dates are sent as bound parameters typed SqlDbType.DateTime rather than
                    // being written into the query text.
                    SqlCommand command = new SqlCommand("select * from compras where fechaaplicacion > @from and fechaaplicacion < @to ;", connection);
                    command.Parameters.Add("@from", System.Data.SqlDbType.DateTime);
                    command.Parameters["@from"].Value = ini;
                    command.Parameters.Add("@to", System.Data.SqlDbType.DateTime);
                    command.Parameters["@to"].Value = fin;
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    // When the query matches nothing, the loop is skipped and the empty list from
                    // above is returned.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic expando = new ExpandoObject();
                            //-------------------------CAMPOS-compra

                            expando.idcompra = getColum(reader, "idcompra");
                            expando.idempresa = getColum(reader, "idempresa");
                            expando.folio = getColum(reader, "folio");
                            expando.fechaaplicacion = getColumDate(reader, "fechaaplicacion");
                            // The property idproveedor is filled from the column named proveedor,
                            // so here the object's name differs from the column's.
                            expando.idproveedor = getColum(reader, "proveedor");
                            expando.foliofactura = getColum(reader, "foliofactura");
                            expando.fechafactura = getColum(reader, "fechafactura");
                            expando.cancelado = getColum(reader, "cancelado");
                            expando.fechavencimiento = getColum(reader, "fechavencimiento");
                            expando.usuariocancelo = getColum(reader, "usuariocancelo");
                            expando.usuario = getColum(reader, "usuario");
                            expando.referencia = getColum(reader, "referencia");
                            expando.descuento = getColum(reader, "descuento");
                            expando.subtotal = getColum(reader, "subtotal");
                            expando.impuesto1 = getColum(reader, "impuesto1");
                            expando.impuesto2 = getColum(reader, "impuesto2");
                            expando.impuesto3 = getColum(reader, "impuesto3");
                            expando.total = getColum(reader, "total");
                            expando.fiscal = getColum(reader, "fiscal");
                            expando.reterenta = getColum(reader, "reterenta");
                            expando.reteiva = getColum(reader, "reteiva");
                            expando.reteica = getColum(reader, "reteica");
                            expando.enviadoacentral = getColum(reader, "enviadoacentral");
                            expando.editadosucursal = getColum(reader, "editadosucursal");
                            expando.idcompracentral = getColum(reader, "idcompracentral");
                            expando.polizagenerada = getColum(reader, "polizagenerada");

                            //comprasmovs==============================
                            // Each purchase's line items are fetched while this reader is still
                            // open, so the nested query needs its own connection or MARS. Parsing
                            // throws if idcompra is null or non-numeric, which drops the whole
                            // batch through the catch.
                            expando.comprasmovs = getComprasMovs(int.Parse(reader["idcompra"].ToString()));
                            returnList.Add(expando);

                        }
                    }
                    // The using block also disposes the connection, including when an exception
                    // leaves through the catch and this line never runs.
                    connection.Close();
                    return returnList;
                }
                catch (Exception e)
                {
                    // On any failure the message is logged and the exception rethrown, so a caller
                    // never takes a partial list for a complete one.
                    logs.Error("Exception en el repositorio : getCompras() - " + e.Message);
                    throw;
                }
            }
        }
    }
}
