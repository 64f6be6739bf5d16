/*
 * Reads the temporary cheque payment rows for one folio from SQL Server and returns them as
 * dynamic objects, relying on the connectionString, logs and getColum members that this partial
 * repository class shares.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FService.Domain.Entities;
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository :IDataRepository
    {
        /// <summary>
        /// Returns one ExpandoObject per tempchequespagos row whose folio equals id, or an empty
        /// list when none match; a database error is logged and rethrown.
        /// </summary>
        public List<System.Dynamic.ExpandoObject> getChequesTmpPagos(int id)
        {
            // The list is created before the query, so a folio with no rows yields an empty list
            // rather than null.
            List<System.Dynamic.ExpandoObject> pagos = new List<System.Dynamic.ExpandoObject>();
            // The using block disposes the connection on every exit, including the rethrow.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    // The id is written into the SQL text itself, so id 15 gives: select * from
                    // tempchequespagos where folio=15;
                    SqlCommand comando = new SqlCommand("select * from tempchequespagos where folio=" + id + ";", connection);
                    connection.Open();
                    SqlDataReader reader1 = comando.ExecuteReader();
                    if (reader1.HasRows)
                    {
                        while (reader1.Read())
                        {
                            // Each row gets a fresh object whose property names copy the column
                            // names, so callers read values such as result.importe.
                            dynamic result = new System.Dynamic.ExpandoObject();
                            // Only these nine columns are copied; any other column that select *
                            // returns is dropped.
                            result.folio = getColum(reader1, "folio");
                            result.idformadepago = getColum(reader1, "idformadepago");
                            result.importe = getColum(reader1, "importe");
                            result.propina = getColum(reader1, "propina");
                            result.tipodecambio = getColum(reader1, "tipodecambio");
                            result.referencia = getColum(reader1, "referencia");
                            result.idturno_cierre = getColum(reader1, "idturno_cierre");
                            result.procesado = getColum(reader1, "procesado");
                            result.sistema_envio = getColum(reader1, "sistema_envio");
                            pagos.Add(result);
                        }                        
                    }
                    // This runs only on success; on failure the using block closes the connection.
                    connection.Close();
                    return pagos;
                }
                catch (Exception ex)
                {
                    // Only the message is logged; throw then rethrows the original exception with
                    // its stack trace.
                    logs.Error("Exception en el repositorio :  - " + ex.Message);
                    // Rows read before the failure are not returned.
                    throw;
                }
            }
        }
    }        
}
