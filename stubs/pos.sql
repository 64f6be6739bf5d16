-- Stand-in POS database for the tests and stubs/start: the tables and columns that
-- SQLServerDataRepository and FXDataRepository read, in plain SQL that both PostgreSQL (standing
-- for SQL Server, loaded into schema dbo) and SQLite (standing for the Visual FoxPro data) accept.
-- Dated rows lie inside and outside 2026-12-01 .. 2026-12-08, the range stubs/requests.json asks
-- for; one check sits exactly on its lower bound.
CREATE TABLE compras (
    idcompra integer, idempresa text, folio integer, fechaaplicacion timestamp, proveedor text,
    foliofactura text, fechafactura timestamp, cancelado text, fechavencimiento timestamp,
    usuariocancelo text, usuario text, referencia text, descuento numeric, subtotal numeric,
    impuesto1 numeric, impuesto2 numeric, impuesto3 numeric, total numeric, fiscal text,
    reterenta text, reteiva text, reteica text, enviadoacentral text, editadosucursal text,
    idcompracentral integer, polizagenerada text
);
CREATE TABLE comprasmovtos (
    idcompra integer, idinsumo integer, cantidad numeric, costo numeric, descuento numeric,
    impuesto1 numeric, impuesto1importe text, impuesto2 numeric, impuesto2importe text,
    impuesto3 numeric, impuesto3importe text, importesinimpuestos text, importeconimpuestos text,
    idalmacen integer, idordencompra integer, compra integer
);
CREATE TABLE costos (
    idproducto integer, idinsumo integer, cantidad numeric, idempresa text
);
CREATE TABLE formasdepago (
    idformadepago integer, descripcion text, tipo integer, tipodecambio text,
    solicitareferencia text, prioridadboton text, cuentacontableimporte text,
    cuentacontablecomision text, cuentacontableivacomision text, comision text, visible text,
    aceptapropina text, subtipo text, prefijo1 text, prefijo2 text, codigodeprefijoconsulta text,
    codigodeprefijoacumred text, generapuntos text, formatoimpresion text, idfpagofiscal text,
    pagoenlinea text, tipotarjeta text, imagen text, nofacturable text, comisionreporte text,
    comisionreporte2 text, tipoTarjetaBancaria text, idtipodescuento text, idformapago_SAT text,
    servicecode text, leerbrazalete text, cargohabitacion_eg text
);
CREATE TABLE gastos (
    idgasto integer, fecha timestamp, idcuentacontable text, referencia text, descuento numeric,
    usuario text, cancelado text, usuariocancelo text, idcompra integer, Idtipogasto integer,
    idempresa text, idsubtipogastos integer, observaciones text, tipodemovimiento text,
    enviadoacentral text, editadosucursal text, foliofactura text, idgastocentral integer,
    idproveedor integer, folio integer, EnviadoAF text, IntentoEnvioAF text
);
CREATE TABLE gastosmovtos (
    idgasto integer, cantidad numeric, descripcion text, costo numeric, descuento numeric,
    iva numeric, folio integer
);
CREATE TABLE grupos (
    idgrupo integer, descripcion text, clasificacion text, prioridad integer, color text,
    colorletra text, prioridadimpresion text, cambiacolorcuenta text, colorcuenta text,
    colorletracuenta text, solicitaautorizacion text, imagenmenuelectronico text, extmenu text,
    porcentajepropina text, imagen_menu text, id_etiqueta integer, WorkspaceId text, alcohol text,
    servicecode text
);
CREATE TABLE gruposi (
    descripcion text, idclasificacion integer, idcuentacontable text, idtipopedido integer,
    prioridad integer, idgruposi integer
);
CREATE TABLE gruposiclasificacion (
    idgruposiclasificacion integer, descripcion text, clasificacionventa text
);
CREATE TABLE horariosturnos (
    idhorarioturno integer, descripcionturno text, horainicial text, horafinal text,
    diasiguiente text
);
CREATE TABLE insumospresentacionesdetalle (
    idinsumospresentaciones integer, idempresa text, costo numeric, costopromedio numeric,
    idproveedor integer, impuesto1 numeric, impuesto2 numeric, impuesto3 numeric,
    indicadorimpuesto text, stockminimogeneral text, stockmaximogeneral text, estatus text,
    descargar text, ubicacion text, usarbasculainv text, costoestandar numeric
);
CREATE TABLE insumospresentaciones (
    idinsumospresentaciones integer, idinsumo integer, descripcion text, idgruposi integer,
    rendimiento numeric, unidad text
);
CREATE TABLE insumos (
    idinsumo integer, descripcion text, idgruposi integer, unidad text, elaborado text,
    rendimientoelaborado text, minutosalerta text, minutospreparacion text
);
CREATE TABLE insumosdetalle (
    idinsumo integer, idempresa text, inventariable text, costo numeric, costopromedio numeric,
    impuesto1 numeric, impuesto2 numeric, impuesto3 numeric, costoconimpuestos numeric, merma text,
    descargar text, usarbasculainv text, alertaexistencias text, estatus text,
    costoestandar numeric, idarea integer
);
CREATE TABLE bitacorasistema (
    fecha timestamp, usuario text, evento text, valores text, estacion text, idempresa text,
    seriefolio text, numcheque integer, usuariosolicita text, tipoalerta text
);
CREATE TABLE cancela (
    foliocheque text, comanda text, cantidad numeric, clave text, razon text, fecha timestamp,
    usuario text, precio numeric, idmotivocancela integer, idturno_cierre integer, procesado text
);
CREATE TABLE meseros (
    idmeserointerno integer, idmesero text, nombre text, contraseña text, tipo integer,
    fotografia text, visible text, idempresa text, tipoacceso text, capturarestringidamesas text,
    perfil text, monitormeserocolorfondo text, monitormeserocolorletra text,
    accesoindicadormesas text, turnoabierto text, comision text
);
CREATE TABLE movtosalmacen (
    fecha timestamp, movto integer, idcompra integer, traspaso text, invfisico text, insumo text,
    costo numeric, cantidad numeric, idpedido integer, enviadoacentral text, idalmacen integer,
    idconcepto text
);
CREATE TABLE movsinv (
    fecha timestamp, foliocheque text, movto integer, idcompra integer, traspaso text,
    invfisico text, idconcepto text, insumo text, costo numeric, cantidad numeric, idturno text,
    presentaciondestino text, idpedido integer, enviadoacentral text, idalmacen integer
);
CREATE TABLE productos (
    idproducto integer, descripcion text, idgrupo integer, nombrecorto text, comentario text,
    idinsumospresentaciones integer, descripcion_detalle text, idempresa text, precio numeric,
    impuesto1 numeric, impuesto2 numeric, impuesto3 numeric, preciosinimpuestos text,
    bloqueado text, precioabierto text, canjeablepuntos text, preciopuntos text, puntoscanje text,
    puntosextras text, lunesinicio text, lunesfin text, preciolunes text, lunesdiasalida text,
    martesinicio text, martesfin text, preciomartes text, martesdiasalida text,
    miercolesinicio text, miercolesfin text, preciomiercoles text, miercolesdiasalida text,
    juevesinicio text, juevesfin text, preciojueves text, juevesdiasalida text, viernesinicio text,
    viernesfin text, precioviernes text, viernesdiasalida text, sabadoinicio text, sabadofin text,
    preciosabado text, sabadodiasalida text, domingoinicio text, domingofin text,
    preciodomingo text, domingodiasalida text, aplicalunes text, aplicamartes text,
    aplicamiercoles text, aplicajueves text, aplicaviernes text, aplicasabado text,
    aplicadomingo text, excentoimpuestos text, secuenciacompuesto text,
    finalizarsecuenciacompuesto text, heredarmonitormodificadores text, comisionvendedor text,
    eliminarfiscal text, enviarproduccionsimodificador text, cargoadicional text,
    afectacomensales text, comensalesafectados text, descargar text, usarmultiplicadorprodcomp text,
    rentabilidadcedis text, idarea integer, permitirprodcompenmodif text, politicapuntos text,
    favorito text, idunidad integer, ocultarmitades text, dev_impuestoimporte3 text,
    impuestoimporte3 text, usa_imagen_monitor text, rutaimagen text, comisionprecio text
);
CREATE TABLE stockinsumos (
    idinsumo integer, idinsumospresentaciones integer, idalmacen integer, stockminimo numeric,
    stockideal numeric, stockmaximo numeric, idempresa text
);
CREATE TABLE tipodescuento (
    idtipodescuento text, desc_tipodescuento text, descuento numeric, Visible text
);
CREATE TABLE tipogastos (
    idtipogasto integer, descripcion text
);
CREATE TABLE turnos (
    idturnointerno integer, idturno text, fondo numeric, apertura timestamp, cierre timestamp,
    estacion text, cajero text, efectivo numeric, tarjeta numeric, vales numeric, credito numeric,
    procesadoweb text, idempresa text, enviadoacentral text, fechaenviado timestamp,
    usuarioenvio text, offline text, enviadoaf text, corte_enviado text,
    eliminartemporalesencierre text, idmesero text
);
CREATE TABLE tempcancela (
    foliocheque text, comanda text, cantidad numeric, clave text, razon text, fecha timestamp,
    usuario text, precio numeric, idmotivocancela integer, idturno_cierre integer, procesado text
);
CREATE TABLE cheques (
    folio integer, numcheque integer, fecha timestamp, cierre timestamp, mesa integer,
    nopersonas integer, idmesero text, pagado text, cancelado text, impreso text, cambio numeric,
    descuento numeric, idarearestaurant integer, tipodeservicio text, idturno text, estacion text,
    idtipodescuento text, propinapagada text, subtotal numeric, total numeric,
    descuentoimporte numeric, efectivo numeric, tarjeta numeric, vales numeric, otros numeric,
    propina numeric, propinatarjeta text, totalalimentos text, totalbebidas text, totalotros text,
    totaldescuentos text, totaldescuentoalimentos text, totaldescuentobebidas text,
    totaldescuentootros text, totalcortesias text, totalcortesiaalimentos text,
    totalcortesiabebidas text, totalcortesiaotros text, numerocuenta text, impresiones text,
    reabiertas text, subtotalsinimpuestos text, comentariodescuento text, usuariocancelo text,
    usuariodescuento text, usuarioapertura text, usuariopago text, descuentocriterio text
);
CREATE TABLE cheqdet (
    foliodet integer, hora timestamp, movimiento text, cantidad numeric, idproducto integer,
    descuento numeric, precio numeric, preciosinimpuestos text, comentario text, idestacion text,
    usuariodescuento text, comentariodescuento text, idtipodescuento text, idmeseroproducto integer,
    subtotalsrx text, totalsrx text, usuariocancelo text, usuarioapertura text, usuariopago text
);
CREATE TABLE tempcheqdet (
    foliodet integer, hora timestamp, movimiento text, cantidad numeric, idproducto integer,
    descuento numeric, precio numeric, preciosinimpuestos text, comentario text, idestacion text,
    usuariodescuento text, comentariodescuento text, idtipodescuento text, idmeseroproducto integer,
    subtotalsrx text, totalsrx text, usuariocancelo text, usuarioapertura text, usuariopago text
);
CREATE TABLE chequespagos (
    folio integer, idformadepago integer, importe numeric, propina numeric, tipodecambio text,
    referencia text, idturno_cierre integer, procesado text, sistema_envio text
);
CREATE TABLE tempcheques (
    folio integer, numcheque integer, cierre timestamp, mesa integer, nopersonas integer,
    idmesero text, pagado text, cancelado text, impreso text, cambio numeric, descuento numeric,
    idarearestaurant integer, tipodeservicio text, idturno text, estacion text,
    idtipodescuento text, propinapagada text, subtotal numeric, total numeric,
    descuentoimporte numeric, efectivo numeric, tarjeta numeric, vales numeric, otros numeric,
    propina numeric, propinatarjeta text, totalalimentos text, totalbebidas text, totalotros text,
    totaldescuentos text, totaldescuentoalimentos text, totaldescuentobebidas text,
    totaldescuentootros text, totalcortesias text, totalcortesiaalimentos text,
    totalcortesiabebidas text, totalcortesiaotros text, numerocuenta text, impresiones text,
    reabiertas text, subtotalsinimpuestos text, comentariodescuento text, usuariocancelo text,
    usuariodescuento text, usuarioapertura text, usuariopago text, descuentocriterio text,
    fecha timestamp
);
CREATE TABLE tempchequespagos (
    folio integer, idformadepago integer, importe numeric, propina numeric, tipodecambio text,
    referencia text, idturno_cierre integer, procesado text, sistema_envio text
);
CREATE TABLE almacen (
    idalmacen integer, nombre text, ultimofolio integer, idempresa text, tipo integer
);
CREATE TABLE areas (
    idarea integer, nombre text, WorkspaceId text
);
CREATE TABLE areasrestaurant (
    idarearestaurant integer, descripcion text, idtiposervicio integer, WorkspaceId text
);
CREATE TABLE subtipogastos (
    idsubtipogastos integer, descripcion text, idtipogasto integer, idtipogastos integer,
    idproveedor integer
);
CREATE TABLE configuracion (
    cortezinicio text, cortezfin text, cortezfindiasiguiente text, reindexado text
);
CREATE TABLE movtoscaja (
    folio integer, foliomovto integer, tipo integer, idturno text, concepto text, referencia text,
    importe numeric, fecha timestamp, cancelado text, usuariocancelo text, pagodepropina text,
    idempresa text, usuarioautoriza text, pagodecomision text, comisionista text,
    IdCashMovementType integer, IsMoneySafeGuard integer
);
CREATE TABLE CashMovementsType (
    IsEnabled integer, IdAccount text, Name text, Code integer, Id integer
);

INSERT INTO almacen (idalmacen, nombre, ultimofolio, idempresa, tipo) VALUES
    (1, 'Almacen general', 10, '1', 1), (2, 'Barra', 4, '1', 2);
INSERT INTO areas (idarea, nombre, WorkspaceId) VALUES (1, 'Salon', 'ws-1');
INSERT INTO areasrestaurant (idarearestaurant, descripcion, idtiposervicio, WorkspaceId) VALUES (1, 'Terraza', 1, 'ws-1');
INSERT INTO cheques (folio, numcheque, fecha, cierre, mesa, nopersonas, idmesero, pagado, total, efectivo, tarjeta) VALUES
    (101, 1, '2026-12-03 13:30:00', '2026-12-03 14:45:00', 4, 2, '7', '1', 350, 50, 300),
    (102, 2, '2026-11-20 20:00:00', '2026-11-20 21:00:00', 2, 3, '7', '1', 200, 200, 0),
    (103, 3, '2026-12-01 00:00:00', '2026-12-01 00:30:00', 1, 1, '7', '1', 80, 80, 0),
    (104, 4, '2026-12-05 21:10:00', NULL, 6, 4, '8', '0', 120, 120, 0);
INSERT INTO chequespagos (folio, idformadepago, importe, propina, tipodecambio, referencia) VALUES
    (101, 1, 300, 30, 1, 'VISA 1234'), (101, 2, 50, 0, 1, NULL), (102, 2, 200, 0, 1, NULL), (104, 2, 120, 10, 1, NULL);
INSERT INTO tempcheques (folio, numcheque, fecha, mesa, total) VALUES
    (201, 11, '2026-12-04 12:00:00', 3, 90), (202, 12, '2026-12-12 12:00:00', 5, 40);
INSERT INTO tempchequespagos (folio, idformadepago, importe) VALUES (201, 2, 90), (202, 2, 40);
INSERT INTO cheqdet (foliodet, hora, movimiento, cantidad, idproducto, precio) VALUES
    (101, '2026-12-03 13:35:00', 1, 2, 1, 175), (102, '2026-11-20 20:05:00', 1, 1, 1, 200);
INSERT INTO tempcheqdet (foliodet, hora, movimiento, cantidad, idproducto, precio) VALUES
    (201, '2026-12-04 12:05:00', 1, 1, 1, 90), (202, '2026-12-12 12:05:00', 1, 1, 2, 40);
INSERT INTO compras (idcompra, folio, fechaaplicacion, proveedor, foliofactura, total) VALUES
    (1, 1, '2026-12-02 09:00:00', '3', 'F-100', 140), (2, 2, '2026-11-25 09:00:00', '3', 'F-090', 60);
INSERT INTO comprasmovtos (idcompra, compra, idinsumo, cantidad, costo) VALUES
    (1, 1, 10, 5, 20), (1, 1, 11, 2, 20), (2, 2, 10, 3, 20);
INSERT INTO gastos (idgasto, folio, fecha, referencia, Idtipogasto, idsubtipogastos, idproveedor) VALUES
    (1, 1, '2026-12-06 18:00:00', 'Recibo de luz', 1, 1, 3), (2, 2, '2026-12-09 10:00:00', 'Gas', 1, 1, 3);
INSERT INTO gastosmovtos (idgasto, folio, cantidad, descripcion, costo, iva) VALUES
    (1, 1, 1, 'Consumo noviembre', 450, 72), (2, 2, 1, 'Tanque', 300, 48);
INSERT INTO movtosalmacen (fecha, movto, insumo, costo, cantidad, idalmacen, idconcepto) VALUES
    ('2026-12-02 10:00:00', 1, '10', 100, 5, 1, 'E01'),
    ('2026-12-03 11:00:00', 2, '10', 30, 1, 1, 'S01'),
    ('2026-11-15 11:00:00', 3, '11', 50, 2, 2, 'E01');
INSERT INTO movsinv (fecha, movto, idconcepto, insumo, costo, cantidad, idalmacen) VALUES
    ('2026-12-04 10:00:00', 1, 'E02', '11', 40, 2, 1),
    ('2026-12-04 12:00:00', 2, 'S02', '11', 15, 1, 1),
    ('2026-12-20 12:00:00', 3, 'S02', '10', 25, 1, 2);
INSERT INTO movtoscaja (folio, foliomovto, tipo, concepto, importe, fecha, comisionista, IdCashMovementType) VALUES
    (1, 1, 2, 'Retiro para cambio', 500, '2026-12-03 09:00:00', 'Luis', 1),
    (2, 2, 2, 'Retiro', 100, '2026-11-30 09:00:00', 'Ana', 1);
INSERT INTO CashMovementsType (Id, Name, Code, IsEnabled, IdAccount) VALUES (1, 'Retiro', 1, 1, '100-1'), (2, 'Deposito', 2, 1, '100-2');
INSERT INTO gruposi (idgruposi, descripcion, idclasificacion, prioridad) VALUES (1, 'Verduras', 1, 1), (2, 'Abarrotes', 1, 2);
INSERT INTO tipogastos (idtipogasto, descripcion) VALUES (1, 'Servicios');
INSERT INTO subtipogastos (idsubtipogastos, descripcion, idtipogasto, idproveedor) VALUES (1, 'Energia', 1, 3);
INSERT INTO insumos (idinsumo, descripcion, idgruposi, unidad) VALUES (10, 'Tomate', 1, 'KG'), (11, 'Arroz', 2, 'KG');
INSERT INTO insumosdetalle (idinsumo, idempresa, inventariable, costo) VALUES (10, '1', 1, 20), (11, '1', 1, 20);
INSERT INTO configuracion (cortezinicio, cortezfin, cortezfindiasiguiente, reindexado) VALUES ('06:00', '05:59', '1', '0');
INSERT INTO turnos (idturnointerno, idturno, fondo, apertura, cierre, estacion, cajero) VALUES
    (1, '1', 500, '2026-12-03 08:00:00', '2026-12-03 22:00:00', 'CAJA1', 'ANA');
