/*
 * Reads checks (cheques) in a date window through OLE DB and returns each row as a dynamic object
 * with its payment rows nested inside it. getCheques builds one connection from the class's
 * connectionString field, binds the two bounds by position, and copies named columns into an
 * ExpandoObject through getColum, or getColumDate for the two date columns. For every row it then
 * calls getChequesPagos with that row's folio, so reading one list triggers one extra lookup per
 * check.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;
using System.Data.SqlClient;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {

        /// <summary>
        /// Returns every check whose fecha lies strictly between ini and fin, one ExpandoObject per
        /// row, each carrying its payments under chequespagos. Any exception ends the read and is
        /// rethrown, so a failure part way yields an error, not a partial list.
        /// </summary>
        public List<ExpandoObject> getCheques( DateTime ini, DateTime fin)
        {
            // Created before the query so that a range with no matches returns an empty list
            // rather than null.
            List<ExpandoObject> items = new List<ExpandoObject>();
            // The using block disposes the connection whether the method returns normally or
            // rethrows.
            using (OleDbConnection cnn = new OleDbConnection(connectionString))
            {
                try
                {
                    // Both bounds are exclusive: with ini at midnight on one day and fin at
                    // midnight on the next, a check stamped exactly at either midnight is left
                    // out.
                    OleDbCommand cmd = new OleDbCommand(@"select * from cheques where fecha > ? and fecha < ? ", cnn);

                    // OLE DB binds each ? placeholder by position and ignores the parameter name,
                    // so ini must be added first and fin second; swapped, the query would ask for
                    // fecha above fin and below ini, which matches no row whenever ini is earlier
                    // than fin.
                    cmd.Parameters.Add(new OleDbParameter("?", ini));
                    cmd.Parameters.Add(new OleDbParameter("?", fin));
                     cnn.Open();

                    OleDbDataReader reader = cmd.ExecuteReader();
                    // When nothing matches, HasRows is false and the loop is skipped entirely,
                    // leaving items empty.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Declared dynamic so that each assignment below adds a new member by
                            // name; callers must read these members by the same lowercase names.
                            dynamic expando = new ExpandoObject();
                            expando.folio = getColum(reader, "folio");
                            expando.numcheque = getColum(reader, "numcheque");
                            // fecha and cierre are read through the date helper; every other
                            // column is read through getColum.
                            expando.fecha = getColumDate(reader, "fecha");
                            expando.cierre = getColumDate(reader, "cierre");
                            expando.mesa = getColum(reader, "mesa");
                            expando.nopersonas = getColum(reader, "nopersonas");
                            expando.idmesero = getColum(reader, "idmesero");
                            expando.pagado = getColum(reader, "pagado");
                            expando.cancelado = getColum(reader, "cancelado");
                            expando.impreso = getColum(reader, "impreso");
                            expando.cambio = getColum(reader, "cambio");
                            expando.descuento = getColum(reader, "descuento");
                            expando.idarearestaurant = getColum(reader, "idarearestaurant");
                            expando.tipodeservicio = getColum(reader, "tipodeservicio");
                            expando.idturno = getColum(reader, "idturno");
                            expando.estacion = getColum(reader, "estacion");
                            expando.idtipodescuento = getColum(reader, "idtipodescuento");
                            expando.propinapagada = getColum(reader, "propinapagada");
                            expando.subtotal = getColum(reader, "subtotal");
                            expando.total = getColum(reader, "total");
                            expando.descuentoimporte = getColum(reader, "descuentoimporte");

                            // The remaining columns are copied the same way, and each member takes
                            // the same name as the column it is read from.
                            expando.efectivo = getColum(reader, "efectivo");
                            expando.tarjeta = getColum(reader, "tarjeta");
                            expando.vales = getColum(reader, "vales");
                            expando.otros = getColum(reader, "otros");
                            expando.propina = getColum(reader, "propina");
                            expando.propinatarjeta = getColum(reader, "propinatarjeta");
                            expando.totalalimentos = getColum(reader, "totalalimentos");
                            expando.totalbebidas = getColum(reader, "totalbebidas");
                            expando.totalotros = getColum(reader, "totalotros");
                            expando.totaldescuentos = getColum(reader, "totaldescuentos");
                            expando.totaldescuentoalimentos = getColum(reader, "totaldescuentoalimentos");
                            expando.totaldescuentobebidas = getColum(reader, "totaldescuentobebidas");
                            expando.totaldescuentootros = getColum(reader, "totaldescuentootros");
                            expando.totalcortesias = getColum(reader, "totalcortesias");
                            expando.totalcortesiaalimentos = getColum(reader, "totalcortesiaalimentos");
                            expando.totalcortesiabebidas = getColum(reader, "totalcortesiabebidas");
                            expando.totalcortesiaotros = getColum(reader, "totalcortesiaotros");

                            expando.numerocuenta = getColum(reader, "numerocuenta");
                            expando.impresiones = getColum(reader, "impresiones");
                            expando.reabiertas = getColum(reader, "reabiertas");
                            expando.subtotalsinimpuestos = getColum(reader, "subtotalsinimpuestos");
                            expando.comentariodescuento = getColum(reader, "comentariodescuento");
                            expando.usuariocancelo = getColum(reader, "usuariocancelo");
                            expando.usuariodescuento = getColum(reader, "usuariodescuento");
                            expando.usuarioapertura = getColum(reader, "usuarioapertura");
                            expando.usuariopago = getColum(reader, "usuariopago");
                            expando.comentariodescuento = getColum(reader, "comentariodescuento");
                            expando.descuentocriterio = getColum(reader, "descuentocriterio");

                            // Payments are looked up by folio while this reader is still open, one
                            // extra query per check. folio must parse as an int; a null or
                            // non-numeric folio throws here, and the catch rethrows it.
                            expando.chequespagos = getChequesPagos(int.Parse(reader["folio"].ToString()));
                            items.Add(expando);
                        }
                    }
                    // Returning from inside the using block still runs the dispose, so the
                    // connection closes after the list is built.
                    return items;
                }
                catch (Exception)
                {
                    // A bare throw keeps the original stack trace, and the list built up to that
                    // point is discarded.
                    throw;
                }
            }
        }

    }
}
