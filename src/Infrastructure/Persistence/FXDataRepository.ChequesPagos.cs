/*
 * Reads the payment rows stored for one check folio from an OLE DB source and returns each row as
 * a dynamic object with nine named fields. The connection is opened and disposed within the single
 * call, so no state is kept between calls.
 */
using System;
using System.Data.OleDb;
using FSevice.Domain.Interfaces;
using System.Collections.Generic;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {

        /// <summary>
        /// Returns an empty list, not null, when the folio has no rows.
        /// </summary>
        public List<ExpandoObject> getChequesPagos(int id)
        {
            List<ExpandoObject> listado = new List<ExpandoObject>();
            // The using block disposes the connection both on a normal return and when the catch
            // rethrows.
            using (OleDbConnection conexion = new OleDbConnection(connectionString))
            {
                try
                {
                    conexion.Open();
                    // The int id becomes its decimal text in the filter; for example, id 42 gives
                    // where folio=42.
                    OleDbCommand oleDbCommand = new OleDbCommand("select * from chequespagos where folio=" + id + ";", conexion);
                    OleDbDataReader reader = oleDbCommand.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Each row gets its own ExpandoObject, so list elements never share
                            // fields.
                            dynamic element = new ExpandoObject();
                            element.folio = getColum(reader, "folio");
                            element.idformadepago = getColum(reader, "idformadepago");
                            element.importe = getColum(reader, "importe");
                            element.propina = getColum(reader, "propina");
                            element.tipodecambio = getColum(reader, "tipodecambio");
                            element.referencia = getColum(reader, "referencia");
                            element.idturno_cierre = getColum(reader, "idturno_cierre");
                            element.procesado = getColum(reader, "procesado");
                            element.sistema_envio = getColum(reader, "sistema_envio");
                            listado.Add(element);
                        }
                    }
                    return listado;
                }
                catch (Exception)
                {
                    // Any failure while opening, querying or reading ends here and is rethrown, so
                    // the caller never takes an error for a check with no payments.
                    throw;
                }
            }
        }
    }
}
