/*
 * Loads two SQL Server tables into lists of ExpandoObject, one object per row, with property names
 * that match the column names. Both methods build a connection from the shared connectionString
 * field, run a select * query and walk the reader row by row, copying the chosen columns through
 * getColum. On failure they write the message to the shared logs field and rethrow.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using FService.Domain.Utils;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Reads every row of insumospresentaciones into a list of dynamic records. On any
        /// failure it logs the message and rethrows, so an empty list means no rows.
        /// </summary>
        public List<ExpandoObject> getInsumoPresentaiones()
        {
            // Created before the try; the catch rethrows rather than returning what was collected
            // before the failure.
            List<ExpandoObject> response = new List<ExpandoObject>();
            try
            {
                // The using disposes the connection even when opening, reading or getColum throws,
                // so a failure does not leave it open.
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    SqlCommand command = new SqlCommand("select * from insumospresentaciones;", connection);
                    connection.Open();
                    SqlDataReader rows = command.ExecuteReader();
                    
                    // When the table is empty the loop is skipped and an empty list is returned.
                    if (rows.HasRows)
                    {
                        while (rows.Read())
                        {
                             // Each row gets a new ExpandoObject. Callers read its columns as
                             // dynamic members, for example row.rendimiento.
                             dynamic row = new System.Dynamic.ExpandoObject();
                             // select * returns every column, but only these six are copied, so
                             // any other column is dropped.
                             row.idinsumospresentaciones = getColum(rows, "idinsumospresentaciones");
                             row.idinsumo = getColum(rows, "idinsumo");
                             row.descripcion = getColum(rows, "descripcion");
                             row.idgruposi = getColum(rows, "idgruposi");
                             row.rendimiento = getColum(rows, "rendimiento");
                             row.unidad = getColum(rows, "unidad");
                             response.Add(row);
                        }
                    }
                    connection.Close();
                }
                return response;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getInsumoPresentaiones() - " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads every row of insumos, including the preparation timing columns. Like the method
        /// above, it logs failures and rethrows instead of returning the partial list.
        /// </summary>
        public List<ExpandoObject> getInsumos()
        {
            List<ExpandoObject> response = new List<ExpandoObject>();
            // Here the try sits inside the using. The catch logs and rethrows first, and then the
            // using disposes the connection.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    SqlCommand command = new SqlCommand("select * from insumos;", connection);
                    connection.Open();
                    SqlDataReader rows = command.ExecuteReader();


                    if (rows.HasRows)
                    {
                        while (rows.Read())
                        {
                            dynamic row = new System.Dynamic.ExpandoObject();
                            // This table maps eight columns, two more than the presentation rows.
                            row.idinsumo = getColum(rows, "idinsumo");
                            row.descripcion = getColum(rows, "descripcion");
                            row.idgruposi = getColum(rows, "idgruposi");
                            row.unidad = getColum(rows, "unidad");
                            row.elaborado = getColum(rows, "elaborado");
                            row.rendimientoelaborado = getColum(rows, "rendimientoelaborado");
                            row.minutosalerta = getColum(rows, "minutosalerta");
                            row.minutospreparacion = getColum(rows, "minutospreparacion");
                            response.Add(row);

                        }
                    }
                    connection.Close();
                    // Returning inside the using still disposes the connection after the list is
                    // handed back.
                    return response;
                }
                catch (Exception e)
                {
                    // Only e.Message is logged, but the bare throw keeps the original exception
                    // and stack trace for the caller.
                    logs.Error("Exception en el repositorio : getInsumos() - " + e.Message);
                    throw;
                }
            }

        }

    }
}
