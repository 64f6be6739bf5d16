/*
 * Reads every CashMovementsType row into dynamic records whose properties hold the column values
 * as strings, over a connection built from the repository's shared connectionString. Both private
 * helpers turn one named column of the current reader row into a string, returning null rather
 * than throwing when the value can't be read or converted.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;

namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one dynamic record per CashMovementsType row, each holding its column values as
        /// strings. On any exception the error is logged and rethrown, so callers never get a
        /// partial list instead of an exception.
        /// </summary>
        public List<ExpandoObject> getCashMovsType()
        {
            List<ExpandoObject> lista = new List<ExpandoObject>();
            try
            {
                using (SqlConnection cn = new SqlConnection(connectionString))
                {
                    SqlCommand query_sql = new SqlCommand("select * from CashMovementsType", cn);
                    cn.Open();
                    SqlDataReader reader = query_sql.ExecuteReader();
                    // With no rows the loop is skipped and an empty list, never null, is returned.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic item = new ExpandoObject();
                            // A column missing from the result set yields null here, while a
                            // database NULL yields an empty string.
                            item.IsEnabled = getColum(reader, "IsEnabled");
                            item.IdAccount = getColum(reader, "IdAccount");
                            item.Name = getColum(reader, "Name");
                            item.Code = getColum(reader, "Code");
                            item.Id = getColum(reader, "Id");
                            lista.Add(item);
                        }
                    }
                    cn.Close();
                }

                return lista;

            }
            catch (Exception e)
            {
                logs.Error("Exception en el repositorio : CashMovementsType() - " + e.Message);
                throw;
            }
        }

        private string getColumDate(SqlDataReader rs, string colum)
        {
            string columString = null;
            try
            {
                // The a.m and p.m markers are uppercased before parsing with the current culture;
                // a value read as 3 March 2021 2:15 PM becomes "2021-03-03 14:15:00" in 24-hour
                // form.
                columString = Convert.ToDateTime((rs[colum].ToString()).Replace("a.m", "A.M").Replace("p.m", "P.M")).ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception)
            {
                // Any parse failure is logged as a warning and returns null, so the caller never
                // sees the exception.
                logs.Warn("Error al transformar a fecha - " + rs[colum]?.ToString());
                columString = null;
            }
            return columString;
        }
        private string getColum(SqlDataReader rs, string column)
        {
            try
            {
                // For a database NULL, DBNull.ToString gives an empty string.
                return rs[column].ToString();
            }
            catch (IndexOutOfRangeException)
            {
                // SqlDataReader's name indexer throws IndexOutOfRangeException when the column
                // isn't in the result set.
                return null;
            }
        }


    }
}
