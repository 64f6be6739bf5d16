/*
 * Loads the bills in a time window from SQL Server as dynamic objects. getCheques opens its own
 * connection, runs one parameterized query on cheques, and copies each row into an ExpandoObject
 * through the shared helpers getColum and getColumDate. It then attaches that bill's payment list
 * by calling getChequesPagos with the row's folio. connectionString and logs are state shared with
 * the rest of the partial class. The whole list is built in memory before it is returned, and any
 * failure reaches the caller as the original exception after being logged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{

    public partial class SQLServerDataRepository :FSevice.Domain.Interfaces.IDataRepository
    {
        /// <summary>
        /// Reads bills whose fecha lies strictly between ini and fin; rows exactly at either bound
        /// are excluded. On any error it logs and rethrows, so callers never take a partial list
        /// for a complete one.
        /// </summary>
        public List<ExpandoObject> getCheques(DateTime ini, DateTime fin) {
            // Filled row by row; when nothing matches, the caller gets this list empty rather than
            // null.
            List<ExpandoObject>  lista =  new List<ExpandoObject>();
            // The using block disposes the connection on every exit, including when the catch
            // rethrows, so a failed read does not leave it open.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    // The dates travel as typed parameters instead of being spliced into the SQL
                    // text; the two strict comparisons are what make both bounds exclusive.
                    SqlCommand command = new SqlCommand("select * from cheques where fecha > @from and fecha < @to ", connection)
                    {
                        Parameters = { { "@from", System.Data.SqlDbType.DateTime}}  
                    };
                    // Both parameters are typed SqlDbType.DateTime, whose range starts in the year
                    // 1753, so a value such as DateTime.MinValue fails when the command executes
                    // and ends up in the catch.
                    command.Parameters["@from"].Value = ini;
                    command.Parameters.Add("@to", System.Data.SqlDbType.DateTime);
                    command.Parameters["@to"].Value = fin;
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    // When HasRows is false the loop is skipped and the empty list is returned.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Each bill is a new ExpandoObject whose property names are exactly
                            // the names assigned below, so consumers must read them by these
                            // lowercase keys.
                            dynamic  myItem = new ExpandoObject();

                            myItem.folio = getColum(reader, "folio");
                            myItem.numcheque = getColum(reader, "numcheque"); 
                            // fecha and cierre are the only columns read through getColumDate;
                            // every other column goes through getColum.
                            myItem.fecha = getColumDate(reader, "fecha");
                            myItem.cierre = getColumDate(reader, "cierre");
                            myItem.mesa = getColum(reader, "mesa");
                            myItem.nopersonas = getColum(reader, "nopersonas");

                            myItem.idmesero = getColum(reader, "idmesero");
                            myItem.pagado = getColum(reader, "pagado");
                            myItem.cancelado = getColum(reader, "cancelado");
                            myItem.impreso = getColum(reader, "impreso");
                            myItem.cambio = getColum(reader, "cambio");
                            myItem.descuento = getColum(reader, "descuento");

                            myItem.idarearestaurant = getColum(reader, "idarearestaurant");
                            myItem.tipodeservicio = getColum(reader, "tipodeservicio");
                            myItem.idturno = getColum(reader, "idturno");
                            myItem.estacion = getColum(reader, "estacion");
                            myItem.idtipodescuento = getColum(reader, "idtipodescuento");
                            myItem.propinapagada = getColum(reader, "propinapagada");


                            myItem.subtotal = getColum(reader, "subtotal");
                            myItem.total = getColum(reader, "total");
                            myItem.descuentoimporte = getColum(reader, "descuentoimporte");

                            //************************** columnas con información de Suma de formas de Pago ***************************

                            myItem.efectivo = getColum(reader, "efectivo");
                            myItem.tarjeta = getColum(reader, "tarjeta");
                            myItem.vales = getColum(reader, "vales");
                            myItem.otros = getColum(reader, "otros");
                            myItem.propina = getColum(reader, "propina");
                            myItem.propinatarjeta = getColum(reader, "propinatarjeta");

                            //************************** columnas con  la información de las Suma de ALimentos,Bebudas y Otros ********************

                            myItem.totalalimentos = getColum(reader, "totalalimentos");
                            myItem.totalbebidas = getColum(reader, "totalbebidas");
                            myItem.totalotros = getColum(reader, "totalotros");

                            //************************ columnas con la sumatoria de los descuentos  por familew alimentos,bebidas y otros ************

                            myItem.totaldescuentos = getColum(reader, "totaldescuentos");
                            myItem.totaldescuentoalimentos = getColum(reader, "totaldescuentoalimentos");
                            myItem.totaldescuentobebidas = getColum(reader, "totaldescuentobebidas");
                            myItem.totaldescuentootros = getColum(reader, "totaldescuentootros");

                            //************************ columnas con la sumatoria de los cortesias por families alimentos,bebidas y otros *************

                            myItem.totalcortesias = getColum(reader, "totalcortesias");
                            myItem.totalcortesiaalimentos = getColum(reader, "totalcortesiaalimentos");
                            myItem.totalcortesiabebidas = getColum(reader, "totalcortesiabebidas");
                            myItem.totalcortesiaotros = getColum(reader, "totalcortesiaotros");

                            //************************* varias Columnas **********************

                            myItem.numerocuenta = getColum(reader, "numerocuenta");
                            myItem.impresiones = getColum(reader, "impresiones");
                            myItem.reabiertas = getColum(reader, "reabiertas");
                            myItem.subtotalsinimpuestos = getColum(reader, "subtotalsinimpuestos");
                            myItem.comentariodescuento = getColum(reader, "comentariodescuento");
                            myItem.usuariocancelo = getColum(reader, "usuariocancelo");
                            myItem.usuariodescuento = getColum(reader, "usuariodescuento");
                            myItem.usuarioapertura = getColum(reader, "usuarioapertura");
                            myItem.usuariopago = getColum(reader, "usuariopago");
                            myItem.comentariodescuento = getColum(reader, "comentariodescuento");
                            myItem.descuentocriterio = getColum(reader, "descuentocriterio");

                            //************************ obtiene y añade la lista de formas de pago que tuvo la cuenta*********************

                            myItem.chequespagos = getChequesPagos(int.Parse(reader["folio"].ToString()));

                            lista.Add(myItem);
                        }
                    }
                    // Releases the connection before the list is returned on the success path; the
                    // using block covers the exception path.
                    connection.Close();
                    return lista;
                }
                catch (Exception e)
                {
                    // Only the message text is logged. The bare throw that follows keeps the
                    // original exception and its stack trace for the caller.
                    logs.Error("Exception en el repositorio : getCheques() - " + e.Message);
                    throw;
                }
            }
        }
    }
}
