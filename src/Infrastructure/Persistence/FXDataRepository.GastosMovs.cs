using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Data.OleDb;
using FSevice.Domain.Interfaces;
using Newtonsoft.Json;



namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository: IDataRepository
    {

        /// <summary>
        /// Returns one record per expense line of the folio, or an empty list when there are none.
        /// </summary>
        public List<ExpandoObject> getGastosMovs(int id)
        {
            List<ExpandoObject> consulta = new List<ExpandoObject>();
            // The using block closes the connection whether the read returns or throws.
            using (OleDbConnection conn = new OleDbConnection(this.connectionString))
            {
                try
                {
                    // Create new OleDbCommand object and select the expense movements of the folio.
                    OleDbCommand myCommand = new OleDbCommand("select * from gastosmovtos  where folio = ?;", conn);
                    // OleDb binds parameters by position, not by name, so the "?" label is ignored
                    // and the order of added parameters must match the placeholders.
                    myCommand.Parameters.AddWithValue("?", id);

                    // Open Connection.
                    conn.Open();

                    // Create OleDbDataReader to store data read from the command.
                    OleDbDataReader myReader = myCommand.ExecuteReader();

                    // If rows were returned, add them to the result.
                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            // A new record per row keeps list entries independent of each other.
                            dynamic dynamicObject = new ExpandoObject();

                            dynamicObject.idgasto = getColum(myReader, "idgasto");
                            dynamicObject.cantidad = getColum(myReader, "cantidad");
                            dynamicObject.descripcion = getColum(myReader, "descripcion");
                            dynamicObject.costo = getColum(myReader, "costo");
                            dynamicObject.descuento = getColum(myReader, "descuento");
                            dynamicObject.iva = getColum(myReader, "iva");
                            consulta.Add(dynamicObject);
                        }
                    }
                    return consulta;
                }
                // On any error, rethrow rather than return what was read so far.
                catch (Exception)
                {
                    // Callers never take a partial result for a complete one.
                    throw;
                }
            }
        }
        
    }
}
