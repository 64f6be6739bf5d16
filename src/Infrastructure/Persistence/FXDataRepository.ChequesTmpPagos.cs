using System;
using System.Data.OleDb;
using System.Dynamic;
using System.Collections.Generic;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        // Método para obtener la lista de registros de tempchequespagos
        public List<ExpandoObject> getChequesTmpPagos(int id)
        {
            // Created before the try; a ticket without rows yields an empty list, never null, and a
            // failure is rethrown.
            List<ExpandoObject> query = new List<ExpandoObject>();
            using (OleDbConnection conn = new OleDbConnection(this.connectionString))
            {
                try
                {
                    conn.Open();
                    // The folio is concatenated into the SQL text; since id is an int it can only
                    // add digits and a minus sign.
                    OleDbCommand cmd = new OleDbCommand("select * from tempchequespagos where folio=" + id + ";", conn);

                    OleDbDataReader resultSet = cmd.ExecuteReader();
                    if (resultSet.HasRows)
                    {
                        while (resultSet.Read())
                        {
                            // Each row becomes an ExpandoObject, so callers read these nine fields
                            // by name at run time.
                            dynamic data = new ExpandoObject();
                            data.folio = this.getColum(resultSet, "folio");
                            data.idformadepago = this.getColum(resultSet, "idformadepago");
                            data.importe = this.getColum(resultSet, "importe");
                            data.propina = this.getColum(resultSet, "propina");
                            data.tipodecambio = this.getColum(resultSet, "tipodecambio");
                            data.referencia = this.getColum(resultSet, "referencia");
                            data.idturno_cierre = this.getColum(resultSet, "idturno_cierre");
                            data.procesado = this.getColum(resultSet, "procesado");
                            data.sistema_envio = this.getColum(resultSet, "sistema_envio");
                            query.Add(data);
                        }
                    }
                    return query;
                }
                catch (Exception)
                {
                    // Any failure, whether opening, querying or reading a column, ends the loop
                    // early and is rethrown, so the caller never gets an incomplete list.
                    throw;
                }
            }
        }
    }
}
