/*
 * Reads the rows of the tempcheques table whose fecha lies in a time window and turns each row
 * into a dynamic object with one property per column. The method opens its own connection and runs
 * a parameterized query. It copies each column through the shared getColum and getColumDate
 * helpers, then calls getChequesTmpPagos with the row's folio to attach that bill's payments. It
 * relies on the partial class's connectionString and logs members, so both must be ready before
 * the call. Each call builds and returns a new list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using FSevice.Domain.Interfaces;
using FSevice.Domain.Entities;
using System.Xml.Serialization;
using System.Xml.XPath;
using Newtonsoft.Json;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one expando per row of tempcheques whose fecha falls strictly between ini and
        /// fin, each carrying its payments under chequespagos. On any exception the error is
        /// logged and rethrown, so a partial list is never returned.
        /// </summary>
        public List<ExpandoObject> getChequesTmp(DateTime ini, DateTime fin)
        {
            // The list is created before the query, so a window with no matching rows yields an
            // empty list rather than null.
            List<ExpandoObject> chequestmp = new List<ExpandoObject>();
            // The using block disposes the connection even when the catch rethrows, so the failure
            // path needs no explicit Close.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                try
                {
                    // Both bounds are exclusive: with ini at one midnight and fin at the next, a
                    // row stamped exactly at either midnight is left out.
                    SqlCommand command = new SqlCommand("select * from tempcheques where fecha > @from and fecha < @to ", conn);
                    // Typed as SQL datetime, so ini and fin must fall within that type's range,
                    // and fractions of a second are rounded to its precision. DateTime.MinValue,
                    // for example, makes execution fail.
                    command.Parameters.Add("@from", System.Data.SqlDbType.DateTime);
                    command.Parameters["@from"].Value = ini;
                    command.Parameters.Add("@to", System.Data.SqlDbType.DateTime);
                    command.Parameters["@to"].Value = fin;
                    conn.Open();
                    SqlDataReader dr = command.ExecuteReader();
                    // When HasRows is false the loop is skipped and the empty list is returned.
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Each property set on this expando becomes a key of the returned
                            // object, so renaming one here changes what callers read.
                            dynamic temp = new ExpandoObject();
                            temp.folio = getColum(dr, "folio");
                            temp.numcheque = getColum(dr, "numcheque");
                            // fecha and cierre go through the date helper, while every other
                            // column goes through getColum.
                            temp.fecha = getColumDate(dr, "fecha");
                            temp.cierre = getColumDate(dr, "cierre");
                            temp.mesa = getColum(dr, "mesa");
                            temp.nopersonas = getColum(dr, "nopersonas");
                            temp.idmesero = getColum(dr, "idmesero");
                            temp.pagado = getColum(dr, "pagado");
                            temp.cancelado = getColum(dr, "cancelado");
                            temp.impreso = getColum(dr, "impreso");
                            temp.cambio = getColum(dr, "cambio");
                            temp.descuento = getColum(dr, "descuento");
                            temp.idarearestaurant = getColum(dr, "idarearestaurant");
                            temp.tipodeservicio = getColum(dr, "tipodeservicio");
                            temp.idturno = getColum(dr, "idturno");
                            temp.estacion = getColum(dr, "estacion");
                            temp.idtipodescuento = getColum(dr, "idtipodescuento");
                            temp.propinapagada = getColum(dr, "propinapagada");
                            temp.subtotal = getColum(dr, "subtotal");
                            temp.total = getColum(dr, "total");
                            temp.descuentoimporte = getColum(dr, "descuentoimporte");
                            temp.efectivo = getColum(dr, "efectivo");
                            temp.tarjeta = getColum(dr, "tarjeta");
                            temp.vales = getColum(dr, "vales");
                            temp.otros = getColum(dr, "otros");
                            temp.propina = getColum(dr, "propina");
                            temp.propinatarjeta = getColum(dr, "propinatarjeta");
                            temp.totalalimentos = getColum(dr, "totalalimentos");
                            temp.totalbebidas = getColum(dr, "totalbebidas");
                            temp.totalotros = getColum(dr, "totalotros");
                            temp.totaldescuentos = getColum(dr, "totaldescuentos");
                            temp.totaldescuentoalimentos = getColum(dr, "totaldescuentoalimentos");
                            temp.totaldescuentobebidas = getColum(dr, "totaldescuentobebidas");
                            temp.totaldescuentootros = getColum(dr, "totaldescuentootros");
                            temp.totalcortesias = getColum(dr, "totalcortesias");
                            temp.totalcortesiaalimentos = getColum(dr, "totalcortesiaalimentos");
                            temp.totalcortesiabebidas = getColum(dr, "totalcortesiabebidas");
                            temp.totalcortesiaotros = getColum(dr, "totalcortesiaotros");
                            temp.numerocuenta = getColum(dr, "numerocuenta");
                            temp.impresiones = getColum(dr, "impresiones");
                            temp.reabiertas = getColum(dr, "reabiertas");
                            temp.subtotalsinimpuestos = getColum(dr, "subtotalsinimpuestos");
                            temp.comentariodescuento = getColum(dr, "comentariodescuento");
                            temp.usuariocancelo = getColum(dr, "usuariocancelo");
                            temp.usuariodescuento = getColum(dr, "usuariodescuento");
                            temp.usuarioapertura = getColum(dr, "usuarioapertura");
                            temp.usuariopago = getColum(dr, "usuariopago");
                            temp.comentariodescuento = getColum(dr, "comentariodescuento");
                            temp.descuentocriterio = getColum(dr, "descuentocriterio");

                            // This runs while the reader is still open, once per bill; folio must
                            // parse as an int or the exception ends the loop and is rethrown.
                            temp.chequespagos = getChequesTmpPagos(int.Parse(dr["folio"].ToString()));

                            chequestmp.Add(temp);

                        }
                    }
                    // Closing here releases the connection before the list is returned; the using
                    // block would also close it.
                    conn.Close();
                    return chequestmp;
                }
                catch (Exception e)
                {
                    // Only the message is logged, not the stack trace, and the bare throw keeps
                    // the original stack for the caller.
                    logs.Error("Exception en el repositorio : getChequesTmp() - " + e.Message);
                    throw;
                }
            }
        }
    }
}
