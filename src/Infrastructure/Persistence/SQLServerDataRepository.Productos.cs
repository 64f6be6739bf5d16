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
                            dynamic _d = new ExpandoObject();
                            // Convert.ToString yields an empty string for null, so a missing value
                            // reads as empty text, not null.
                            _d.idproducto = (Convert.ToString(getColum(reader, "idproducto")));
                            _d.descripcion = (Convert.ToString(getColum(reader, "descripcion")));
                            _d.idgrupo = (Convert.ToString(getColum(reader, "idgrupo")));
                            _d.nombrecorto = (Convert.ToString(getColum(reader, "nombrecorto")));
                            _d.comentario = (Convert.ToString(getColum(reader, "comentario")));
                            _d.idinsumospresentaciones = (Convert.ToString(getColum(reader, "idinsumospresentaciones")));
                            _d.descripcion_detalle = (Convert.ToString(getColum(reader, "descripcion_detalle")));
                            values.Add(_d);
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
