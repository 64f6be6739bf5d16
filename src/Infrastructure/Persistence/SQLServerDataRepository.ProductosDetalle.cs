/*
 * Loads the whole productos table from SQL Server into a list of dynamic objects, one per row. The
 * method opens a connection from the class's connectionString field and runs a single select. It
 * copies a fixed set of named columns from each row into an ExpandoObject through the class's
 * getColum helper. Failures are written to the class's logs field before being passed on to the
 * caller.
 */
namespace FService.Infrastructure.Persistence
{
    using FSevice.Domain.Interfaces;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Dynamic;
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Reads every row of productos into one ExpandoObject per row, keyed by the column names
        /// read below. Errors are logged and rethrown to the caller, so an empty list means no
        /// products.
        /// </summary>
        public List<System.Dynamic.ExpandoObject> getProductosDetalle()
        {
            // Created before the try; the catch rethrows, so the caller gets no partial list and
            // never null.
            List<System.Dynamic.ExpandoObject> lista = new List<System.Dynamic.ExpandoObject>();
            // The try covers opening the connection, running the query and mapping the rows, so a
            // failure in any of these steps reaches the catch below.
            try
            {
                // The using disposes the connection when the block ends, even when a read or
                // mapping step throws, so the connection is released on the error path too; the
                // Close call below runs only on success.
                using (SqlConnection sqlCon = new SqlConnection(connectionString))
                {

                        // select * returns every column, but values are taken by name below.
                        // Column order in the table does not affect the mapping, and columns not
                        // named below are ignored.
                        SqlCommand sqlComm = new SqlCommand("select * from productos;", sqlCon);

                        sqlCon.Open();
                        // The reader moves forward only, so the list is built in this single pass
                        // over the rows.
                        SqlDataReader rd = sqlComm.ExecuteReader();
                        // When the query returns no rows nothing is added, and the empty list
                        // created above is returned.
                        if (rd.HasRows)
                        {
                            while (rd.Read())
                            {
                                // A new object is needed for each row; reusing one would make
                                // every list entry the same object, holding the last row's values.
                                dynamic prod = new System.Dynamic.ExpandoObject();
                                // Each assignment adds a member named exactly as written, and each
                                // name matches its column name one for one. Consumers of the
                                // dynamic object must use these same lowercase names, and keys
                                // appear in this assignment order when the object is read as
                                // IDictionary<string, object>.
                                prod.idproducto = getColum(rd, "idproducto");
                                prod.idempresa = getColum(rd, "idempresa");
                                prod.precio = getColum(rd, "precio");
                                prod.impuesto1 = getColum(rd, "impuesto1");
                                prod.impuesto2 = getColum(rd, "impuesto2");
                                prod.impuesto3 = getColum(rd, "impuesto3");
                                prod.preciosinimpuestos = getColum(rd, "preciosinimpuestos");
                                prod.bloqueado = getColum(rd, "bloqueado");
                                prod.precioabierto = getColum(rd, "precioabierto");
                                prod.canjeablepuntos = getColum(rd, "canjeablepuntos");
                                prod.preciopuntos = getColum(rd, "preciopuntos");
                                prod.puntoscanje = getColum(rd, "puntoscanje");
                                prod.puntosextras = getColum(rd, "puntosextras");
                                // The weekday columns repeat a four-part group of inicio, fin,
                                // precio and diasalida for each day, lunes through domingo, and
                                // are read in that order.
                                prod.lunesinicio = getColum(rd, "lunesinicio");
                                prod.lunesfin = getColum(rd, "lunesfin");
                                prod.preciolunes = getColum(rd, "preciolunes");
                                prod.lunesdiasalida = getColum(rd, "lunesdiasalida");
                                prod.martesinicio = getColum(rd, "martesinicio");
                                prod.martesfin = getColum(rd, "martesfin");
                                prod.preciomartes = getColum(rd, "preciomartes");
                                prod.martesdiasalida = getColum(rd, "martesdiasalida");
                                prod.miercolesinicio = getColum(rd, "miercolesinicio");
                                prod.miercolesfin = getColum(rd, "miercolesfin");
                                prod.preciomiercoles = getColum(rd, "preciomiercoles");
                                prod.miercolesdiasalida = getColum(rd, "miercolesdiasalida");
                                prod.juevesinicio = getColum(rd, "juevesinicio");
                                prod.juevesfin = getColum(rd, "juevesfin");
                                prod.preciojueves = getColum(rd, "preciojueves");
                                prod.juevesdiasalida = getColum(rd, "juevesdiasalida");
                                prod.viernesinicio = getColum(rd, "viernesinicio");
                                prod.viernesfin = getColum(rd, "viernesfin");
                                prod.precioviernes = getColum(rd, "precioviernes");
                                prod.viernesdiasalida = getColum(rd, "viernesdiasalida");
                                prod.sabadoinicio = getColum(rd, "sabadoinicio");
                                prod.sabadofin = getColum(rd, "sabadofin");
                                prod.preciosabado = getColum(rd, "preciosabado");
                                prod.sabadodiasalida = getColum(rd, "sabadodiasalida");
                                prod.domingoinicio = getColum(rd, "domingoinicio");
                                prod.domingofin = getColum(rd, "domingofin");
                                prod.preciodomingo = getColum(rd, "preciodomingo");
                                prod.domingodiasalida = getColum(rd, "domingodiasalida");
                                // One aplica column per weekday follows, in the same
                                // lunes-to-domingo order as the groups above.
                                prod.aplicalunes = getColum(rd, "aplicalunes");
                                prod.aplicamartes = getColum(rd, "aplicamartes");
                                prod.aplicamiercoles = getColum(rd, "aplicamiercoles");
                                prod.aplicajueves = getColum(rd, "aplicajueves");
                                prod.aplicaviernes = getColum(rd, "aplicaviernes");
                                prod.aplicasabado = getColum(rd, "aplicasabado");
                                prod.aplicadomingo = getColum(rd, "aplicadomingo");
                                prod.excentoimpuestos = getColum(rd, "excentoimpuestos");
                                prod.secuenciacompuesto = getColum(rd, "secuenciacompuesto");
                                prod.finalizarsecuenciacompuesto = getColum(rd, "finalizarsecuenciacompuesto");
                                prod.heredarmonitormodificadores = getColum(rd, "heredarmonitormodificadores");
                                prod.comisionvendedor = getColum(rd, "comisionvendedor");
                                prod.eliminarfiscal = getColum(rd, "eliminarfiscal");
                                prod.enviarproduccionsimodificador = getColum(rd, "enviarproduccionsimodificador");
                                prod.cargoadicional = getColum(rd, "cargoadicional");
                                prod.afectacomensales = getColum(rd, "afectacomensales");
                                prod.comensalesafectados = getColum(rd, "comensalesafectados");
                                prod.descargar = getColum(rd, "descargar");
                                prod.usarmultiplicadorprodcomp = getColum(rd, "usarmultiplicadorprodcomp");
                                prod.rentabilidadcedis = getColum(rd, "rentabilidadcedis");
                                prod.idarea = getColum(rd, "idarea");
                                prod.permitirprodcompenmodif = getColum(rd, "permitirprodcompenmodif");
                                prod.politicapuntos = getColum(rd, "politicapuntos");
                                prod.favorito = getColum(rd, "favorito");
                                prod.idunidad = getColum(rd, "idunidad");
                                prod.ocultarmitades = getColum(rd, "ocultarmitades");
                                prod.dev_impuestoimporte3 = getColum(rd, "dev_impuestoimporte3");
                                prod.impuestoimporte3 = getColum(rd, "impuestoimporte3");
                                prod.usa_imagen_monitor = getColum(rd, "usa_imagen_monitor");
                                prod.rutaimagen = getColum(rd, "rutaimagen");
                                prod.comisionprecio = getColum(rd, "comisionprecio");
                                // A row is added only after all its columns are read, so a
                                // getColum failure partway through a row never adds a half-filled
                                // object.
                                lista.Add(prod);
                            }
                        }
                        // Close runs only when every row was read without error; on an exception,
                        // the using block's dispose releases the connection instead.
                        sqlCon.Close();
                      
                }
                // The return follows the using block, so the connection is already disposed by the
                // time the caller receives the list.
                return lista;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not its type or stack trace.
                logs.Error("Exception en el repositorio : getProductosDetalle() - " + ex.Message);
                // A bare throw rethrows the same exception with its original stack trace. Callers
                // therefore see the SqlException or other original type rather than a wrapper.
                throw;
            }
        }
    }
}
