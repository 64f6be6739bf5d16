/*
 * Declares the read contract that SQLServerDataRepository implements, with one method per source
 * table or query, each returning its rows as a list of ExpandoObject. Methods taking ini and fin
 * receive a start and end DateTime, methods taking an int id return rows tied to one parent
 * record, and the rest take no arguments. Several range methods are paired with an id method, so a
 * caller can fetch the headers for a period and then the payments or movements of each one.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

// Data repository interface for the database
namespace FSevice.Domain.Interfaces
{
    //Define el contrato de persistencia
    /// <summary>
    /// Read side for one POS database. Each method returns rows as dynamic objects so the sender
    /// can serialize any column set without fixed types.
    /// </summary>
    public interface IDataRepository
    {
        // get data from various table
        List<ExpandoObject> getAlmacenes();
        List<ExpandoObject> getAreas();
        List<ExpandoObject> getAreasRestaurant();
        /// <summary>
        /// Pairs with getChequesPagos below, which takes a single int id instead of a date range.
        /// </summary>
        List<ExpandoObject> getCheques(DateTime ini, DateTime fin);
        List<ExpandoObject> getChequesPagos(int id);
        List<ExpandoObject> getChequesTmp(DateTime ini, DateTime fin);
        List<ExpandoObject> getChequesTmpPagos(int id);
        List<ExpandoObject> getChequesDet(DateTime ini, DateTime fin);
        List<ExpandoObject> getChequesDetTemp(DateTime ini, DateTime fin);
        List<ExpandoObject> getCompras(DateTime ini, DateTime fin);
        List<ExpandoObject> getComprasMovs(int id);
        List<ExpandoObject> getCostos();
        List<ExpandoObject> getFormasPago();
        List<ExpandoObject> getGastos(DateTime ini, DateTime fin);
        List<ExpandoObject> getGastosMovs(int id);
        List<ExpandoObject> getGruposi();
        List<ExpandoObject> getGruposiClasificacion();
        List<ExpandoObject> getGrupos();
        List<ExpandoObject> getInsumos();
        List<ExpandoObject> getInsumosDetalle();
        List<ExpandoObject> getMeseros();
        List<ExpandoObject> getMovsInventario(DateTime ini, DateTime fin);
        List<ExpandoObject> getMovsAlmacen(DateTime ini, DateTime fin);
        List<ExpandoObject> getProductos();
        List<ExpandoObject> getProductosDetalle();
        List<ExpandoObject> getTipoDescuento();
        List<ExpandoObject> getTurnos();
        List<ExpandoObject> getStockInsumos();
        List<ExpandoObject> getInsumoPresentaiones();
        List<ExpandoObject> getBitacoraSistema(DateTime ini, DateTime fin);
        /// <summary>
        /// getCancela and getCancelaTmp follow the same split between a table and its Tmp
        /// counterpart as getCheques and getChequesTmp.
        /// </summary>
        List<ExpandoObject> getCancela(DateTime ini, DateTime fin);
        List<ExpandoObject> getCancelaTmp(DateTime ini, DateTime fin);
        List<ExpandoObject> getTipoGastos();
        List<ExpandoObject> getHorarioTurnos();
        List<ExpandoObject> getInsumoPresentacionesDet();
        /// <summary>
        /// Unlike getMovsAlmacen and getMovsInventario above, these Kpi variants take no dates.
        /// </summary>
        List<ExpandoObject> getMovsAlmacenKpi();
        List<ExpandoObject> getMovsInvetarioKpi();
        List<ExpandoObject> getSubTipoGastos();
        List<ExpandoObject> getConfiguracion();
        List<ExpandoObject> getMovimientosCaja(DateTime ini, DateTime fin);
        List<ExpandoObject> getCashMovsType();
    }
}
