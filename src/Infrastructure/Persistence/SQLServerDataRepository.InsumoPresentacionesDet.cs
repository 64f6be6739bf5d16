/*
 * Loads the insumospresentacionesdetalle table into a list of dynamic ExpandoObject rows for this
 * SQL Server repository. The method opens its own connection from the shared connectionString and
 * reads the rows with one command. It copies sixteen named columns per row through the class's
 * getColum helper. Failures are written to the shared logs instance before the exception leaves
 * the method.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Reads every row of insumospresentacionesdetalle with no filter, one ExpandoObject per
        /// row. On failure it logs and rethrows, so a partial list is never taken for a full one.
        /// </summary>
        public List<ExpandoObject> getInsumoPresentacionesDet()
        {
            // Created before the try; the catch block rethrows rather than returning what was read
            // before the error.
            List<ExpandoObject> presentaciones = new List<ExpandoObject>();
            try
            {
                // The using block disposes the connection when the read fails as well as when it
                // succeeds.
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    string consulta = "select * from insumospresentacionesdetalle;";
                    var cmd = new SqlCommand(consulta, conn);
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // When the table is empty, the loop is skipped and an empty list is returned,
                    // not null.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // A fresh object per row keeps list entries independent; reusing one
                            // object would leave every entry holding the last row's values.
                            dynamic ePresentacion = new ExpandoObject();
                            // The query selects every column, but only these sixteen are copied;
                            // each value is whatever getColum returns for that column name.
                            ePresentacion.idinsumospresentaciones = getColum(reader, "idinsumospresentaciones");
                            ePresentacion.idempresa = getColum(reader, "idempresa");
                            ePresentacion.costo = getColum(reader, "costo");
                            ePresentacion.costopromedio = getColum(reader, "costopromedio");
                            ePresentacion.idproveedor = getColum(reader, "idproveedor");
                            ePresentacion.impuesto1 = getColum(reader, "impuesto1");
                            ePresentacion.impuesto2 = getColum(reader, "impuesto2");
                            ePresentacion.impuesto3 = getColum(reader, "impuesto3");
                            ePresentacion.indicadorimpuesto = getColum(reader, "indicadorimpuesto");
                            ePresentacion.stockminimogeneral = getColum(reader, "stockminimogeneral");
                            ePresentacion.stockmaximogeneral = getColum(reader, "stockmaximogeneral");
                            ePresentacion.estatus = getColum(reader, "estatus");
                            ePresentacion.descargar = getColum(reader, "descargar");
                            ePresentacion.ubicacion = getColum(reader, "ubicacion");
                            ePresentacion.usarbasculainv = getColum(reader, "usarbasculainv");
                            ePresentacion.costoestandar = getColum(reader, "costoestandar");
                            presentaciones.Add(ePresentacion);
                        }
                    }
                    // This runs only on success; the using block still closes the connection when
                    // an exception skips this line.
                    conn.Close();
                }
                return presentaciones;
            }
            catch (Exception e)
            {
                // Only the message is logged; the exception is rethrown.
                logs.Error($"Exception en el repositorio : getInsumoPresentacionesDet() - {e.Message}");
                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }


    }
}
