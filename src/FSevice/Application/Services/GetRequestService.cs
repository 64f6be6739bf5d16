/*
 * Reads the local sucursal and global properties, asks the API which tables it wants for that
 * sucursal, and sends each requested table back to the API. MigrateData opens a repository that
 * matches the sucursal's connection type and turns the API's from and to timestamps into DateTime
 * values. It then walks a fixed list of flags from the reply, calling one repository getter and
 * one SendAsyncPostRequest for each flag above zero. Date-bounded getters receive the from/to
 * range; catalog getters take none. Sends run one after another, and a failed lookup or an empty
 * API reply is written to Log.
 */
using FService.Domain.Entities;
using FService.Domain.Utils;
using FService.Infrastructure.Persistence;
using FSevice.Domain.Entities;
using FSevice.Domain.Interfaces;
using FSevice.Infrastructure.CrossCutting;
using System;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;

/* Service: GetRequestService 
 * Description: Service to get and migrate data from the local DB into the API
 */
namespace FSevice.Application.Services
{
    public class GetRequestService
    {
        public async Task MigrateData()
        {  
            // Every collaborator is created anew on each call, so no state carries over between
            // runs; only the repository waits until the sucursal is known.
            SucursalRepository sucursalRepository = new SucursalRepository();
            SendAsyncRequestService sendService = new SendAsyncRequestService();
            GetAsyncResponseService getService = new GetAsyncResponseService();
            Util util = new Util();
            Log logs = new Log();
            // get sucursal and properties from DB
            SucursalEntity sucursalResult = await sucursalRepository.GetFirstSucursal();
            // Both lookups finish before any check. The API is queried only when both are
            // non-null, and that query runs before the Configured test below, so an unconfigured
            // sucursal still causes the request even though its reply is then not used.
            PropertiesEntity propResult = await sucursalRepository.GetGlobalProperties();
            // make a request to the API for the database configuration and requests that are needed 
            DataEntity response = (sucursalResult != null && propResult != null)
                ? (await getService.GetAsyncRequest(sucursalResult, propResult.Token)).data
                : null;

            // Assigned only in the configured branch; both implementations are used through
            // IDataRepository, so every getter call below is the same whichever one is picked.
            IDataRepository repository;
            // check if the sucursal and properties are well configured
            if (sucursalResult != null && propResult != null && sucursalResult.Configured == "true") // if sucursal and proparties configured
            {
                // verify the type of database: SQL Server or other
                if (sucursalResult.Connection.Type == "SQL Server") {
                    // Configured must equal the string "true" exactly and Type must equal "SQL
                    // Server" exactly, since == on strings is an ordinal, case-sensitive
                    // comparison; "True" fails the first test.
                    repository = new SQLServerDataRepository(sucursalResult);
                }
                else {
                    // Any other Type value, including null or a differently cased "sql server",
                    // ends up here.
                    repository = new FXDataRepository(sucursalResult);
                }
                // check that the server answered with the requests
                if (response != null)
                {
                    // opt carries one int flag per table, and the getter and send run only when
                    // the flag is above zero. Each send is awaited before the next flag is
                    // checked, so tables go out one at a time in this fixed order, and an
                    // exception from any step stops the ones after it.
                    RequestEntity opt = response.solicitudes;
                    // The range is converted once and shared by all twelve date-bounded getters
                    // below: cheques and its temp and detail variants, compras, gastos, movsinv,
                    // movtosalmacen, bitacora, cancela, cancelatmp and movscaja; the remaining
                    // getters take no range.
                    DateTime from = util.UnixTimestampToDateTime(response.dates.from);
                    DateTime to = util.UnixTimestampToDateTime(response.dates.to);
                    // validate the option to get the data 
                    if (opt.almacenes > 0)
                    {
                        // get almacenes from database
                        var data = repository.getAlmacenes();
                        // Each send passes the endpoint name, the rows, a second string label,
                        // then the sucursal and properties; the label is not always the endpoint
                        // name without its set_ prefix, so copy both when adding a table.
                        await sendService.SendAsyncPostRequest("set_almacenes", data, "almacenes", sucursalResult, propResult);
                    }
                    if (opt.areas > 0)
                    {
                        var data = repository.getAreas();
                        await sendService.SendAsyncPostRequest("set_areas", data, "areas", sucursalResult, propResult);
                    }
                    if (opt.areas_restaurant > 0)
                    {
                        var data = repository.getAreasRestaurant();
                        await sendService.SendAsyncPostRequest("set_areas_restaurant", data, "areas_restaurant", sucursalResult, propResult);
                    }
                    if (opt.cheques > 0)
                    {
                        // First of the range-bounded sends; the same from/to pair applies to every
                        // one of them, so they all cover the same period.
                        var data = repository.getCheques(from, to);
                        await sendService.SendAsyncPostRequest("set_cheques", data, "cheques", sucursalResult, propResult);
                    }
                    if (opt.cheques_temp > 0)
                    {
                        var data = repository.getChequesTmp(from, to);
                        // This call uses the label "cheques", the same label as set_cheques; only
                        // the endpoint name tells the two apart.
                        await sendService.SendAsyncPostRequest("set_chequestmp", data, "cheques", sucursalResult, propResult);
                    }
                    if (opt.cheques_detalles > 0)
                    {
                        var data = repository.getChequesDet(from, to);
                        await sendService.SendAsyncPostRequest("set_chequesdet", data, "chequesdet", sucursalResult, propResult);
                    }
                    if (opt.cheques_detalles_temp > 0)
                    {
                        var data = repository.getChequesDetTemp(from, to);
                        // Endpoint and label here keep mixed case (set_chequesDetTmp,
                        // chequesDetTmp), unlike the lowercase names around them.
                        await sendService.SendAsyncPostRequest("set_chequesDetTmp", data, "chequesDetTmp", sucursalResult, propResult);
                    }
                    if (opt.compras > 0)
                    {
                        var data = repository.getCompras(from, to);
                        await sendService.SendAsyncPostRequest("set_compras", data, "compras", sucursalResult, propResult);
                    }
                    if (opt.costos > 0)
                    {
                        var data = repository.getCostos();
                        await sendService.SendAsyncPostRequest("set_costos", data, "costos", sucursalResult, propResult);
                    }
                    // Formas de pago go to set_formasdepago with a matching label, not the flag
                    // name formas_pago.
                    if (opt.formas_pago > 0)
                    {
                        var data = repository.getFormasPago();
                        await sendService.SendAsyncPostRequest("set_formasdepago", data, "formasdepago", sucursalResult, propResult);
                    }
                    if (opt.gastos > 0)
                    {
                        var data = repository.getGastos(from, to);
                        await sendService.SendAsyncPostRequest("set_gastos", data, "gastos", sucursalResult, propResult);
                    }
                    if (opt.gruposi > 0)
                    {
                        var data = repository.getGruposi();
                        await sendService.SendAsyncPostRequest("set_gruposi", data, "gruposi", sucursalResult, propResult);
                    }
                    if (opt.gruposi_clasificacion > 0)
                    {
                        var data = repository.getGruposiClasificacion();
                        await sendService.SendAsyncPostRequest("set_gruposiclasificacion", data, "gruposiclasificacion", sucursalResult, propResult);
                    }
                    if (opt.grupos > 0)
                    {
                        var data = repository.getGrupos();
                        await sendService.SendAsyncPostRequest("set_grupos", data, "grupos", sucursalResult, propResult);
                    }
                    if (opt.insumos > 0)
                    {
                        var data = repository.getInsumos();
                        await sendService.SendAsyncPostRequest("set_insumos", data, "insumos", sucursalResult, propResult);
                    }
                    if (opt.insumosdetalle > 0)
                    {
                        var data = repository.getInsumosDetalle();
                        await sendService.SendAsyncPostRequest("set_insumosdetalle", data, "insumosdetalle", sucursalResult, propResult);
                    }
                    if (opt.meseros > 0)
                    {
                        var data = repository.getMeseros();
                        await sendService.SendAsyncPostRequest("set_meseros", data, "meseros", sucursalResult, propResult);
                    }
                    if (opt.movsinv > 0)
                    {
                        // The inventory and warehouse movement tables are range-bounded here,
                        // while their KPI counterparts further down are not.
                        var data = repository.getMovsInventario(from, to);
                        await sendService.SendAsyncPostRequest("set_movsinv", data, "movsinv", sucursalResult, propResult);
                    }
                    if (opt.movtosalmacen > 0)
                    {
                        var data = repository.getMovsAlmacen(from, to);
                        await sendService.SendAsyncPostRequest("set_movtosalmacen", data, "movtosalmacen", sucursalResult, propResult);
                    }
                    if (opt.productos > 0)
                    {
                        var data = repository.getProductos();
                        await sendService.SendAsyncPostRequest("set_productos", data, "productos", sucursalResult, propResult);
                    }
                    if (opt.productosdetalle > 0)
                    {
                        var data = repository.getProductosDetalle();
                        await sendService.SendAsyncPostRequest("set_productosdetalle", data, "productosdetalle", sucursalResult, propResult);
                    }
                    if (opt.turnos > 0)
                    {
                        var data = repository.getTurnos();
                        await sendService.SendAsyncPostRequest("set_turnos", data, "turnos", sucursalResult, propResult);
                    }
                    if (opt.tipodescuento > 0)
                    {
                        var data = repository.getTipoDescuento();
                        await sendService.SendAsyncPostRequest("set_tipodescuento", data, "tipodescuento", sucursalResult, propResult);
                    }
                    if (opt.stockinsumos > 0)
                    {
                        var data = repository.getStockInsumos();
                        await sendService.SendAsyncPostRequest("set_stockinsumos", data, "stockinsumos", sucursalResult, propResult);
                    }
                    if (opt.insumospresentaciones > 0)
                    {
                        var data = repository.getInsumoPresentaiones();
                        await sendService.SendAsyncPostRequest("set_insumospresentaciones", data, "insumospresentaciones", sucursalResult, propResult);
                    }
                    if (opt.bitacorasistena > 0)
                    {
                        // The label keeps the flag's spelling bitacorasistena, while the endpoint
                        // is set_bitacorasistema.
                        var data = repository.getBitacoraSistema(from, to);
                        await sendService.SendAsyncPostRequest("set_bitacorasistema", data, "bitacorasistena", sucursalResult, propResult);
                    }
                    if (opt.cancela > 0)
                    {
                        var data = repository.getCancela(from, to);
                        await sendService.SendAsyncPostRequest("set_cancela", data, "cancela", sucursalResult, propResult);
                    }
                    if (opt.cancelatmp > 0)
                    {
                        var data = repository.getCancelaTmp(from, to);
                        await sendService.SendAsyncPostRequest("set_cancelatmp", data, "cancelatmp", sucursalResult, propResult);
                    }
                    if (opt.tipogastos > 0)
                    {
                        var data = repository.getTipoGastos();
                        await sendService.SendAsyncPostRequest("set_tipogastos", data, "tipogastos", sucursalResult, propResult);
                    }
                    if (opt.horariosturnos > 0)
                    {
                        var data = repository.getHorarioTurnos();
                        await sendService.SendAsyncPostRequest("set_horariosturnos", data, "hoariosturnos", sucursalResult, propResult);
                    }
                    if (opt.insumopresentaciondetalle > 0)
                    {
                        var data = repository.getInsumoPresentacionesDet();
                        await sendService.SendAsyncPostRequest("set_insumoPresentacionesDetalle", data, "insumopresentacionesdetalle", sucursalResult, propResult);
                    }
                    if (opt.kpi_mov_almacen > 0)
                    {
                        var data = repository.getMovsAlmacenKpi();
                        // Both KPI sends use the label "kpis"; only the endpoints set_mvakpi and
                        // set_mvikpi differ.
                        await sendService.SendAsyncPostRequest("set_mvakpi", data, "kpis", sucursalResult, propResult);
                    }
                    if (opt.kpi_mov_inventario > 0)
                    {
                        var data = repository.getMovsInvetarioKpi();
                        await sendService.SendAsyncPostRequest("set_mvikpi", data, "kpis", sucursalResult, propResult);
                    }
                    if (opt.configuracion > 0)
                    {
                        var data = repository.getConfiguracion();
                        // The flag is spelled configuracion, but the endpoint and label use
                        // configuration.
                        await sendService.SendAsyncPostRequest("set_configuration", data, "configuration", sucursalResult, propResult);
                    }
                    if (opt.subtipogastos > 0)
                    {
                        var data = repository.getSubTipoGastos();
                        // The label here is "subtipos", shorter than the flag and endpoint name
                        // subtipogastos.
                        await sendService.SendAsyncPostRequest("set_subtipogastos", data, "subtipos", sucursalResult, propResult);
                    }
                    if (opt.movscaja > 0)
                    {
                        // movscaja is the last range-bounded send; movsCashType after it takes no
                        // range.
                        var data = repository.getMovimientosCaja(from, to);
                        await sendService.SendAsyncPostRequest("set_movscaja", data, "movscaja", sucursalResult, propResult);
                    }
                    if (opt.movsCashType > 0)
                    {
                        var data = repository.getCashMovsType();
                        // Last flag checked; after this the method returns without logging
                        // success.
                        await sendService.SendAsyncPostRequest("set_cashMovsType", data, "cashMovsType", sucursalResult, propResult);
                    }
                }
                else {
                    // Reached when the API reply carried no data; no getter is called and nothing
                    // is sent.
                    logs.Error("Error al recueprar las solicitudes de la API.");
                }
            }
            else {
                // Reached when either lookup returned null or Configured is not exactly "true", so
                // a missing sucursal and an unconfigured one log the same message and nothing is
                // sent.
                logs.Error("No se ha recurperado la sucursal correctamente.");
            }
        }
    }
}
