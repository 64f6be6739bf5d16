/*
 * Reads cash movement rows from the database for a date window and hands them back as dynamic
 * objects. A single parameterized query runs on its own connection, each row is copied column by
 * column into an ExpandoObject, and any exception is logged through the repository's logger before
 * being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using FService.Domain.Entities;
using FService.Domain.Utils;
using FSevice.Domain.Interfaces;
using System.Dynamic;
  
namespace FService.Infrastructure.Persistence
{
    public partial class SQLServerDataRepository : IDataRepository
    {
        /// <summary>
        /// Returns one dynamic object per matching row; the caller reads fields by the same names
        /// the loop assigns.
        /// </summary>
        public List<ExpandoObject> getMovimientosCaja(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> movimientos = new List<ExpandoObject>();

            try
            {
                
                using (SqlConnection cn = new SqlConnection(connectionString))
                {
                    // Both bounds are exclusive, so a row whose fecha equals ini or fin exactly is
                    // left out.
                    SqlCommand cmd = new SqlCommand("select * from dbo.movtoscaja where fecha > @from and fecha < @to", cn);
                    // Typing the parameters as DateTime keeps the comparison on the server as a
                    // date comparison rather than text.
                    cmd.Parameters.Add("@from", System.Data.SqlDbType.DateTime);
                    cmd.Parameters["@from"].Value = ini;
                    cmd.Parameters.Add("@to", System.Data.SqlDbType.DateTime);
                    cmd.Parameters["@to"].Value = fin;
                    cn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();

                    // With no matching rows the loop never runs and the method returns an empty
                    // list, not null.
                    if (reader.HasRows)
                        while (reader.Read())
                        {
                            // Each column value goes through getColum and lands on a property
                            // named as the loop assigns it, so IdCashMovementType and
                            // IsMoneySafeGuard keep their mixed case.
                            dynamic movimiento = new ExpandoObject();
                            movimiento.folio = getColum(reader, "folio");
                            movimiento.foliomovto = getColum(reader, "foliomovto");
                            movimiento.tipo = getColum(reader, "tipo");
                            movimiento.idturno = getColum(reader, "idturno");
                            movimiento.concepto = getColum(reader, "concepto");
                            movimiento.referencia = getColum(reader, "referencia");
                            movimiento.importe = getColum(reader, "importe");
                            movimiento.fecha = getColum(reader, "fecha");
                            movimiento.cancelado = getColum(reader, "cancelado");
                            movimiento.usuariocancelo = getColum(reader, "usuariocancelo");
                            movimiento.pagodepropina = getColum(reader, "pagodepropina");
                            movimiento.idempresa = getColum(reader, "idempresa");
                            movimiento.usuarioautoriza = getColum(reader, "usuarioautoriza");
                            movimiento.pagodecomision = getColum(reader, "pagodecomision");
                            movimiento.comisionista = getColum(reader, "comisionista");
                            movimiento.IdCashMovementType = getColum(reader, "IdCashMovementType");
                            movimiento.IsMoneySafeGuard = getColum(reader, "IsMoneySafeGuard");
                            movimientos.Add(movimiento);
                        }

                    //Cierra conexion
                    cn.Close();
                }

                return movimientos;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, without the date range.
                this.logs.Error("Exception en el repositorio : getMovimientosCaja() - " + e.Message);
                // Any failure after rows were read is logged and rethrown, so callers never take a
                // short result for a complete one.
                throw;
            }
        }
    }
}
