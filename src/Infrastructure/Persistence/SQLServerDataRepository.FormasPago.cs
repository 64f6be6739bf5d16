/*
 * Reads every row of the formasdepago table and returns each row as an ExpandoObject whose
 * properties are filled one per listed column through getColum. The connection string comes from
 * the connectionString member shared across the partial SQLServerDataRepository, and errors go to
 * its logs member before being rethrown. Callers get a list of dynamic objects, which is empty
 * when the table has no rows.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Each property is read dynamically by callers, so a misspelled or renamed property name
        /// fails only at run time, not at compile time.
        /// </summary>
        public List<ExpandoObject> getFormasPago()
        {
            // The list is created outside the try block; the catch rethrows, so this method never
            // returns null or a partial list.
            List<ExpandoObject> fp = new List<ExpandoObject>();
            try
            {
                // The using block disposes the connection on both the return path and the
                // exception path, so the rethrow below does not leave it open.
                using (SqlConnection cn = new SqlConnection(connectionString))
                {
                    // The query has no parameters and no filter, so every row is returned,
                    // including those whose visible column is off; any filtering is left to
                    // callers.
                    SqlCommand cmd = new SqlCommand("select * from formasdepago;", cn);
                    cn.Open();

                    var SQLReader = cmd.ExecuteReader();
                    // With no rows the loop is skipped and the empty list created above is
                    // returned.
                    if (SQLReader.HasRows)
                    {
                        while (SQLReader.Read())
                        {
                            // A new object is created per row; reusing one would make every list
                            // entry the same instance holding the last row's values.
                            dynamic eo = new ExpandoObject();
                            eo.idformadepago = getColum(SQLReader, "idformadepago");
                            eo.descripcion = getColum(SQLReader, "descripcion");
                            eo.tipo = getColum(SQLReader, "tipo");
                            eo.tipodecambio = getColum(SQLReader, "tipodecambio");
                            eo.solicitareferencia = getColum(SQLReader, "solicitareferencia");
                            eo.prioridadboton = getColum(SQLReader, "prioridadboton");
                            eo.cuentacontableimporte = getColum(SQLReader, "cuentacontableimporte");
                            eo.cuentacontablecomision = getColum(SQLReader, "cuentacontablecomision");
                            eo.cuentacontableivacomision = getColum(SQLReader, "cuentacontableivacomision");
                            eo.comision = getColum(SQLReader, "comision");
                            eo.visible = getColum(SQLReader, "visible");
                            eo.aceptapropina = getColum(SQLReader, "aceptapropina");
                            eo.subtipo = getColum(SQLReader, "subtipo");
                            eo.prefijo1 = getColum(SQLReader, "prefijo1");
                            eo.prefijo2 = getColum(SQLReader, "prefijo2");
                            eo.codigodeprefijoconsulta = getColum(SQLReader, "codigodeprefijoconsulta");
                            eo.codigodeprefijoacumred = getColum(SQLReader, "codigodeprefijoacumred");
                            eo.generapuntos = getColum(SQLReader, "generapuntos");
                            eo.formatoimpresion = getColum(SQLReader, "formatoimpresion");
                            eo.idfpagofiscal = getColum(SQLReader, "idfpagofiscal");
                            eo.pagoenlinea = getColum(SQLReader, "pagoenlinea");
                            eo.tipotarjeta = getColum(SQLReader, "tipotarjeta");
                            eo.imagen = getColum(SQLReader, "imagen");
                            eo.nofacturable = getColum(SQLReader, "nofacturable");
                            // Property and column names differ here: the column comisionreporte is
                            // exposed as comisionreporte1, next to comisionreporte2.
                            eo.comisionreporte1 = getColum(SQLReader, "comisionreporte");
                            eo.comisionreporte2 = getColum(SQLReader, "comisionreporte2");
                            eo.tipoTarjetaBancaria = getColum(SQLReader, "tipoTarjetaBancaria");
                            eo.idtipodescuento = getColum(SQLReader, "idtipodescuento");
                            eo.idformapago_SAT = getColum(SQLReader, "idformapago_SAT");
                            eo.servicecode = getColum(SQLReader, "servicecode");
                            eo.leerbrazalete = getColum(SQLReader, "leerbrazalete");
                            eo.cargohabitacion_eg = getColum(SQLReader, "cargohabitacion_eg");

                            fp.Add(eo);
                        }
                    }
                    // Close runs before the return, and disposing the connection at the end of the
                    // using block would also close it.
                    cn.Close();
                    return fp;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, and the bare throw that follows keeps the original
                // stack trace for the caller.
                logs.Error("Exception en el repositorio : getFormasPago() - " + ex.Message);
                // The message is logged and the exception rethrown, so after an error the caller
                // gets no partial or empty result that looks like a successful read.
                throw;
            }
        }
    }
}
