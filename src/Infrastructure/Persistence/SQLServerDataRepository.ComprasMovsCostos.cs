/*
 * Reads rows from two SQL Server tables into lists of dynamic ExpandoObject records, with one
 * property set per listed column through the getColum helper and the shared connectionString and
 * logs fields. getComprasMovs selects the movement lines of one purchase using a query parameter,
 * while getCostos loads the entire costos table with no filter. Each call opens its own
 * connection, builds its list row by row, and on any exception logs the message and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns the lines for one idcompra; an id with no matching rows yields an empty list,
        /// not null.
        /// </summary>
        public List<ExpandoObject> getComprasMovs(int id)
        {
            List<ExpandoObject> list = new List<ExpandoObject>();
            // The using block disposes the connection even when the catch rethrows, so the
            // explicit Close below only runs on the normal path.
            using (SqlConnection myConnection = new SqlConnection(connectionString))
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand("select * from comprasmovtos where idcompra=@idcompra;", myConnection);
                    // Passing the id as a parameter keeps it out of the SQL text; AddWithValue
                    // infers the SQL type from the int.
                    myCommand.Parameters.AddWithValue("@idcompra", id);
                    myConnection.Open();
                    SqlDataReader myReader;
                    myReader = myCommand.ExecuteReader();
                    // When the query returns no rows the loop is skipped and the empty list
                    // created above is returned.
                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            // Property names on each record are the names written here, so code
                            // reading the dynamic object must use the same spelling, for example
                            // impuesto2importe.
                            dynamic expado = new ExpandoObject();
                            expado.idcompra = getColum(myReader, "idcompra");
                            expado.idinsumo = getColum(myReader, "idinsumo");
                            expado.cantidad = getColum(myReader, "cantidad");
                            expado.costo = getColum(myReader, "costo");
                            expado.descuento = getColum(myReader, "descuento");
                            expado.impuesto1 = getColum(myReader, "impuesto1");
                            expado.impuesto1importe = getColum(myReader, "impuesto1importe");
                            expado.impuesto2 = getColum(myReader, "impuesto2");
                            expado.impuesto2importe = getColum(myReader, "impuesto2importe");
                            expado.impuesto3 = getColum(myReader, "impuesto3");
                            expado.impuesto3importe = getColum(myReader, "impuesto3importe");
                            expado.importesinimpuestos = getColum(myReader, "importesinimpuestos");
                            expado.importeconimpuestos = getColum(myReader, "importeconimpuestos");
                            expado.idalmacen = getColum(myReader, "idalmacen");
                            expado.idordencompra = getColum(myReader, "idordencompra");
                            // Rows are added as they are read; after a failure midway the list is
                            // not returned.
                            list.Add(expado);
                        }
                    }
                    myConnection.Close();
                    return list;
                }
                catch (Exception e)
                {
                    // The exception message is logged and the exception rethrown, so the caller can
                    // tell a failure from a purchase with no lines.
                    logs.Error("Exception en el repositorio : getComprasMovs() - " + e.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Every costos row is returned in one list, so its size grows with the table.
        /// </summary>
        public List<ExpandoObject> getCostos()
        {
            List<ExpandoObject> list = new List<ExpandoObject>();
            try
            {
                // Here the try wraps the using, so the connection is already disposed when the
                // catch logs the error.
                using (SqlConnection myConnection = new SqlConnection(connectionString))
                {
                    SqlCommand myCommand = new SqlCommand("select * from costos;", myConnection);
                    myConnection.Open();
                    SqlDataReader myReader;
                    myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            dynamic expado = new ExpandoObject();
                            expado.idproducto = getColum(myReader, "idproducto");
                            expado.idinsumo = getColum(myReader, "idinsumo");
                            expado.cantidad = getColum(myReader, "cantidad");
                            expado.idempresa = getColum(myReader, "idempresa");
                            // Records from every idempresa end up in the same list, so a caller
                            // that needs one company must filter on idempresa itself.
                            list.Add(expado);
                        }
                    }
                    myConnection.Close();
                    return list;
                }
            }
            catch (Exception e)
            {
                // As in getComprasMovs, a failure is logged and rethrown.
                logs.Error("Exception en el repositorio : getCostos() - " + e.Message);
                throw;
            }
        }
    }
}
