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
        /// Returns one record per payment row whose folio equals id, each with the same nine
        /// columns; an id with no payments gives an empty list.
        /// </summary>
        public List<ExpandoObject> getChequesPagos(int id)
        {
            List<ExpandoObject> listado = new List<ExpandoObject>();
            using (OleDbConnection conexio2 = new OleDbConnection(connectionString))
            {
                try
                {
                    conexio2.Open();
                    OleDbCommand oleDbCommand = new OleDbCommand("select * from chequespagos where folio=" + id + ";", conexio2);
                    OleDbDataReader reader2 = oleDbCommand.ExecuteReader();
                    // With no matching rows the loop is skipped and the list stays empty.
                    if (reader2.HasRows)
                    {
                        while (reader2.Read())
                        {
                            // ExpandoObject lets each column become a named member at runtime, so
                            // callers read the values through dynamic access.
                            dynamic element = new ExpandoObject();
                            element.folio = getColum(reader2, "folio");
                            element.idformadepago = getColum(reader2, "idformadepago");
                            element.importe = getColum(reader2, "importe");
                            element.propina = getColum(reader2, "propina");
                            element.tipodecambio = getColum(reader2, "tipodecambio");
                            element.referencia = getColum(reader2, "referencia");
                            element.idturno_cierre = getColum(reader2, "idturno_cierre");
                            element.procesado = getColum(reader2, "procesado");
                            element.sistema_envio = getColum(reader2, "sistema_envio");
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
