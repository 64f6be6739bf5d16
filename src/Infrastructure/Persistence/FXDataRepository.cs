/*
 * Reads whole lookup tables, plus a date-bounded slice of cash movements, from a Visual FoxPro
 * data directory through OLE DB. Each row becomes an ExpandoObject whose members are filled one
 * column at a time through getColum. The constructor builds one connection string from the branch
 * entity, and every reader method opens its own connection from it, so the methods share no open
 * state and can be called in any order. Each method runs one SELECT, walks the reader forward and
 * returns a new list. An empty table gives an empty list, and errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using FSevice.Domain.Interfaces;
using System.Dynamic;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
namespace FService.Infrastructure.Persistence
{
    public partial class FXDataRepository : IDataRepository
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards; each query creates its own
        /// OleDbConnection from it, so no connection stays open between calls.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Reads sucursal.Connection.Dir immediately, so a sucursal with a null Connection throws
        /// here; the repository stays tied to that one directory for its whole life.
        /// </summary>
        public FXDataRepository(Domain.Entities.SucursalEntity sucursal)
        {            

            // VFPOLEDB.1 is the Visual FoxPro OLE DB provider; the Dir text is appended unquoted
            // after Data Source=, and each trailing semicolon closes one key/value pair.
            this.connectionString = "Provider=VFPOLEDB.1" + ";"
                            + "Data Source="+sucursal.Connection.Dir + ";";
            
        }

        /// <summary>
        /// Returns one record per row of almacen; any exception is rethrown, so a failure mid-read
        /// yields an error, not a partial list.
        /// </summary>
        public List<ExpandoObject> getAlmacenes()
        {
            // Rows are appended in the order the reader returns them; the query has no ORDER BY,
            // so that order is whatever the provider yields.
            List<ExpandoObject> colAlmacenes = new List<ExpandoObject>();
            try
            {
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    // select * fetches every column, but only the five named below are copied onto
                    // each record; any other column in almacen is not carried into the result.
                    OleDbCommand cmd = new OleDbCommand("select * from almacen;", objConnection);
                    objConnection.Open();
                    // The reader is forward-only, so each row's fields must be copied into the
                    // ExpandoObject before the next Read moves past them.
                    OleDbDataReader reader = cmd.ExecuteReader();

                    // When HasRows is false the loop is skipped and the list created above is
                    // returned with zero elements, never null.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Declared dynamic so the assignments below create members on the
                            // ExpandoObject at run time; the names written here, spelled exactly,
                            // become the keys callers see.
                            dynamic almacen = new ExpandoObject();
                            almacen.idalmacen = getColum(reader, "idalmacen");
                            almacen.nombre = getColum(reader, "nombre");
                            almacen.ultimofolio = getColum(reader, "ultimofolio");
                            almacen.idempresa = getColum(reader, "idempresa");
                            almacen.tipo = getColum(reader, "tipo");
                            colAlmacenes.Add(almacen);
                        }
                    }
                    // Returning inside the using block still disposes the connection once the
                    // filled list has been handed back.
                    return colAlmacenes;
                }
            }
            catch (Exception e)
            {

                // Rethrows the exception, so callers can tell a failed read from an empty table.
                throw;
            }
        }

        /// <summary>
        /// Follows the same pattern as the other readers, copying idarea, nombre and WorkspaceId
        /// from every row of areas; an error is rethrown rather than returning the rows read before
        /// it.
        /// </summary>
        public List<ExpandoObject> getAreas()
        {
            List<ExpandoObject> colareas = new List<ExpandoObject>();            
            try
            {
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from areas;",objConnection);
                    objConnection.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {

                        while (reader.Read())
                        {
                            dynamic area = new ExpandoObject();                                               
                            area.idarea = getColum(reader, "idarea");
                            area.nombre = getColum(reader, "nombre");
                            // WorkspaceId keeps its mixed case as the member name, and dynamic
                            // member access on an ExpandoObject is case-sensitive, so callers must
                            // use the same spelling.
                            area.WorkspaceId = getColum(reader, "WorkspaceId");
                            colareas.Add(area);
                        }
                           
                    }
                }
            }
            catch (Exception ex)
            {

                throw;
            }

            // Reached only when the using block finished without an exception; with no rows this
            // is the empty list created at the start.
            return colareas;
        }

        /// <summary>
        /// Reads areasrestaurant the same way; any error is rethrown rather than returning the rows
        /// added before it.
        /// </summary>
        public List<ExpandoObject> getAreasRestaurant()
        {            
            List<ExpandoObject> colareas = new List<ExpandoObject>();
            try
            {                
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from areasrestaurant;",objConnection);
                    objConnection.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {

                        while (reader.Read())
                        {
                            dynamic area = new ExpandoObject();
                            // The keys here differ from getAreas: idarearestaurant and descripcion
                            // instead of idarea and nombre. Only WorkspaceId is named the same in
                            // both kinds of area record.
                            area.idarearestaurant = getColum(reader, "idarearestaurant");
                            area.descripcion = getColum(reader, "descripcion");
                            area.idtiposervicio = getColum(reader, "idtiposervicio");
                            area.WorkspaceId = getColum(reader, "WorkspaceId");
                            colareas.Add(area);
                        }
                        
                    }
                 }

            }
            catch (Exception ex)
            {

                throw;
            }

                return colareas;

        }


        /// <summary>
        /// Reads every row of subtipogastos; any error is rethrown.
        /// </summary>
        public List<ExpandoObject> getSubTipoGastos()
        {
            List<ExpandoObject> subtipos = new List<ExpandoObject>();
            try
            {
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from subtipogastos;", objConnection);
                    objConnection.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic subtipo = new ExpandoObject();
                            subtipo.idsubtipogastos = getColum(reader, "idsubtipogastos");
                            subtipo.descripcion = getColum(reader, "descripcion");
                            subtipo.idtipogasto = getColum(reader, "idtipogasto");
                            // idtipogasto and idtipogastos are read as two separate columns and
                            // stored as two separate members, so each record carries both keys.
                            subtipo.idtipogastos = getColum(reader, "idtipogastos");
                            subtipo.idproveedor = getColum(reader, "idproveedor");
                            subtipos.Add(subtipo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return subtipos;
        }

        /// <summary>
        /// Reads every row of configuracion; any error is rethrown.
        /// </summary>
        public List<ExpandoObject> getConfiguracion()
        {
            List<ExpandoObject> configuracion = new List<ExpandoObject>();
            try
            {
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    OleDbCommand cmd = new OleDbCommand("select * from configuracion;", objConnection);
                    objConnection.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic config = new ExpandoObject();
                            // The result is a list even for a settings table: one row gives a
                            // one-element list, and an empty table gives zero elements.
                            config.cortezinicio = getColum(reader, "cortezinicio");
                            config.cortezfin = getColum(reader, "cortezfin");
                            config.cortezfindiasiguiente = getColum(reader, "cortezfindiasiguiente");
                            config.reindexado = getColum(reader, "reindexado");
                            configuracion.Add(config);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return configuracion;
        }

        /// <summary>
        /// Reads the movtoscaja rows with fecha strictly between ini and fin; any error is
        /// rethrown.
        /// </summary>
        public List<ExpandoObject> getMovimientosCaja(DateTime ini, DateTime fin)
        {
            List<ExpandoObject> movimientos = new List<ExpandoObject>();
            try
            {
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    // OLE DB binds ? placeholders by position, not by name, so the first Add
                    // supplies the lower bound and the second the upper; swapping the two Add
                    // calls would swap the bounds.
                    OleDbCommand cmd = new OleDbCommand("select * from movtoscaja where fecha > ? and fecha < ?", objConnection);
                    cmd.Parameters.Add(new OleDbParameter("?", ini));
                    // Both comparisons are strict. With ini at midnight and fin at the next
                    // midnight, a movement stamped exactly at either midnight is left out. If ini
                    // is not earlier than fin, no row can match and an empty list comes back.
                    cmd.Parameters.Add(new OleDbParameter("?", fin));
                    objConnection.Open();
                    // Parameters must be added before ExecuteReader runs, since the command text
                    // is sent with them at that call.
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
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
                            // Columns are copied one by one rather than the whole row, so a column
                            // added to movtoscaja only appears in the result once a line for it is
                            // added here.
                            movimiento.IdCashMovementType = getColum(reader, "IdCashMovementType");
                            movimiento.IsMoneySafeGuard = getColum(reader, "IsMoneySafeGuard");
                            movimientos.Add(movimiento);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return movimientos;
        }

        /// <summary>
        /// Reads every row of CashMovementsType; any error is rethrown.
        /// </summary>
        public List<ExpandoObject> getCashMovsType()
        {
            List<ExpandoObject> tipos = new List<ExpandoObject>();
            try
            {
                using (var objConnection = new OleDbConnection(connectionString))
                {
                    // Member names below copy the mixed-case column names, such as Id, Name and
                    // Code, rather than the lowercase style used by the other tables.
                    OleDbCommand cmd = new OleDbCommand("select * from CashMovementsType", objConnection);
                    objConnection.Open();
                    OleDbDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            dynamic tipo = new ExpandoObject();
                            tipo.IsEnabled = getColum(reader, "IsEnabled");
                            tipo.IdAccount = getColum(reader, "IdAccount");
                            tipo.Name = getColum(reader, "Name");
                            tipo.Code = getColum(reader, "Code");
                            tipo.Id = getColum(reader, "Id");
                            tipos.Add(tipo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            // Reached only after the using block has disposed the connection; an empty
            // CashMovementsType table gives an empty list.
            return tipos;
        }

    }
}
