/*
 * Two methods load whole tables over OLE DB into lists of ExpandoObject records, one record per
 * row, with member names fixed in code and each value fetched through getColum by column name.
 * Both build their connection from the shared connectionString field, open it for the one query
 * and close it when the using block ends. The calls are independent of each other and can run in
 * any order.
 */
using FSevice.Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;
using RestSharp;
using Newtonsoft.Json;
using System.Data.SqlClient;

namespace FService.Infrastructure.Persistence
{
  public partial  class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Reads every row of insumospresentacionesdetalle, one record per row and company pairing.
        /// Always returns a list and never null; it is empty when the table has no rows, and a
        /// failed read throws.
        /// </summary>
        public List<ExpandoObject> getInsumoPresentacionesDet()
        {

            // Created before the try so the same list is filled row by row and returned once the
            // reader is exhausted.
            List<ExpandoObject> list = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection connection = new OleDbConnection(this.connectionString))
                {
                    // There is no WHERE or ORDER BY, so every row is read and records appear in
                    // whatever order the provider returns them.
                    OleDbCommand command = new OleDbCommand("select * from insumospresentacionesdetalle;", connection);
                    connection.Open();
                    OleDbDataReader dataReader = command.ExecuteReader();
                    // With no rows the loop is skipped and the empty list from above is returned;
                    // Read would also return false straight away, so this check only short-cuts
                    // that case.
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            // A fresh ExpandoObject per row keeps list entries separate; members
                            // set through dynamic become its dictionary keys, so callers see
                            // exactly the names written below.
                            dynamic expObject = new ExpandoObject();
                            // Each row yields sixteen members, and each member's name matches the
                            // column string passed to getColum.
                            expObject.idinsumospresentaciones = this.getColum(dataReader, "idinsumospresentaciones");
                            expObject.idempresa = this.getColum(dataReader, "idempresa");
                            expObject.costo = this.getColum(dataReader, "costo");
                            expObject.costopromedio = this.getColum(dataReader, "costopromedio");
                            expObject.idproveedor = this.getColum(dataReader, "idproveedor");
                            expObject.impuesto1 = this.getColum(dataReader, "impuesto1");
                            expObject.impuesto2 = this.getColum(dataReader, "impuesto2");
                            expObject.impuesto3 = this.getColum(dataReader, "impuesto3");
                            expObject.indicadorimpuesto = this.getColum(dataReader, "indicadorimpuesto");
                            expObject.stockminimogeneral = this.getColum(dataReader, "stockminimogeneral");
                            expObject.stockmaximogeneral = this.getColum(dataReader, "stockmaximogeneral");
                            expObject.estatus = this.getColum(dataReader, "estatus");
                            expObject.descargar = this.getColum(dataReader, "descargar");
                            expObject.ubicacion = this.getColum(dataReader, "ubicacion");
                            expObject.usarbasculainv = this.getColum(dataReader, "usarbasculainv");
                            expObject.costoestandar = this.getColum(dataReader, "costoestandar");
                            list.Add(expObject);
                        }
                    }
                }
                // Reached only after the using block has closed the connection, so the list is
                // returned with no open handle left behind.
                return list;
            }
            catch (Exception ex)
            {
                // Any exception, whether from opening the connection, running the query or reading
                // a row, ends up here and is rethrown, so the caller never gets a shorter list in
                // place of an error.
                throw;
            }
        }
                                  
        /// <summary>
        /// Reads the insumospresentaciones table the same way as getInsumoPresentacionesDet, giving
        /// a new list per call with six members per record.
        /// </summary>
        public List<ExpandoObject> getInsumoPresentaiones()
        {
            List<ExpandoObject> list = new List<ExpandoObject>();
            try
            {
                using (OleDbConnection oleDbConnection = new OleDbConnection(this.connectionString))
                {
                    // Likewise unfiltered and unordered, so the whole table comes back on every
                    // call.
                    OleDbCommand oleDbCommand = new OleDbCommand("select * from insumospresentaciones;", oleDbConnection);
                    oleDbConnection.Open();
                    OleDbDataReader oleDbDataReader = oleDbCommand.ExecuteReader();
                    if (oleDbDataReader.HasRows)
                    {
                        while (oleDbDataReader.Read())
                        {
                            dynamic expObject = new ExpandoObject();
                            // Uses the same member name, idinsumospresentaciones, as the detail
                            // records built in getInsumoPresentacionesDet.
                            expObject.idinsumospresentaciones = this.getColum(oleDbDataReader, "idinsumospresentaciones");
                            expObject.idinsumo = this.getColum(oleDbDataReader, "idinsumo");
                            expObject.descripcion = this.getColum(oleDbDataReader, "descripcion");
                            expObject.idgruposi = this.getColum(oleDbDataReader, "idgruposi");
                            expObject.rendimiento = this.getColum(oleDbDataReader, "rendimiento");
                            expObject.unidad = this.getColum(oleDbDataReader, "unidad");
                            list.Add(expObject);
                        }
                    }                    
                }
                // Returns an empty list, not null, when the table has no rows.
                return list;
            }
            catch (Exception ex)
            {
                // As above, a failure partway through is rethrown rather than keeping the rows read
                // so far.
                throw;
            }
        }

        
    }
}
