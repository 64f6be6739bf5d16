using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;
using Newtonsoft.Json;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one expando per gastosmovtos row whose idgasto matches id, holding only six
        /// columns. Never returns null: no match gives an empty list, and a failure is logged and
        /// rethrown.
        /// </summary>
        public System.Collections.Generic.List<ExpandoObject> getGastosMovs(int id)
        {
            List<ExpandoObject> gastos = new List<ExpandoObject>();
            using (SqlConnection connection = new SqlConnection(this.connectionString))
            {
                try
                {
                    SqlCommand cmd = new SqlCommand("select * from gastosmovtos " +
                        " where idgasto = @idgasto;", connection);
                    // Parameterized, so id is never spliced into the SQL text.
                    cmd.Parameters.AddWithValue("@idgasto", id);
                    connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic gasto = new ExpandoObject();
                            // Values come from getColum as read, so callers must handle each
                            // member's runtime type.
                            gasto.idgasto = getColum(reader, "idgasto");
                            gasto.cantidad = getColum(reader, "cantidad");
                            gasto.descripcion = getColum(reader, "descripcion");
                            gasto.costo = getColum(reader, "costo");
                            gasto.descuento = getColum(reader, "descuento");
                            gasto.iva = getColum(reader, "iva");

                            gastos.Add(gasto);
                        }
                    }
                    connection.Close();
                    return gastos;
                }
                catch (Exception e)
                {
                    logs.Error("Exception en el repositorio : getGastosMovs() - " + e.Message);
                    // The error is logged and rethrown, so callers never take a partial list for a
                    // complete one.
                    throw;
                }
            }
        }
    }
}
