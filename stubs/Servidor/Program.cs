// Replacement for the app's backend: an ASP.NET Core minimal API on 127.0.0.1 that answers every
// call the app makes (POST /api/<name>.php with a multipart form) from its seed data and the
// state it keeps in memory, and serves the profile photos uploaded to it under /fotos/.
using System.Globalization;
using System.Text.Json;
using Servidor;

var builder = WebApplication.CreateBuilder(args);
if (!args.Any(a => a.StartsWith("--urls")))
{
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
}
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

var rutaSemilla = app.Configuration["semilla"] ?? Path.Combine(AppContext.BaseDirectory, "semilla.json");
var backend = new Backend(JsonSerializer.Deserialize<Semilla>(File.ReadAllText(rutaSemilla)));

app.MapPost("/api/{nombre}.php", async (string nombre, HttpRequest peticion) =>
{
    var formulario = peticion.HasFormContentType ? await peticion.ReadFormAsync() : null;
    var campos = new Dictionary<string, string>();
    IFormFile foto = null;
    if (formulario != null)
    {
        foreach (var campo in formulario)
        {
            campos[campo.Key.Trim()] = campo.Value.ToString();
        }
        foto = formulario.Files.FirstOrDefault(f => f.Name.Trim() == "url_imagen");
    }
    byte[] bytesFoto = null;
    if (foto != null)
    {
        using var memoria = new MemoryStream();
        await foto.CopyToAsync(memoria);
        bytesFoto = memoria.ToArray();
    }
    string baseFotos = peticion.Scheme + "://" + peticion.Host + "/fotos/";
    lock (backend)
    {
        return Results.Json(backend.Atender(nombre, campos, bytesFoto, baseFotos));
    }
});

app.MapGet("/fotos/{archivo}", (string archivo) =>
{
    lock (backend)
    {
        return backend.Fotos.TryGetValue(archivo, out var bytes) ? Results.File(bytes, "image/jpeg") : Results.NotFound();
    }
});

app.Run();

namespace Servidor
{
    /// <summary>What each call does with the state; every answer has the app's envelope.</summary>
    public class Backend
    {
        readonly Semilla datos;
        readonly List<Reserva> reservas = new();
        public Dictionary<string, byte[]> Fotos { get; } = new();
        string baseFotos = "";

        public Backend(Semilla semilla)
        {
            datos = semilla;
        }

        static object Respuesta(string codigo, string mensaje, object contenido, bool exito = true)
        {
            return new Dictionary<string, object>
            {
                ["success"] = exito ? "1" : "0",
                ["codigoRespuesta"] = codigo,
                ["mensaje"] = mensaje,
                ["datos"] = contenido
            };
        }

        static object Falla(string codigo, string mensaje) => Respuesta(codigo, mensaje, new Dictionary<string, object>(), false);

        static string Texto(int numero) => numero.ToString(CultureInfo.InvariantCulture);

        static int Entero(string texto)
        {
            return int.TryParse((texto ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;
        }

        public object Atender(string nombre, Dictionary<string, string> campos, byte[] foto, string fotos)
        {
            baseFotos = fotos;
            string C(string campo) => campos.TryGetValue(campo, out var valor) ? valor : "";
            switch (nombre)
            {
                case "gs0-0": return IniciarSesion(C("correo"), C("password"), C("token_notification"));
                case "gs0-1": return Registrar(C("nombre_completo"), C("correo"), C("telefono_principal"), C("password"), C("id_ciudad"), C("token"));
                case "gs0-2": return RecuperarPassword(C("correo"));
                case "gs0-3": return Listas(C("solicitud"));
                case "gs0-4": return CambiarPassword(C("correo"), C("contrasena"), C("contrasena_actual"));
                case "gs0-5": return CerrarSesion(C("correo"));
                case "gs1-0": return TraerPerfil(C("id_usuario"));
                case "gs1-1": return GuardarPerfil(campos, foto);
                case "gs2-0": return Horarios(C("idEstilista"));
                case "gs2-1": return Profesionales(C("idCiudad"), C("latitud"), C("longitud"), C("paginacion"), C("filtro"), C("filtro_valor"));
                case "gs2-2": return ServiciosYFotos(C("idEstilista"), C("idServicio"));
                case "gs2-3": return Agendar(campos);
                case "gs2-4": return ServiciosParaAgendar(C("idEstilista"));
                case "gs2-5": return MisServicios(C("idCliente"), C("estado"), C("paginacion"));
                case "gs2-6": return DetalleServicio(C("clientes_servicios_id"));
                case "gs2-5-1": return Cancelar(C("idServicioCliente"), C("motivo"));
                case "gs2-5-2": return Calificar(C("idServicioCliente"), C("calificacion"), C("observacion_adicional"));
                case "gs2-7": return MisBonos(C("clientes_id"));
                case "gs2-8": return ValidarBono(C("barberos_bonos_id"));
                case "gs3-0": return Version(C("SO"));
                case "gs4-0": return Puntos(C("clientes_id"));
                case "gs4-1": return Reclamar(C("clientes_id"), C("premios_go_id"));
                default: return Falla("900", "Servicio desconocido: " + nombre);
            }
        }

        // ------------------------------------------------------------ users

        Usuario PorCorreo(string correo) => datos.usuarios.FirstOrDefault(u => string.Equals(u.correo, correo.Trim(), StringComparison.OrdinalIgnoreCase));

        Usuario PorId(string id) => datos.usuarios.FirstOrDefault(u => Texto(u.id) == id.Trim());

        string Foto(string nombre) => string.IsNullOrEmpty(nombre) || nombre.StartsWith("http") ? nombre ?? "" : baseFotos + nombre;

        object Perfil(Usuario u) => new Dictionary<string, string>
        {
            ["ID"] = Texto(u.id),
            ["NOMBRE_COMPLETO"] = u.nombre,
            ["CORREO"] = u.correo,
            ["TELEFONO_PRINCIPAL"] = u.telefono,
            ["CIUDAD_ID"] = u.ciudadId,
            ["DIRECCION_TIPOVIA_ID"] = string.IsNullOrEmpty(u.tipoViaId) ? "0" : u.tipoViaId,
            ["DIR_VIAPRINCIPAL"] = u.viaPrincipal,
            ["DIR_VIASECUNDARIA"] = u.viaSecundaria,
            ["DIR_NUMERO"] = u.numero,
            ["DIR_ESPECIFICACION"] = u.especificacion,
            ["BARRIO"] = u.barrio,
            ["TELEFONO_SECUNDARIO"] = u.telefonoSecundario,
            ["URL_IMAGEN"] = Foto(u.urlImagen),
            ["puntos_go"] = Texto(u.puntos)
        };

        object IniciarSesion(string correo, string password, string token)
        {
            var u = PorCorreo(correo);
            if (u == null || u.password != password)
            {
                return Falla("400", "El correo o la contraseña no son correctos");
            }
            u.token = token;
            return Respuesta("202", "Bienvenido", Perfil(u));
        }

        object Registrar(string nombre, string correo, string telefono, string password, string ciudad, string token)
        {
            if (PorCorreo(correo) != null)
            {
                return Falla("401", "El correo " + correo.Trim() + " ya está registrado");
            }
            if (datos.ciudades.All(c => c["ID_CIUDAD"] != ciudad))
            {
                return Falla("401", "Elige una ciudad de la lista");
            }
            var u = new Usuario
            {
                id = datos.usuarios.Select(x => x.id).DefaultIfEmpty(0).Max() + 1,
                nombre = nombre.Trim(),
                correo = correo.Trim(),
                telefono = telefono.Trim(),
                password = password,
                ciudadId = ciudad,
                token = token
            };
            datos.usuarios.Add(u);
            return Respuesta("200", "Tu cuenta fue creada", Perfil(u));
        }

        object RecuperarPassword(string correo)
        {
            var u = PorCorreo(correo);
            if (u == null)
            {
                return Falla("404", "No encontramos una cuenta con el correo " + correo.Trim());
            }
            return Respuesta("206", "Enviamos a " + u.correo + " las instrucciones para recuperar tu contraseña", Perfil(u));
        }

        object CambiarPassword(string correo, string nueva, string actual)
        {
            var u = PorCorreo(correo);
            if (u == null || u.password != actual)
            {
                return Falla("406", "La contraseña actual no es correcta");
            }
            u.password = nueva;
            return Respuesta("206", "Tu contraseña fue cambiada", new Dictionary<string, object>());
        }

        object CerrarSesion(string correo)
        {
            var u = PorCorreo(correo);
            if (u == null)
            {
                return Falla("404", "No encontramos la cuenta");
            }
            u.token = "";
            return Respuesta("206", "Sesión cerrada", new Dictionary<string, object>());
        }

        object Listas(string solicitud)
        {
            switch (solicitud)
            {
                case "ciudades": return Respuesta("202", "Ciudades", datos.ciudades);
                case "tipovia": return Respuesta("202", "Tipos de vía", datos.tiposVia);
                case "contacto": return Respuesta("202", "Contacto", datos.contacto);
                default: return Falla("400", "Solicitud desconocida");
            }
        }

        object SesionTerminada(string codigo) => Falla(codigo, "Tu sesión ha finalizado, inicia sesión de nuevo");

        object TraerPerfil(string id)
        {
            var u = PorId(id);
            if (u == null)
            {
                return SesionTerminada("405");
            }
            return Respuesta("202", "Perfil", new Dictionary<string, object> { ["datos_usuario"] = Perfil(u), ["datos_ciudad"] = datos.ciudades });
        }

        object GuardarPerfil(Dictionary<string, string> campos, byte[] foto)
        {
            string C(string campo) => campos.TryGetValue(campo, out var valor) ? valor.Trim() : "";
            var u = PorId(C("id_usuario"));
            if (u == null)
            {
                return SesionTerminada("402");
            }
            if (C("nombre_completo") == "" || C("correo_electronico") == "" || C("telefono_principal") == "")
            {
                return Falla("402", "El nombre, el correo y el teléfono son obligatorios");
            }
            var otro = PorCorreo(C("correo_electronico"));
            if (otro != null && otro != u)
            {
                return Falla("401", "El correo " + C("correo_electronico") + " ya está registrado");
            }
            u.nombre = C("nombre_completo");
            u.correo = C("correo_electronico");
            u.telefono = C("telefono_principal");
            if (datos.ciudades.Any(c => c["ID_CIUDAD"] == C("id_ciudad")))
            {
                u.ciudadId = C("id_ciudad");
            }
            u.tipoViaId = C("id_tipo_via") == "" ? "0" : C("id_tipo_via");
            u.viaPrincipal = C("via_principal");
            u.viaSecundaria = C("via_secundaria");
            u.numero = C("numero");
            u.especificacion = C("especificacion_adicional");
            u.barrio = C("barrio");
            u.telefonoSecundario = C("telefono_alternativo");
            if (foto != null && foto.Length > 0)
            {
                string archivo = "perfil_" + u.id + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".jpeg";
                Fotos[archivo] = foto;
                u.urlImagen = archivo;
            }
            return Respuesta("201", "Tu perfil fue actualizado", Perfil(u));
        }

        // ------------------------------------------------------------ professionals

        Profesional Profesional(string id) => datos.profesionales.FirstOrDefault(p => p.id == id.Trim());

        static double Distancia(double lat1, double lon1, double lat2, double lon2)
        {
            double R = 6371, dLat = (lat2 - lat1) * Math.PI / 180, dLon = (lon2 - lon1) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * Math.PI / 180) * Math.Cos(lat2 * Math.PI / 180) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return R * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        static string Estrellas(Profesional p)
        {
            if (p.calificaciones.Count == 0)
            {
                return "1";
            }
            return Texto(Math.Clamp((int)Math.Round(p.calificaciones.Average(), MidpointRounding.AwayFromZero), 1, 5));
        }

        static bool Cumple(Profesional p, string filtro, string valor)
        {
            switch (filtro)
            {
                case "genero": return p.servicios.Any(s => s.genero == valor);
                case "servicio": return p.servicios.Any(s => s.nombre == valor);
                case "profesional": return p.alias == valor;
                default: return true;
            }
        }

        object Profesionales(string ciudad, string latitud, string longitud, string paginacion, string filtro, string valor)
        {
            var deLaCiudad = datos.profesionales.Where(p => p.ciudadId == ciudad.Trim()).ToList();
            if (filtro == "filtro")
            {
                IEnumerable<string> nombres = valor switch
                {
                    "genero" => deLaCiudad.SelectMany(p => p.servicios.Select(s => s.genero)),
                    "servicio" => deLaCiudad.SelectMany(p => p.servicios.Select(s => s.nombre)),
                    "profesional" => deLaCiudad.Select(p => p.alias),
                    _ => Enumerable.Empty<string>()
                };
                var opciones = nombres.Where(n => !string.IsNullOrEmpty(n)).Distinct().OrderBy(n => n, StringComparer.Create(new CultureInfo("es-CO"), true));
                return Respuesta("202", "Filtros", new Dictionary<string, object> { ["datos_filtro"] = opciones.Select(n => new Dictionary<string, string> { ["filtro_nombre"] = n }).ToList() });
            }
            bool conUbicacion = double.TryParse(latitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) & double.TryParse(longitud, NumberStyles.Float, CultureInfo.InvariantCulture, out var lon);
            var lista = deLaCiudad.Where(p => string.IsNullOrEmpty(valor) || Cumple(p, filtro, valor))
                .Select(p => (p, km: conUbicacion ? Distancia(lat, lon, p.latitud, p.longitud) : (double?)null))
                .OrderBy(x => x.km ?? 0).ThenBy(x => Entero(x.p.id)).ToList();
            int pagina = Math.Max(1, Entero(paginacion));
            var tarjetas = lista.Skip((pagina - 1) * datos.porPagina).Take(datos.porPagina).Select(x => new Dictionary<string, string>
            {
                ["id"] = x.p.id,
                ["alias"] = x.p.alias,
                ["descripcion"] = x.p.descripcion,
                ["estado_servicio"] = x.p.disponible ? "Disponible" : "No disponible",
                ["estrellas"] = Estrellas(x.p),
                ["distancia_km"] = x.km.HasValue ? x.km.Value.ToString("0.0", CultureInfo.InvariantCulture) + " km" : "",
                // Travel time at 25 km/h through the city.
                ["distancia_tiempo"] = x.km.HasValue ? Texto(Math.Max(1, (int)Math.Ceiling(x.km.Value / 25 * 60))) + " min" : "",
                ["foto_portada"] = Foto(x.p.fotoPortada)
            }).ToList();
            return Respuesta("202", tarjetas.Count == 0 ? "No hay más profesionales" : "Profesionales", new Dictionary<string, object> { ["datos_barberias"] = tarjetas });
        }

        int VecesAgendado(string servicioId) => reservas.Where(r => r.estado != "Cancelado").SelectMany(r => r.items).Where(i => i.servicioId == servicioId).Sum(i => i.cantidad);

        object ServiciosYFotos(string idEstilista, string idServicio)
        {
            var p = Profesional(idEstilista);
            if (p == null)
            {
                return Falla("400", "No encontramos al profesional");
            }
            if (!string.IsNullOrEmpty(idServicio))
            {
                var servicio = p.servicios.FirstOrDefault(s => s.id == idServicio.Trim());
                var fotos = servicio == null ? new List<Dictionary<string, string>>() : servicio.fotos.Select(f => new Dictionary<string, string> { ["foto"] = Foto(f) }).ToList();
                return Respuesta("202", "Fotos", new Dictionary<string, object> { ["datos_foto"] = fotos });
            }
            var servicios = p.servicios.Select(s => new Dictionary<string, string>
            {
                ["genero"] = s.genero,
                ["icono"] = s.icono,
                ["idServicio"] = s.id,
                ["servicio"] = s.nombre,
                ["cant_servicios"] = Texto(VecesAgendado(s.id)),
                ["descripcion"] = s.descripcion,
                ["valor"] = Texto(s.valor),
                ["duracion"] = Texto(s.duracion),
                ["recargo_horario"] = Texto(s.recargoHorario),
                ["puntos_go"] = Texto(s.puntosGo)
            }).ToList();
            return Respuesta("202", "Servicios", new Dictionary<string, object> { ["datos_estilista"] = servicios });
        }

        object ServiciosParaAgendar(string idEstilista)
        {
            var p = Profesional(idEstilista);
            var servicios = (p?.servicios ?? new List<Servicio>()).Select(s => new Dictionary<string, string>
            {
                ["barbero_servicio_id"] = p.id + "-" + s.id,
                ["servicio_id"] = s.id,
                ["nombre"] = s.nombre,
                ["descripcion"] = s.descripcion,
                ["valor"] = Texto(s.valor),
                ["icono"] = s.icono,
                ["genero"] = s.genero,
                ["valor_con_cantidad"] = "0",
                ["duracion"] = Texto(s.duracion),
                ["recargo_horario"] = Texto(s.recargoHorario),
                ["puntos_go"] = Texto(s.puntosGo),
                ["cantidad"] = "0"
            }).ToList();
            return Respuesta("202", "Servicios", new Dictionary<string, object> { ["datos_estilista"] = servicios });
        }

        // ------------------------------------------------------------ slots and bookings

        /// <summary>Free slots of the coming days (from the next hour on), less booked ones.</summary>
        List<(string fecha, string hora)> Libres(Profesional p)
        {
            var libres = new List<(string, string)>();
            var ahora = DateTime.Now;
            var desde = TimeSpan.Parse(p.desde, CultureInfo.InvariantCulture);
            var hasta = TimeSpan.Parse(p.hasta, CultureInfo.InvariantCulture);
            for (int dia = 0; dia < datos.diasAgenda; dia++)
            {
                var fecha = DateTime.Today.AddDays(dia);
                for (var hora = desde; hora < hasta; hora += TimeSpan.FromMinutes(Math.Max(15, p.cadaMinutos)))
                {
                    if (fecha + hora <= ahora)
                    {
                        continue;
                    }
                    string f = fecha.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), h = hora.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
                    if (!reservas.Any(r => r.activa && r.estado == "Agendado" && r.profesionalId == p.id && r.fecha == f && r.hora == h))
                    {
                        libres.Add((f, h));
                    }
                }
            }
            return libres;
        }

        static string HoraVisible(string hora)
        {
            var t = DateTime.ParseExact(hora, "HH:mm", CultureInfo.InvariantCulture);
            return t.ToString("h:mm tt", CultureInfo.InvariantCulture);
        }

        static string FechaVisible(string fecha)
        {
            return DateTime.ParseExact(fecha, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("ddd d MMM", new CultureInfo("es-CO"));
        }

        object Horarios(string idEstilista)
        {
            var p = Profesional(idEstilista);
            if (p == null)
            {
                // The call carries no user, only the professional; an unknown one ends the session.
                return SesionTerminada("406");
            }
            var horarios = Libres(p).Select(l => new Dictionary<string, string>
            {
                ["horario_disponible"] = FechaVisible(l.fecha) + " - " + HoraVisible(l.hora),
                ["fecha"] = l.fecha,
                ["hora"] = l.hora
            }).ToList();
            return Respuesta("202", horarios.Count == 0 ? "No hay horarios disponibles" : "Horarios", new Dictionary<string, object> { ["datos_horarios"] = horarios });
        }

        Bono BonoUsable(string id, int clienteId, out string problema)
        {
            var bono = datos.bonos.FirstOrDefault(b => b.id == id.Trim());
            problema = null;
            if (bono == null || (clienteId > 0 && bono.clienteId != clienteId))
            {
                problema = "El bono no existe";
            }
            else if (bono.usado)
            {
                problema = "Este bono ya fue usado";
            }
            else if (string.Compare(bono.vigenciaHasta, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), StringComparison.Ordinal) < 0)
            {
                problema = "Este bono venció el " + bono.vigenciaHasta;
            }
            return problema == null ? bono : null;
        }

        object Agendar(Dictionary<string, string> campos)
        {
            string C(string campo) => campos.TryGetValue(campo, out var valor) ? valor.Trim() : "";
            var u = PorId(C("idCliente"));
            var p = Profesional(C("idEstilista"));
            if (u == null || p == null)
            {
                return Falla("402", "No pudimos agendar: el cliente o el profesional no existe");
            }
            if (!p.disponible)
            {
                return Falla("402", p.alias + " no está disponible en este momento");
            }
            string hora = C("hora_servicio").Length >= 5 ? C("hora_servicio").Substring(0, 5) : C("hora_servicio");
            if (!Libres(p).Contains((C("fecha_servicio"), hora)))
            {
                return Falla("402", "El horario elegido ya no está disponible, elige otro");
            }
            var items = new List<Item>();
            try
            {
                foreach (var item in JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(C("items")) ?? new())
                {
                    string servicioId = item.TryGetValue("servicio_id", out var sid) ? sid.ToString() : "";
                    int cantidad = item.TryGetValue("cantidad", out var cant) ? Entero(cant.ToString()) : 0;
                    var servicio = p.servicios.FirstOrDefault(s => s.id == servicioId);
                    if (servicio != null && cantidad > 0)
                    {
                        items.Add(new Item { servicioId = servicio.id, nombre = servicio.nombre, icono = servicio.icono, cantidad = cantidad, valor = servicio.valor, duracion = servicio.duracion, puntosGo = servicio.puntosGo });
                    }
                }
            }
            catch (JsonException)
            {
            }
            if (items.Count == 0)
            {
                return Falla("402", "Elige al menos un servicio");
            }
            Bono bono = null;
            if (C("barberos_bonos_id") != "")
            {
                bono = BonoUsable(C("barberos_bonos_id"), u.id, out var problema);
                if (bono == null)
                {
                    return Falla("402", problema);
                }
                bono.usado = true;
            }
            var reserva = new Reserva
            {
                id = reservas.Count + 1,
                clienteId = u.id,
                profesionalId = p.id,
                items = items,
                fecha = C("fecha_servicio"),
                hora = hora,
                direccion = new Dictionary<string, string>
                {
                    ["tipo_via"] = C("tipo_via"),
                    ["via_principal"] = C("via_principal"),
                    ["via_secundaria"] = C("via_secundaria"),
                    ["numero"] = C("numero"),
                    ["especificacion_adicional"] = C("especificacion_adicional")
                },
                telefono = C("telefono"),
                peticion = C("peticion_especial"),
                bonoId = bono?.id ?? "",
                total = C("total"),
                subtotal = C("subtotal"),
                recargo = C("recargo_horario")
            };
            reserva.codigo = "GR-" + reserva.id.ToString("D4", CultureInfo.InvariantCulture);
            reservas.Add(reserva);
            int minutos = items.Sum(i => i.duracion * i.cantidad);
            return Respuesta("202", "Tu servicio fue agendado", new Dictionary<string, object>
            {
                ["datos_servicio"] = new Dictionary<string, string>
                {
                    ["codigo"] = reserva.codigo,
                    ["duracion"] = Texto(minutos) + " min",
                    ["hora"] = HoraVisible(hora)
                }
            });
        }

        object MisServicios(string idCliente, string estado, string paginacion)
        {
            bool activos = estado.Trim() != "2";
            int pagina = Math.Max(1, Entero(paginacion));
            var lista = reservas.Where(r => Texto(r.clienteId) == idCliente.Trim() && r.activa == activos)
                .OrderByDescending(r => r.fecha + r.hora).Skip((pagina - 1) * datos.porPagina).Take(datos.porPagina)
                .Select(r =>
                {
                    var p = Profesional(r.profesionalId);
                    return new Dictionary<string, string>
                    {
                        ["id"] = Texto(r.id),
                        ["profesional"] = p.alias,
                        ["agendamiento"] = FechaVisible(r.fecha) + " - " + HoraVisible(r.hora),
                        ["valor"] = r.total,
                        ["estado"] = r.estado,
                        ["clientes_id"] = Texto(r.clienteId),
                        ["calificacion"] = r.calificacion,
                        ["peticion_especial"] = r.peticion,
                        ["foto_portada"] = Foto(p.fotoPortada),
                        ["barberos_bonos_id"] = r.bonoId,
                        ["puntos_go"] = Texto(r.items.Sum(i => i.puntosGo * i.cantidad))
                    };
                }).ToList();
            return Respuesta("202", lista.Count == 0 ? "No hay más servicios" : "Mis servicios", new Dictionary<string, object> { ["datos_servicios"] = lista });
        }

        Reserva ReservaPorId(string id) => reservas.FirstOrDefault(r => Texto(r.id) == id.Trim());

        object DetalleServicio(string id)
        {
            var r = ReservaPorId(id);
            if (r == null)
            {
                return Falla("400", "No encontramos el servicio");
            }
            var detalle = r.items.Select(i => new Dictionary<string, string>
            {
                ["servicio"] = i.nombre,
                ["icono"] = i.icono,
                ["total"] = Texto(i.valor * i.cantidad),
                ["cantidad"] = Texto(i.cantidad)
            }).ToList();
            return Respuesta("202", "Detalle", new Dictionary<string, object> { ["datos_detalle"] = detalle });
        }

        object Cancelar(string id, string motivo)
        {
            var r = ReservaPorId(id);
            if (r == null || !r.activa)
            {
                return Falla("400", "Este servicio ya no se puede cancelar");
            }
            r.activa = false;
            r.estado = "Cancelado";
            r.motivo = motivo;
            var bono = datos.bonos.FirstOrDefault(b => b.id == r.bonoId);
            if (bono != null)
            {
                bono.usado = false;
            }
            return Respuesta("204", "Tu servicio fue cancelado", new Dictionary<string, object> { ["datos_detalle"] = new List<object>() });
        }

        object Calificar(string id, string calificacion, string observacion)
        {
            var r = ReservaPorId(id);
            if (r == null || !r.activa)
            {
                return Falla("400", "Este servicio ya no se puede calificar");
            }
            int estrellas = Math.Clamp(Entero(calificacion), 0, 5);
            r.activa = false;
            r.estado = "Finalizado";
            r.calificacion = Texto(estrellas);
            r.observacion = observacion;
            Profesional(r.profesionalId).calificaciones.Add(estrellas);
            var u = datos.usuarios.FirstOrDefault(x => x.id == r.clienteId);
            if (u != null)
            {
                u.puntos += r.items.Sum(i => i.puntosGo * i.cantidad);
            }
            return Respuesta("202", "Gracias por calificar el servicio", new Dictionary<string, object> { ["datos_detalle"] = new List<object>() });
        }

        // ------------------------------------------------------------ vouchers and points

        Dictionary<string, string> TarjetaBono(Bono b)
        {
            var p = Profesional(b.profesionalId);
            string hoy = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            return new Dictionary<string, string>
            {
                ["foto_portada"] = Foto(p?.fotoPortada),
                ["idEstilista"] = b.profesionalId,
                ["barberos_bonos_id"] = b.id,
                ["valor"] = Texto(b.valor),
                ["alias"] = p?.alias ?? "",
                ["vigencia_hasta"] = b.vigenciaHasta,
                ["cliente_id"] = Texto(b.clienteId),
                ["estado"] = b.usado ? "Usado" : string.Compare(b.vigenciaHasta, hoy, StringComparison.Ordinal) < 0 ? "Vencido" : "Vigente"
            };
        }

        object MisBonos(string idCliente)
        {
            var bonos = datos.bonos.Where(b => Texto(b.clienteId) == idCliente.Trim()).Select(TarjetaBono).ToList();
            return Respuesta("202", bonos.Count == 0 ? "No tienes bonos" : "Bonos", new Dictionary<string, object> { ["datos_bonos"] = bonos });
        }

        object ValidarBono(string id)
        {
            var bono = BonoUsable(id, 0, out var problema);
            if (bono == null)
            {
                return Falla("406", problema);
            }
            return Respuesta("206", "Bono válido", new Dictionary<string, object> { ["datos_bonos"] = new List<object> { TarjetaBono(bono) } });
        }

        object Puntos(string idCliente)
        {
            var u = PorId(idCliente);
            if (u == null)
            {
                return SesionTerminada("406");
            }
            return Respuesta("202", "Puntos GO", new Dictionary<string, object>
            {
                ["datos_premios"] = datos.premios.Select(p => new Dictionary<string, string>
                {
                    ["id"] = p.id,
                    ["ptos_requeridos"] = p.ptos_requeridos,
                    ["descripcion"] = p.descripcion,
                    ["icono"] = p.icono,
                    ["valor_bono"] = p.valor_bono
                }).ToList(),
                ["puntos_actuales"] = Texto(u.puntos)
            });
        }

        object Reclamar(string idCliente, string idPremio)
        {
            var u = PorId(idCliente);
            var premio = datos.premios.FirstOrDefault(p => p.id == idPremio.Trim());
            if (u == null || premio == null)
            {
                return Falla("406", "No pudimos reclamar el premio");
            }
            int requeridos = Entero(premio.ptos_requeridos);
            if (u.puntos < requeridos)
            {
                return Falla("406", "Te faltan " + Texto(requeridos - u.puntos) + " puntos para reclamar este premio");
            }
            u.puntos -= requeridos;
            datos.bonos.Add(new Bono
            {
                id = Texto(datos.bonos.Select(b => Entero(b.id)).DefaultIfEmpty(0).Max() + 1),
                profesionalId = premio.profesionalId,
                clienteId = u.id,
                valor = Entero(premio.valor_bono),
                vigenciaHasta = DateTime.Today.AddMonths(3).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
            });
            return Respuesta("204", "Reclamaste tu premio: encontrarás el bono en Bonos", new Dictionary<string, object>());
        }

        object Version(string so)
        {
            if (!datos.version.TryGetValue(so.Trim(), out var v))
            {
                return Falla("400", "Sistema operativo desconocido");
            }
            return Respuesta(v.codigo, v.mensaje, new Dictionary<string, string> { ["urlApple"] = v.urlApple ?? "", ["urlAndroid"] = v.urlAndroid ?? "", ["url"] = v.url ?? "" });
        }
    }
}
