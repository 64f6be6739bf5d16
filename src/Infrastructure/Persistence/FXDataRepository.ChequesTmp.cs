/*
 * Reads temporary checks from an OLE DB source for a date range and returns each row as a dynamic
 * object. getChequesTmp opens a connection from the class's shared connectionString and runs one
 * parameterized query. It copies each column into an ExpandoObject through the getColum and
 * getColumDate helpers, then attaches that check's payments by calling getChequesTmpPagos with its
 * folio. Results are built in memory and handed back only after every row has been read.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using System.Linq;

namespace FService.Infrastructure.Persistence
{
   public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Both bounds are exclusive because the query uses strict comparisons. Take ini at
        /// midnight starting one day and fin at midnight starting the next: a check stamped exactly
        /// at either midnight is left out. To include a boundary, the caller must widen the range.
        /// </summary>
        public List<ExpandoObject> getChequesTmp(DateTime ini, DateTime fin)
            
        {
            // This list is created before any query runs, so a range with no matching checks
            // yields an empty list rather than null.
            List<ExpandoObject> output = new List<ExpandoObject>();

            // The using block disposes the connection both when the list is returned normally and
            // when the catch rethrows.
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {

                try
                {
                    // Establecer la consulta SQL
                    OleDbCommand command = new OleDbCommand(
                        "select * from tempcheques where fecha > ? and fecha < ? ",
                        conn);

                    // Add parameters and values
                    command.Parameters.Add(new OleDbParameter("?", ini));
                    // OLE DB binds ? placeholders by position, not by name, so ini must be added
                    // before fin to match the order of the two fecha comparisons in the SQL text.
                    command.Parameters.Add(new OleDbParameter("?", fin));

                    // The connection is opened only after the command and its parameters are set
                    // up, and it must be open before ExecuteReader is called.
                    conn.Open();

                    OleDbDataReader reader = command.ExecuteReader();

                    // When no row matches, the loop is skipped and the empty list created above is
                    // returned.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Each row gets a fresh ExpandoObject, so the property names assigned
                            // below become its member names exactly as written, and callers must
                            // read them dynamically by those names.
                            dynamic data = new ExpandoObject();
                            data.folio = getColum(reader, "folio");
                            data.numcheque = getColum(reader, "numcheque");
                            // Only fecha and cierre go through the date helper; every other column
                            // on this row is read through the general helper.
                            data.fecha = getColumDate (reader, "fecha");
                            data.cierre = getColumDate(reader, "cierre");
                            data.mesa = getColum(reader, "mesa");
                            data.nopersonas = getColum(reader, "nopersonas");
                            data.idmesero = getColum(reader, "idmesero");
                            data.pagado = getColum(reader, "pagado");
                            data.cancelado = getColum(reader, "cancelado");
                            data.impreso = getColum(reader, "impreso");
                            data.cambio = getColum(reader, "cambio");
                            data.descuento = getColum(reader, "descuento");
                            data.idarearestaurant = getColum(reader, "idarearestaurant");
                            data.tipodeservicio = getColum(reader, "tipodeservicio");
                            data.idturno = getColum(reader, "idturno");
                            data.estacion = getColum(reader, "estacion");
                            data.idtipodescuento = getColum(reader, "idtipodescuento");
                            data.propinapagada = getColum(reader, "propinapagada");
                            data.subtotal = getColum(reader, "subtotal");
                            data.total = getColum(reader, "total");
                            data.descuentoimporte = getColum(reader, "descuentoimporte");
                            data.efectivo = getColum(reader, "efectivo");
                            data.tarjeta = getColum(reader, "tarjeta");
                            data.vales = getColum(reader, "vales");
                            data.otros = getColum(reader, "otros");
                            data.propina = getColum(reader, "propina");
                            data.propinatarjeta = getColum(reader, "propinatarjeta");
                            data.totalalimentos = getColum(reader, "totalalimentos");
                            data.totalbebidas = getColum(reader, "totalbebidas");
                            data.totalotros = getColum(reader, "totalotros");
                            data.totaldescuentos = getColum(reader, "totaldescuentos");
                            data.totaldescuentoalimentos = getColum(reader, "totaldescuentoalimentos");
                            data.totaldescuentobebidas = getColum(reader, "totaldescuentobebidas");
                            data.totaldescuentootros = getColum(reader, "totaldescuentootros");
                            data.totalcortesias = getColum(reader, "totalcortesias");
                            data.totalcortesiaalimentos = getColum(reader, "totalcortesiaalimentos");
                            data.totalcortesiabebidas = getColum(reader, "totalcortesiabebidas");
                            data.totalcortesiaotros = getColum(reader, "totalcortesiaotros");
                            data.numerocuenta = getColum(reader, "numerocuenta");
                            data.impresiones = getColum(reader, "impresiones");
                            data.reabiertas = getColum(reader, "reabiertas");
                            data.subtotalsinimpuestos = getColum(reader, "subtotalsinimpuestos");
                            data.comentariodescuento = getColum(reader, "comentariodescuento");
                            data.usuariocancelo = getColum(reader, "usuariocancelo");
                            data.usuariodescuento = getColum(reader, "usuariodescuento");
                            data.usuarioapertura = getColum(reader, "usuarioapertura");
                            data.usuariopago = getColum(reader, "usuariopago");
                            data.comentariodescuento = getColum(reader, "comentariodescuento");
                            data.descuentocriterio = getColum(reader, "descuentocriterio");

                            // Each check triggers its own payment query, so a range with N checks
                            // runs N extra lookups while this reader is still open.
                            // The folio is read raw and parsed here rather than taken from
                            // data.folio, so a null or non-integer folio throws and ends the whole
                            // read through the catch below.
                            data.chequespagos = getChequesTmpPagos(int.Parse(reader["folio"].ToString()));

                            // A row is added only after its payment lookup has finished, so every
                            // check in the list carries its chequespagos member.
                            output.Add(data);

                        }
                    }
                    // The list goes back in the order the reader returned rows. The SQL has no
                    // ORDER BY, so callers should not rely on any sorting by date or folio.
                    return output;
                }
                catch (Exception ex)
                {

                    // Any failure, including one from a payment lookup, ends the read and is
                    // rethrown, so callers never take a partial list for a full one.
                    throw;
                }
                    
            }

        }
    }
}
