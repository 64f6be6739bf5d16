using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using FSevice.Domain.Interfaces;
using FService.Domain.Utils;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {

        /// <summary>
        /// Returns one record per row of productos, each field converted to a string. On any
        /// failure the error is logged and rethrown, so an empty list means the table is empty.
        /// </summary>
        public List<ExpandoObject> getProductos()
        {
            // Created outside the try; the catch rethrows rather than returning the rows added
            // before the failure.
            List<ExpandoObject> values = new List<ExpandoObject>();
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = new SqlCommand("select * from productos;", conn);
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic producto = new ExpandoObject();
                            producto.idproducto = getColum(reader, "idproducto");
                            producto.descripcion = getColum(reader, "descripcion");
                            producto.idgrupo = getColum(reader, "idgrupo");
                            producto.nombrecorto = getColum(reader, "nombrecorto");
                            producto.comentario = getColum(reader, "comentario");
                            producto.idinsumospresentaciones = getColum(reader, "idinsumospresentaciones");
                            producto.descripcion_detalle = getColum(reader, "descripcion_detalle");
                            values.Add(producto);
                        }
                    }
                    conn.Close();
                }
                return values;
            }catch(Exception e)
            {
                // Only the exception message is logged.
                logs.Error("Exception en el repositorio : getProductos() - " + e.Message );
                throw;
            }
        }
    }

}
