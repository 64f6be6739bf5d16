/*
 * Loads every row of the insumosdetalle table into a list of dynamic records, opening a new SQL
 * Server connection on each call. Each column value is read through getColum and stored on the
 * record under a fixed property name, so callers depend on the names set here, not on the column
 * order of select *.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using FService.Domain.Utils;

namespace FService.Infrastructure.Persistence
{
	public partial class SQLServerDataRepository : FSevice.Domain.Interfaces.IDataRepository
	{
		public List<ExpandoObject> getInsumosDetalle()
		{
			// Created before the query runs, so an empty table returns an empty list rather than
			// null.
			List<ExpandoObject> obj = new List<ExpandoObject>();
			string query;

			query = "select * from insumosdetalle;";

			try
			{
				// The using block disposes the connection even when reading throws, so a failed
				// read does not leave the connection open.
				using (SqlConnection conn = new SqlConnection(connectionString))
				{
					conn.Open();

					SqlCommand cmd = new SqlCommand(query, conn);
					SqlDataReader reader = cmd.ExecuteReader();

					if (reader.HasRows)
					{
						while (reader.Read())
						{
							dynamic row = new ExpandoObject();
							row.idinsumo = getColum(reader, "idinsumo");
							row.idempresa = getColum(reader, "idempresa");
							row.inventariable = getColum(reader, "inventariable");
							row.costo = getColum(reader, "costo");
							row.costopromedio = getColum(reader, "costopromedio");
							row.impuesto1 = getColum(reader, "impuesto1");
							row.impuesto2 = getColum(reader, "impuesto2");
							row.impuesto3 = getColum(reader, "impuesto3");
							row.costoconimpuestos = getColum(reader, "costoconimpuestos");
							row.merma = getColum(reader, "merma");
							row.descargar = getColum(reader, "descargar");
							row.usarbasculainv = getColum(reader, "usarbasculainv");
							row.alertaexistencias = getColum(reader, "alertaexistencias");
							// The estatus column is exposed under the key idinsuestatusmo, so
							// callers must read that name.
							row.idinsuestatusmo = getColum(reader, "estatus");
							row.costoestandar = getColum(reader, "costoestandar");
							row.idarea = getColum(reader, "idarea");
							obj.Add(row);
						}
					}

					conn.Close();
				}

				return obj;
			}
			catch (Exception ex)
			{
				logs.Error("Exception en el repositorio : getInsumosDetalle() - " + ex.Message);
				// On failure the error is logged and rethrown, so the caller never gets the rows added
				// before the exception as a complete list.
				throw;
			}
		}
	}
}
