using RestSharp;
using FSevice.Domain.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Dynamic;

namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Recupera el listado de productos
        /// </summary>
        /// <returns>Lista de productos dinámicos</returns>
        public List<ExpandoObject> getProductos()
        {
            // Created before the try. A failure is rethrown, so callers never get a partial list in
            // place of an error; an empty table gives an empty list, never null.
            List<ExpandoObject> productos = new List<ExpandoObject>();
            try
            { 
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    OleDbCommand command = new OleDbCommand("select * from productos;", conn);
                    conn.Open();
                    OleDbDataReader datos = command.ExecuteReader();

                    if (datos.HasRows)
                    {
                        while (datos.Read())
                        {
                            dynamic producto = new ExpandoObject();

                            // Every product gets the same seven members whatever the table holds;
                            // getColum decides what a missing or null column yields.
                            producto.idproducto = getColum(datos, "idproducto");
                            producto.descripcion = getColum(datos, "descripcion");
                            producto.idgrupo = getColum(datos, "idgrupo");
                            producto.nombrecorto = getColum(datos,"nombrecorto");
                            producto.comentario = getColum(datos, "comentario");
                            producto.idinsumospresentaciones = getColum(datos, "idinsumospresentaciones");
                            producto.descripcion_detalle = getColum(datos, "descripcion_detalle");
                            // One new ExpandoObject per row, so later reads never overwrite
                            // earlier entries.
                            productos.Add(producto);
                        }
                    }
                }
                return productos;
            }
            catch (Exception)
            {
                // Any exception, including a failed Open, ends the read here and is rethrown.
                throw;
            }
        }
    }
}
