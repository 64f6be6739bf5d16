/*
 * Three read methods each open their own SQL Server connection from the class's connectionString
 * and run a select-all on one table. They copy a fixed set of named columns from each row into an
 * ExpandoObject through getColum and return the rows as a list. On any exception they write the
 * message to logs and rethrow it. No state is kept between calls, so the methods can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Builds one ExpandoObject per row of stockinsumos with seven members: idinsumo,
        /// idinsumospresentaciones, idalmacen, stockminimo, stockideal, stockmaximo and idempresa.
        /// </summary>
        public List<ExpandoObject> getStockInsumos()
        {
            // Created outside the try; the catch rethrows instead of returning the rows read so
            // far.
            List<ExpandoObject> result = new List<ExpandoObject>();
            try
            {
                // A new connection is opened on each call, and the using block disposes of it even
                // when an exception leaves the block early.
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {

                    // The query selects every column, but only the columns named below reach the
                    // result; any other column is dropped.
                    SqlCommand command = new SqlCommand("select * from stockinsumos;", sqlConnection);

                    sqlConnection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    // When the table is empty, the loop is skipped and an empty list is returned,
                    // not null.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic data = new ExpandoObject();
                            // Each member name is set to the column name as written, so three rows
                            // give three objects whose members can be read as data.idinsumo and so
                            // on.
                            data.idinsumo = getColum(reader, "idinsumo");
                            data.idinsumospresentaciones = getColum(reader, "idinsumospresentaciones");

                            data.idalmacen = getColum(reader, "idalmacen");
                            data.stockminimo = getColum(reader, "stockminimo");
                            data.stockideal = getColum(reader, "stockideal");
                            data.stockmaximo = getColum(reader, "stockmaximo");
                            data.idempresa = getColum(reader, "idempresa");
                            result.Add(data);
                        }
                    }
                    // An exception thrown before this line skips the Close, but disposing of the
                    // connection at the end of the using block still releases it.
                    sqlConnection.Close();
                }
                return result;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, together with the method name, so the log
                // line names which table read failed.
                logs.Error("Exception en el repositorio : getStockInsumos() - " + e.Message);
                // The failure is logged and rethrown, so callers never take a partial set for a
                // complete one.
                throw;
            }
        }
        /// <summary>
        /// Same contract as getStockInsumos: a list of records, or an exception if reading fails.
        /// </summary>
        public List<ExpandoObject> getTipoDescuento()
        {
            List<ExpandoObject> result = new List<ExpandoObject>();
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {

                    // The tipodescuento table is read with the same steps as stockinsumos: open,
                    // read all rows, close.
                    SqlCommand command = new SqlCommand("select * from tipodescuento;", sqlConnection);

                    sqlConnection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic data = new ExpandoObject();
                            data.idtipodescuento = getColum(reader, "idtipodescuento");
                            data.desc_tipodescuento = getColum(reader, "desc_tipodescuento");
                            data.descuento = getColum(reader, "descuento");
                            // The member keeps the capital V of the column name. Dynamic member
                            // lookup in C# is case-sensitive, so callers must read it as Visible.
                            data.Visible = getColum(reader, "Visible");
                            result.Add(data);
                        }
                    }
                    sqlConnection.Close();
                }
                return result;
            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : getTipoDescuento() - " + e.Message);
                throw;
            }
        }
        /// <summary>
        /// Same contract as getStockInsumos: a list of records, or an exception if reading fails.
        /// </summary>
        public List<ExpandoObject> getTipoGastos()
        {
            List<ExpandoObject> result = new List<ExpandoObject>();
            try
            {
                using (SqlConnection sqlConnection = new SqlConnection(connectionString))
                {

                    // Each tipogastos row becomes an object with just two members, idtipogasto and
                    // descripcion.
                    SqlCommand command = new SqlCommand("select * from tipogastos ;", sqlConnection);

                    sqlConnection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic data = new ExpandoObject();
                            data.idtipogasto = getColum(reader, "idtipogasto");
                            data.descripcion = getColum(reader, "descripcion");
                            result.Add(data);
                        }
                    }
                    sqlConnection.Close();
                }
                return result;
            }
            catch (Exception e)
            {
                // As in the other two methods, the message is logged with the method's name before
                // the exception is rethrown.
                logs.Error("Exception en el repositorio : getTipoGastos() - " + e.Message);
                throw;
            }
        }
    }
}
