/*
 * Reads every row of the productos table through OleDb and returns each one as a dynamic
 * ExpandoObject, so callers get column values by property name without a typed model.
 * getProductosDetalle opens its own connection from the connectionString member shared by the
 * partial class, runs one query, and copies each row's columns through the getColum helper before
 * the connection closes. Nothing is cached between calls, so each call queries the database again.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one ExpandoObject per row of the productos table, each holding the columns read
        /// below under the same names. Any exception is rethrown, so a caller never takes a
        /// truncated list for a complete one, and an empty list means no rows.
        /// </summary>
        public List<ExpandoObject> getProductosDetalle()
        {
            // Created before the try and returned only once every row is read.
            List<ExpandoObject> Productos = new List<ExpandoObject>();

            try
            {
                // The using block disposes the connection when the block ends, whether the loop
                // finishes or a read throws, so no connection stays open after the method returns
                // or fails.
                using (OleDbConnection con = new OleDbConnection(connectionString))
                {
                    // The query selects all columns but the loop reads them by name, so the column
                    // order in the table doesn't matter. With no ORDER BY, the list follows
                    // whatever order the provider returns the rows in.
                    OleDbCommand comando = new OleDbCommand("select * from productos;", con);
                    // Open must come before ExecuteReader, which needs an open connection.
                    con.Open();
                    // The reader draws rows from the open connection, so every row is copied out
                    // inside the using block before the connection is disposed.
                    OleDbDataReader reader = comando.ExecuteReader();
                    // When the query yields no rows, this skips the loop and the method returns
                    // the empty list created above.
                    if (reader.HasRows)
                    {
                        // Read moves to the next row and returns false after the last one. For a
                        // table of three rows, the body runs three times and the list ends with
                        // three objects.
                        while (reader.Read())
                        {
                            // Assigning a member on a dynamic ExpandoObject creates that member at
                            // run time, so each assignment below adds one property named exactly
                            // as written. A caller that spells a name differently gets a runtime
                            // binder error rather than a compile error.
                            dynamic producto = new ExpandoObject();
                            // Each value comes from getColum, given the reader and a column name.
                            // The property name and the column name match for every field below,
                            // so renaming one without the other changes what callers see.
                            producto.idproducto = getColum(reader, "idproducto");
                            producto.idempresa = getColum(reader, "idempresa");
                            producto.precio = getColum(reader, "precio");
                            producto.impuesto1 = getColum(reader, "impuesto1");
                            producto.impuesto2 = getColum(reader, "impuesto2");
                            producto.impuesto3 = getColum(reader, "impuesto3");
                            producto.preciosinimpuestos = getColum(reader, "preciosinimpuestos");
                            producto.bloqueado = getColum(reader, "bloqueado");
                            producto.precioabierto = getColum(reader, "precioabierto");
                            producto.canjeablepuntos = getColum(reader, "canjeablepuntos");
                            producto.preciopuntos = getColum(reader, "preciopuntos");
                            producto.puntoscanje = getColum(reader, "puntoscanje");
                            producto.puntosextras = getColum(reader, "puntosextras");
                            // The weekday fields follow one pattern for each day from lunes to
                            // domingo: inicio, fin, a precio field and diasalida, with the
                            // matching aplica flags read further down.
                            producto.lunesinicio = getColum(reader, "lunesinicio");
                            producto.lunesfin = getColum(reader, "lunesfin");
                            producto.preciolunes = getColum(reader, "preciolunes");
                            producto.lunesdiasalida = getColum(reader, "lunesdiasalida");
                            producto.martesinicio = getColum(reader, "martesinicio");
                            producto.martesfin = getColum(reader, "martesfin");
                            producto.preciomartes = getColum(reader, "preciomartes");
                            producto.martesdiasalida = getColum(reader, "martesdiasalida");
                            producto.miercolesinicio = getColum(reader, "miercolesinicio");
                            producto.miercolesfin = getColum(reader, "miercolesfin");
                            producto.preciomiercoles = getColum(reader, "preciomiercoles");
                            producto.miercolesdiasalida = getColum(reader, "miercolesdiasalida");
                            producto.juevesinicio = getColum(reader, "juevesinicio");
                            producto.juevesfin = getColum(reader, "juevesfin");
                            producto.preciojueves = getColum(reader, "preciojueves");
                            producto.juevesdiasalida = getColum(reader, "juevesdiasalida");
                            producto.viernesinicio = getColum(reader, "viernesinicio");
                            producto.viernesfin = getColum(reader, "viernesfin");
                            producto.precioviernes = getColum(reader, "precioviernes");
                            producto.viernesdiasalida = getColum(reader, "viernesdiasalida");
                            producto.sabadoinicio = getColum(reader, "sabadoinicio");
                            producto.sabadofin = getColum(reader, "sabadofin");
                            producto.preciosabado = getColum(reader, "preciosabado");
                            producto.sabadodiasalida = getColum(reader, "sabadodiasalida");
                            producto.domingoinicio = getColum(reader, "domingoinicio");
                            producto.domingofin = getColum(reader, "domingofin");
                            producto.preciodomingo = getColum(reader, "preciodomingo");
                            producto.domingodiasalida = getColum(reader, "domingodiasalida");
                            producto.aplicalunes = getColum(reader, "aplicalunes");
                            producto.aplicamartes = getColum(reader, "aplicamartes");
                            producto.aplicamiercoles = getColum(reader, "aplicamiercoles");
                            producto.aplicajueves = getColum(reader, "aplicajueves");
                            producto.aplicaviernes = getColum(reader, "aplicaviernes");
                            producto.aplicasabado = getColum(reader, "aplicasabado");
                            producto.aplicadomingo = getColum(reader, "aplicadomingo");
                            producto.excentoimpuestos = getColum(reader, "excentoimpuestos");
                            producto.secuenciacompuesto = getColum(reader, "secuenciacompuesto");
                            producto.finalizarsecuenciacompuesto = getColum(reader, "finalizarsecuenciacompuesto");
                            producto.heredarmonitormodificadores = getColum(reader, "heredarmonitormodificadores");
                            producto.comisionvendedor = getColum(reader, "comisionvendedor");
                            producto.eliminarfiscal = getColum(reader, "eliminarfiscal");
                            producto.enviarproduccionsimodificador = getColum(reader, "enviarproduccionsimodificador");
                            producto.cargoadicional = getColum(reader, "cargoadicional");
                            producto.afectacomensales = getColum(reader, "afectacomensales");
                            producto.comensalesafectados = getColum(reader, "comensalesafectados");
                            producto.descargar = getColum(reader, "descargar");
                            producto.usarmultiplicadorprodcomp = getColum(reader, "usarmultiplicadorprodcomp");
                            producto.rentabilidadcedis = getColum(reader, "rentabilidadcedis");
                            producto.idarea = getColum(reader, "idarea");
                            producto.permitirprodcompenmodif = getColum(reader, "permitirprodcompenmodif");
                            producto.politicapuntos = getColum(reader, "politicapuntos");
                            producto.favorito = getColum(reader, "favorito");
                            producto.idunidad = getColum(reader, "idunidad");
                            producto.ocultarmitades = getColum(reader, "ocultarmitades");
                            producto.dev_impuestoimporte3 = getColum(reader, "dev_impuestoimporte3");
                            producto.impuestoimporte3 = getColum(reader, "impuestoimporte3");
                            producto.usa_imagen_monitor = getColum(reader, "usa_imagen_monitor");
                            producto.rutaimagen = getColum(reader, "rutaimagen");
                            producto.comisionprecio = getColum(reader, "comisionprecio");

                            // A new object is made for each row, so list entries don't share
                            // state. Because the object is added only after all its fields are
                            // set, each entry holds every property.
                            Productos.Add(producto);
                        }
                    }
                }
                // The return sits after the using block, so the connection is already disposed by
                // the time the filled list goes back to the caller.
                return Productos;
            }
            catch (Exception)
            {
                // The exception is rethrown; the partial list is discarded.
                throw;
            }
        }
    }
}
