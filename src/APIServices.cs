using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Forms;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using System.IO;

namespace GardeRel
{
    /// <summary>
    /// Every request is a multipart POST through postAsyncData. Each public method builds an n×2
    /// array of {value, field name} and deserializes "datos" into its own type, returning that item
    /// (or null) with the raw Response.
    /// </summary>
    public static class APIServices
    {
        public static string BaseUrl = "";
        private enum ServerEnvironment { development, production }

        public static int testDelay = 0;


        public static void initAPIServices()
        {
            // BaseUrl is copied once here. Later changes to App.rutaUniversalApi do not reach
            // createClient unless BaseUrl is empty again.
            BaseUrl = App.rutaUniversalApi;          
            createClient();
            
            
            createClient();
        }

        /// <summary>
        /// Only the direct InnerException is inspected, and only WebExceptionStatus.ConnectFailure
        /// counts. Timeouts, name-resolution failures or a more deeply nested WebException return
        /// false and get the generic message.
        /// </summary>
        public static bool checkInternetError(Exception e)
        {
            if (e.InnerException != null)
            {
                if (e.InnerException is WebException)
                {
                    if (((WebException)e.InnerException).Status == WebExceptionStatus.ConnectFailure)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        public static HttpClient createClient()
        {
            // Falls back to App.rutaUniversalApi while BaseUrl is still empty. This lets requests
            // made before initAPIServices still get an address.
            HttpClient httpClient = DependencyService.Get<IHttpManager>().createClient(string.IsNullOrEmpty(BaseUrl) ? App.rutaUniversalApi : BaseUrl);

            // Clearing first leaves JSON as the only accepted type, even if the platform client
            // arrives with Accept headers of its own.
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            return httpClient;
        }

        /// <summary>
        /// The flag is compared as text. A JSON "success": "1" or "success": 1 passes. Values such
        /// as 0, 2, true or a missing key all count as failure.
        /// </summary>
        public static bool checkSuccess(JObject jsonObj)
        {
            JToken rawSuccess;
            if (jsonObj.TryGetValue("success", out rawSuccess))
            {
                if (rawSuccess.Value<string>().ToString() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
            else
            {
                return false;
            }
        }

        //esta es la funcion que hara el envio de los datos de manera rápida:
        public async static Task<Response> postAsyncData(string url, Object[,] data)
        {
            // Building the form, sending it and parsing the reply all sit inside this try. No
            // exception reaches the caller, who always gets a Response.
            try
            {
                // A new client is built and disposed on every call, so no headers or cookies carry
                // over between requests.
                using (var httpClient = createClient())
                {
                    using (var formData = new MultipartFormDataContent())
                    {
                        for (int count = 0; count < data.GetLength(0); count++)
                        {
                            // Each row is {value, field name}. A row is skipped when the value is
                            // null or the name is not a non-empty string. An empty string value is
                            // still sent as an empty field, which is why callers turn null into ""
                            // for fields that must always be present.
                            if (data[count, 0] != null && data[count, 1] != null && data[count, 1] is string && !String.IsNullOrEmpty(data[count, 1] as string))
                            {
                                string name = data[count, 1] as string;

                                // Only string, int and double values become text parts, through
                                // ToString(). A row of any other type, and not a FileEntry, is
                                // dropped without error: bool, long, decimal and DateTime all fall
                                // out this way.
                                if (data[count, 0] is string || data[count, 0] is int || data[count, 0] is double)
                                {
                                    formData.Add(new StringContent(data[count, 0].ToString()), name);
                                }

                                if (data[count, 0] is FileEntry)
                                {
                                    FileEntry ficheroEntrada = (FileEntry)data[count, 0];

                                    // A FileEntry whose stream is null, as Guardar_Perfil builds
                                    // when there is no image, adds no part at all, so the server
                                    // receives no url_imagen field.
                                    if (ficheroEntrada.stream != null && !String.IsNullOrEmpty(ficheroEntrada.mimeType))
                                    {
                                        // The part takes ownership of the stream: disposing
                                        // formData at the end of the using block also disposes it,
                                        // so a FileEntry stream can't be read again after the
                                        // call.
                                        var dataStream = new StreamContent(ficheroEntrada.stream);
                                        dataStream.Headers.ContentType = new MediaTypeHeaderValue(ficheroEntrada.mimeType);
                                        // The file name comes from the local clock, and the
                                        // extension is always ".jpeg" whatever mimeType says. For
                                        // example, 14:05:09.123456 gives
                                        // "Ixranix_14_05_09_123456.jpeg". Two uploads in the same
                                        // microsecond would share a name.
                                        formData.Add(dataStream, name, "Ixranix_" + DateTime.Now.ToString("HH_mm_ss_ffffff") + ".jpeg");
                                    }
                                }
                            }
                        }
                        // The HTTP status code is never checked. Any body is parsed as JSON. A
                        // non-JSON error page makes DeserializeObject throw and ends in the
                        // generic message below.
                        var response = await httpClient.PostAsync(url, formData);
                        var stringResponse = await response.Content.ReadAsStringAsync();
                        var jsonResponse = JsonConvert.DeserializeObject<JObject>(stringResponse);

                        // isSuccessful depends only on the "success" key, never on the HTTP
                        // status.
                        var isSuccessful = checkSuccess(jsonResponse);

                        // Stays empty when the reply has no codigoRespuesta. The same holds for
                        // mensaje below.
                        var codRespuesta = "";
                        JToken resultCodigo;
                        if (jsonResponse.TryGetValue("codigoRespuesta", out resultCodigo))
                        {
                            codRespuesta = resultCodigo.Value<string>();
                        }
                        
                        var mensaje = "";
                        JToken resultMensaje;
                        if (jsonResponse.TryGetValue("mensaje", out resultMensaje))
                        {
                            mensaje = resultMensaje.Value<string>();
                        }

                        JToken rawDatos = null;
                        // An absent datos becomes a JSON null, which every wrapper reads as a null
                        // item, keeping the server's mensaje.
                        jsonResponse.TryGetValue("datos", out rawDatos);
                        rawDatos = rawDatos ?? JValue.CreateNull();

                        // datos is passed on even when success is false. The typed wrappers below
                        // parse it regardless, so callers must check the Response flag, not just
                        // whether the item is null.
                        return new Response(isSuccessful, rawDatos, mensaje, codRespuesta);
                    }
                }
            }
            catch (Exception ex)
            {
                if (checkInternetError(ex))
                {
                    // Only a failed connection gets this message. Any other exception falls
                    // through to the generic one below.
                    return new Response(false, null, "There was an unexpected error connecting to the server, check your internet connection and try again.", "");
                }
            }

            // Reached for every exception that is not a connection failure. This covers unparsable
            // bodies, a missing base address, and a null or non-string "success". In all of these,
            // datos is null.
            return new Response(false, null, "There was an unexpected error connecting to the server", "");

        }

        #region Request

        //Metodo que nos permite resresar a login, pasándole dos parámetros, el primero es el email del usuario, y la segundo es el password:
        public async static Task<Tuple<Perfil_Usuario, Response>> Login(String email, string password)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { email, "correo"},
                {password, "password"},
                {App.Token, "token_notification"}
            };

            // App.Token goes as "token_notification" here but as "token" in Registrar_Cuenta. If
            // the token is null, its row is dropped and the field is absent.
            var result = await postAsyncData("gs0-0.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado, que el de tipo "Perfil_Usuario":
            try
            {
                // A missing datos gives a null profile. If the request failed or datos does not fit
                // Perfil_Usuario, the catch overwrites any message the server or postAsyncData set
                // with the Spanish connection message. The returned profile is then null. Every
                // wrapper below follows this same pattern.
                Perfil_Usuario pItem = JsonConvert.DeserializeObject<Perfil_Usuario>(result.datos.ToString());

                return new Tuple<Perfil_Usuario, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }           

            return new Tuple<Perfil_Usuario, Response>(null, result);
        }

        //Metodo que nos permite recuperar la contraseña, pasándole el email del usuario:
        public async static Task<Tuple<Perfil_Usuario, Response>> RecuperarPassword(String email)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { email,"correo"}
            };

            // Only the email is sent. A null email drops the only row, and the POST goes out with
            // an empty form.
            var result = await postAsyncData("gs0-2.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado, que el de tipo "Perfil_Usuario":
            try
            {
                Perfil_Usuario pItem = JsonConvert.DeserializeObject<Perfil_Usuario>(result.datos.ToString());

                return new Tuple<Perfil_Usuario, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<Perfil_Usuario, Response>(null, result);
        }

        //Metodo que nos permite traer la lista de ciudades:
        public async static Task<Tuple<List<Perfil_Ciudad>, Response>> TraerCiudades(String solicitud)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
               {solicitud,"solicitud"}
            };

            // datos is read as a JSON array. A reply holding a single object fails to deserialize
            // and returns a null list.
            var result = await postAsyncData("gs0-3.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                List<Perfil_Ciudad> pItem = JsonConvert.DeserializeObject<List<Perfil_Ciudad>>(result.datos.ToString());

                return new Tuple<List<Perfil_Ciudad>, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<List<Perfil_Ciudad>, Response>(null, result);
        }

        /// <summary>
        /// This uses the same gs0-3.php endpoint as TraerCiudades and TraerTipoVias. The solicitud
        /// value selects what comes back, and here datos is read as one object rather than a list.
        /// </summary>
        public async static Task<Tuple<DatosServicioCliente, Response>> TraerContactoServicioAlCliente(String solicitud)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
               {solicitud,"solicitud"}
            };

            var result = await postAsyncData("gs0-3.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                DatosServicioCliente pItem = JsonConvert.DeserializeObject<DatosServicioCliente>(result.datos.ToString());

                return new Tuple<DatosServicioCliente, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosServicioCliente, Response>(null, result);
        }

        /// <summary>
        /// Same endpoint as TraerCiudades. The solicitud value must request street types, or the
        /// list below will not match TiposCalles.
        /// </summary>
        public async static Task<Tuple<List<TiposCalles>, Response>> TraerTipoVias(String solicitud)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
               {solicitud,"solicitud"}
            };

            var result = await postAsyncData("gs0-3.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                List<TiposCalles> pItem = JsonConvert.DeserializeObject<List<TiposCalles>>(result.datos.ToString());

                return new Tuple<List<TiposCalles>, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<List<TiposCalles>, Response>(null, result);
        }

        //Metodo que nos permite cambio de password, pasándole tres parámetros, el primero es el correo del usuario, el segundo la nueva
        //contraseña y el tercero la contraseña actual:
        public async static Task<Tuple<DatosServicioCliente, Response>> CambioDePassword(String correo, String contrasena, String contrasena_actual)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { correo, "correo"},
                {contrasena, "contrasena" },
                { contrasena_actual,"contrasena_actual"}
            };

            // The new password goes as "contrasena" and the current one as "contrasena_actual".
            // Swapping the arguments swaps what the server checks.
            var result = await postAsyncData("gs0-4.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                DatosServicioCliente pItem = JsonConvert.DeserializeObject<DatosServicioCliente>(result.datos.ToString());

                return new Tuple<DatosServicioCliente, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosServicioCliente, Response>(null, result);
        }

        //Metodo que nos permite cerrar la sesión, pasándole el correo del usuario:
        public async static Task<Tuple<DatosServicioCliente, Response>> Logout(String correo)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { correo, "correo"}
            };

            // A null correo leaves the form empty, and the server receives no user to log out.
            var result = await postAsyncData("gs0-5.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                DatosServicioCliente pItem = JsonConvert.DeserializeObject<DatosServicioCliente>(result.datos.ToString());

                return new Tuple<DatosServicioCliente, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosServicioCliente, Response>(null, result);
        }

        //Metodo que nos permite registrar la cuenta del usuario, pasándole su nombre, correo, teléfono, password y ciudad:
        public async static Task<Tuple<Perfil_Usuario, Response>> Registrar_Cuenta(String nombreCompleto, String correo, String telefonoPrincipal,
            String password, String idCiudad)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { nombreCompleto, "nombre_completo"},
                {correo, "correo"},
                { telefonoPrincipal, "telefono_principal"},
                { password ,"password"},
                { idCiudad, "id_ciudad"},
                {App.Token, "token"}              
            };

            // The field names here differ from Guardar_Perfil ("correo" rather than
            // "correo_electronico"), so the two forms can't share rows.
            var result = await postAsyncData("gs0-1.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado, que el de tipo "Perfil_Usuario":
            try
            {
                Perfil_Usuario pItem = JsonConvert.DeserializeObject<Perfil_Usuario>(result.datos.ToString());

                return new Tuple<Perfil_Usuario, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<Perfil_Usuario, Response>(null, result);
        }

        //Metodo que nos permite traer el perfil del usuario, pasándole un
        //parámetro, el cual es el id del usuario:
        public async static Task<Tuple<TraerPerfil_Servidor, Response>> Traer_Perfil(String id)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { id, "id_usuario"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs1-0.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                // The reply is read as TraerPerfil_Servidor, not Perfil_Usuario, even though
                // Guardar_Perfil returns Perfil_Usuario.
                TraerPerfil_Servidor pItem = JsonConvert.DeserializeObject<TraerPerfil_Servidor>(result.datos.ToString());

                return new Tuple<TraerPerfil_Servidor, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<TraerPerfil_Servidor, Response>(null, result);
        }

        //Metodo que nos permite traer una lista de los Estilistas, pasándole una id de la ciudad, los valores de la latitud y la longitud y 
        //la paginación:
        public async static Task<Tuple<Datos_Barberos, Response>> TraerBarberoEstilistas(String idCiudad, String latitud, String longitud, String paginacion, 
                                                                                            String filtro, String filtroValor)
        {
            // latitud and longitud must not be null. Equals runs before any try block, so a null
            // throws NullReferenceException to the caller. "0" means "no position" and is sent as
            // an empty field rather than dropped.
            if (latitud.Equals("0"))
            {
                latitud = "";
            }

            if (longitud.Equals("0"))
            {
                longitud = "";
            }

            // The filter name goes out only when a filter value exists. A null filtroValor drops
            // its own row, while an empty one is sent as an empty field.
            var formData = new Object[,]
                        {
                            { idCiudad, "idCiudad"},
                            { latitud, "latitud" },
                            {longitud, "longitud" },
                            {paginacion, "paginacion" },
                            { string.IsNullOrEmpty(filtroValor)? "":  filtro,"filtro"},
                            {filtroValor, "filtro_valor" }
                        };




                //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
                var result = await postAsyncData("gs2-1.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                Datos_Barberos pItem = JsonConvert.DeserializeObject<Datos_Barberos>(result.datos.ToString());

                return new Tuple<Datos_Barberos, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<Datos_Barberos, Response>(null, result);
        }

        //Metodo que nos traer la ultima lista guardada de los barberos en filtros, pasándole una id de la ciudad, los valores de la latitud y la longitud y 
        //la paginación:
        public async static Task<Tuple<FiltroBarberos, Response>> TraerFiltros(String idCiudad, String latitud, String longitud, String paginacion,
                                                                                    String filtro, String filtroValor)
        {
            // Same "0" handling and null precondition as TraerBarberoEstilistas, on the same
            // endpoint. Here filtro is sent unchanged, and the reply is read as FiltroBarberos.
            if (latitud.Equals("0"))
            {
                latitud = "";
            }

            if (longitud.Equals("0"))
            {
                longitud = "";
            }



            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { idCiudad, "idCiudad"},
                {latitud, "latitud" },
                {longitud, "longitud" },
                {paginacion, "paginacion" },
                {filtro,"filtro"},
                {filtroValor,"filtro_valor" }
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-1.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                FiltroBarberos pItem = JsonConvert.DeserializeObject<FiltroBarberos>(result.datos.ToString());

                return new Tuple<FiltroBarberos, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<FiltroBarberos, Response>(null, result);
        }

        //Metodo que nos permite traer una lista de los servicios por estilista, pasándole la id del estilista:
        public async static Task<Tuple<DatosEstilista, Response>> TraerServiciosPorEstilista(String idEstilista)
        {
            // idServicio and paginacion are sent as empty fields, not omitted. This distinguishes
            // this call from TraerImagenesPorServicio on the same gs2-2.php endpoint.
            var formData = new Object[,]
                        {
                            { idEstilista, "idEstilista"},
                            { "","idServicio"},
                            { "","paginacion"}
                        };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-2.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                DatosEstilista pItem = JsonConvert.DeserializeObject<DatosEstilista>(result.datos.ToString());

                return new Tuple<DatosEstilista, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosEstilista, Response>(null, result);
        }

        //Metodo que nos permite traer las imagenes de un servicio, pasándole la id del estilista y la id del servicio:
        public async static Task<Tuple<DatosFotosPorServicio, Response>> TraerImagenesPorServicio(String idEstilista, String idServicio)
        {
            // The int 1 is sent as the text "1", so only the first page of images is requested.
            var formData = new Object[,]
                        {
                            { idEstilista, "idEstilista"},
                            { idServicio,"idServicio"},
                            { 1,"paginacion"}
                        };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-2.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                DatosFotosPorServicio pItem = JsonConvert.DeserializeObject<DatosFotosPorServicio>(result.datos.ToString());

                return new Tuple<DatosFotosPorServicio, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosFotosPorServicio, Response>(null, result);
        }

        //Metodo que nos permite guardar el perfil del usuario, pasándole
        //los datos del usuario:
        public async static Task<Tuple<Perfil_Usuario, Response>> Guardar_Perfil(Perfil_Usuario Datos_Usuario)
        {
            Stream imgDeStreamResized = null;

            // A resized stream is produced only when URL_IMAGEN holds a path. Otherwise the null
            // stream makes postAsyncData leave the image field out.
            if (!String.IsNullOrEmpty(Datos_Usuario.URL_IMAGEN))
            {
                // The stream produced here is disposed when the form is posted, so it serves this
                // one request only.
                imgDeStreamResized = DependencyService.Get<IUtilities>().resizeImage(Datos_Usuario.URL_IMAGEN, 400, 400);
            }

            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { Datos_Usuario.NOMBRE_COMPLETO, "nombre_completo"},
                {Datos_Usuario.CORREO, "correo_electronico" },
                {Datos_Usuario.TELEFONO_PRINCIPAL, "telefono_principal" },
                {Datos_Usuario.CIUDAD_ID, "id_ciudad" },
                {Datos_Usuario.DIRECCION_TIPOVIA_ID,"id_tipo_via"},
                {Datos_Usuario.DIR_VIAPRINCIPAL,"via_principal"},
                {Datos_Usuario.DIR_VIASECUNDARIA,"via_secundaria"},
                {Datos_Usuario.DIR_NUMERO,"numero"},
                {Datos_Usuario.DIR_ESPECIFICACION,"especificacion_adicional"},
                {Datos_Usuario.BARRIO,"barrio"},
                {Datos_Usuario.TELEFONO_SECUNDARIO,"telefono_alternativo"},
                {new FileEntry(imgDeStreamResized, MimeType.image), "url_imagen" },
                {Datos_Usuario.ID, "id_usuario" }
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs1-1.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado, que el de tipo "Perfil_Usuario":
            try
            {
                // Any Perfil_Usuario property whose type is not string, int or double is silently
                // left out of the form above. A null property drops its field instead of clearing
                // it on the server.
                Perfil_Usuario pItem = JsonConvert.DeserializeObject<Perfil_Usuario>(result.datos.ToString());

                return new Tuple<Perfil_Usuario, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<Perfil_Usuario, Response>(null, result);
        }

        //Metodo que nos permite solicitar una cita, pasándole los datos del cliente, del estilista,
        //de los servicios, de la fecha y de la dirección:
        public async static Task<Tuple<DatosAgendamientos, Response>> GuardarAgendamiento(String idCliente, String idEstilista, String recargo_horario,
            List<ServiciosData> items, String total, 
                                                                                string barberos_bonos_id, string bono, String fecha_servicio, String hora_servicio,
            String tipo_via, string via_principal, string via_secundaria, string numero, string especificacion_adicional, string telefono, string peticion_especial,
            string metodo_pago, string subtotal)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                { idCliente, "idCliente"},
                { idEstilista,"idEstilista"},
                { recargo_horario, "recargo_horario"},
                {JsonConvert.SerializeObject(items),"items" },
                { total, "total"},
                { barberos_bonos_id,"barberos_bonos_id"},
                { bono,"bono"},
                { fecha_servicio,"fecha_servicio"},
                { hora_servicio,"hora_servicio"},
                {tipo_via, "tipo_via"},
                {via_principal, "via_principal" },
                {via_secundaria, "via_secundaria" },
                {numero, "numero"  },
                {especificacion_adicional, "especificacion_adicional"  },
                {telefono, "telefono"  },
                {string.IsNullOrEmpty(peticion_especial)? "":  peticion_especial,"peticion_especial"},
                {metodo_pago, "metodo_pago"},
                {subtotal, "subtotal"},
                {0,"cuanto_cancela"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-3.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                // The form above sends the service items as one JSON string in "items" and
                // cuanto_cancela always as "0". peticion_especial is always present, empty when
                // absent. Any other null argument drops its field.
                DatosAgendamientos pItem = JsonConvert.DeserializeObject<DatosAgendamientos>(result.datos.ToString());

                return new Tuple<DatosAgendamientos, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosAgendamientos, Response>(null, result);
        }

        //Metodo que nos permite traer una lista de los servicios, pasándole la id del estilista:
        public async static Task<Tuple<TarjetasServicios, Response>> TraerServicios(String idEstilista)
        {
            var formData = new Object[,]
                        {
                            { idEstilista, "idEstilista"}
                        };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-4.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                TarjetasServicios pItem = JsonConvert.DeserializeObject<TarjetasServicios>(result.datos.ToString());

                return new Tuple<TarjetasServicios, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<TarjetasServicios, Response>(null, result);
        }

        //Metodo que nos permite traer una lista de los agendamientos, pasándole la id del cliente, el estado y 
        //la paginación:
        public async static Task<Tuple<TarjetaMisServicios, Response>> TraerMisServicios(String idCliente, String estado, String paginacion)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  idCliente,"idCliente"},
                { estado,"estado"},
                { paginacion,"paginacion"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-5.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                TarjetaMisServicios pItem = JsonConvert.DeserializeObject<TarjetaMisServicios>(result.datos.ToString());

                return new Tuple<TarjetaMisServicios, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<TarjetaMisServicios, Response>(null, result);
        }

        //Metodo que nos permite traer una lista de los detalles de los agendamientos, pasándole una id del servicio:
        public async static Task<Tuple<DatosDetalleMisServicios, Response>> TraerDetalleMisServicios(String idServicioCliente)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  idServicioCliente,"clientes_servicios_id"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-6.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                DatosDetalleMisServicios pItem = JsonConvert.DeserializeObject<DatosDetalleMisServicios>(result.datos.ToString());

                return new Tuple<DatosDetalleMisServicios, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosDetalleMisServicios, Response>(null, result);
        }

        //Metodo que nos permite la cancelacion del servicio pasándole el id del servicio:
        public async static Task<Tuple<DatosDetalleMisServicios, Response>> CancelarElServicio(String idServicioCliente, string codigoSolicitud
            , String motivo, string barberoBonoId)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  idServicioCliente,"idServicioCliente"},
                {  codigoSolicitud,"codigoSolicitud"},
                {  motivo,"motivo"},
                {  string.IsNullOrEmpty(barberoBonoId)? "":  barberoBonoId,"barberos_bonos_id"}
                

            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-5-1.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                // The form above always sends barberos_bonos_id, as an empty field when no voucher
                // applies.
                DatosDetalleMisServicios pItem = JsonConvert.DeserializeObject<DatosDetalleMisServicios>(result.datos.ToString());

                return new Tuple<DatosDetalleMisServicios, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosDetalleMisServicios, Response>(null, result);
        }

        //Metodo que nos permite enviarle la calificacion al usuario:
        public async static Task<Tuple<DatosDetalleMisServicios, Response>> CalificarElServicio(String idServicioCliente, String calificacion, String observacion_adicional)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  idServicioCliente,"idServicioCliente"},
                {  calificacion,"calificacion"},
                {  string.IsNullOrEmpty(observacion_adicional)? "":  observacion_adicional,"observacion_adicional"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-5-2.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                // observacion_adicional is always sent, empty when the user wrote nothing, while a
                // null calificacion drops that field.
                DatosDetalleMisServicios pItem = JsonConvert.DeserializeObject<DatosDetalleMisServicios>(result.datos.ToString());

                return new Tuple<DatosDetalleMisServicios, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<DatosDetalleMisServicios, Response>(null, result);
        }

        //Metodo que nos permite traer una lista de los Bonos, pasándole una id del cliente:
        public async static Task<Tuple<TarjetasBonos, Response>> TraerMisBonos(String idCliente)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  idCliente,"clientes_id"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-7.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                TarjetasBonos pItem = JsonConvert.DeserializeObject<TarjetasBonos>(result.datos.ToString());

                return new Tuple<TarjetasBonos, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<TarjetasBonos, Response>(null, result);
        }

        //Metodo que nos permite Validar bonos, pasándole la id del bono del barbero-estilista:
        public async static Task<Tuple<TarjetasBonos, Response>> ValidarBono(String barberos_bonos_id)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  barberos_bonos_id,"barberos_bonos_id"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-8.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                TarjetasBonos pItem = JsonConvert.DeserializeObject<TarjetasBonos>(result.datos.ToString());

                return new Tuple<TarjetasBonos, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<TarjetasBonos, Response>(null, result);
        }

        //Metodo que nos permite Traer la url de la aplicacion, pasándole tres parametros:
        public async static Task<Tuple<VersionApp, Response>> ConsultarUrlAplicacion(String versionApp, string SO, string produccion)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  versionApp," versionApp"},
                {  SO," SO"},
                {  produccion," produccion"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs3-0.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                VersionApp pItem = JsonConvert.DeserializeObject<VersionApp>(result.datos.ToString());

                return new Tuple<VersionApp, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<VersionApp, Response>(null, result);
        }

        //Metodo que nos permite traer la lista de mis puntos go, pasándole un parámetro:
        public async static Task<Tuple<TarjetasPuntosGo, Response>> TraerListaDePuntos(String idCliente)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  idCliente,"clientes_id"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs4-0.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                // The client id goes as "clientes_id", the same name TraerMisBonos uses, unlike
                // the "idCliente" of the booking calls.
                TarjetasPuntosGo pItem = JsonConvert.DeserializeObject<TarjetasPuntosGo>(result.datos.ToString());

                return new Tuple<TarjetasPuntosGo, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<TarjetasPuntosGo, Response>(null, result);
        }

        //Metodo que nos permite reclamar con los puntos acumulados, enviando la id del cliente y la id del premio:
        public async static Task<Tuple<TarjetasPuntosGo, Response>> ReclamarConPuntos(String puntosCliente, String puntosPremio, String idCliente, String premiosGoId, String premiosValor)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  idCliente,"clientes_id"},
                {  premiosGoId,"premios_go_id"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs4-1.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                TarjetasPuntosGo pItem = JsonConvert.DeserializeObject<TarjetasPuntosGo>(result.datos.ToString());

                return new Tuple<TarjetasPuntosGo, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<TarjetasPuntosGo, Response>(null, result);
        }





        #endregion

        /// <summary>
        /// Sends the stylist id under "idEstilista" to gs2-0.php. The Horarios item is null
        /// whenever datos is missing or doesn't match.
        /// </summary>
        public async static Task<Tuple<Horarios, Response>> TraerHorariosDisponiblesProfesionales(String idBarbero)
        {
            //Creamos el formData de la petición, como es un post, debemos pasar datos especificos:
            var formData = new Object[,]
            {
                {  idBarbero,"idEstilista"}
            };

            //La url de conexión es siempre la misma, y se envía por poner un ejemplo "aqui mostaria la logica".php:
            var result = await postAsyncData("gs2-0.php", formData);

            //Tratamos de parsear el contenido de la tupla "Datos" a un objeto personalizado:
            try
            {
                Horarios pItem = JsonConvert.DeserializeObject<Horarios>(result.datos.ToString());

                return new Tuple<Horarios, Response>(pItem, result);
            }
            catch (Exception ex)
            {
                result.mensaje = "Hubo un error al conectarse al servidor,vuelva a intentarlo de nuevo.";
            }

            return new Tuple<Horarios, Response>(null, result);
        }



        /// <summary>
        /// MIME strings for FileEntry parts. The profile photo uses image, which matches the
        /// ".jpeg" file name postAsyncData gives every upload.
        /// </summary>
        public static class MimeType
        {
            /// <summary>
            /// Must stay a value HTTP accepts. MediaTypeHeaderValue throws on a malformed type, and
            /// the call then returns the generic error.
            /// </summary>
            public static readonly string image = "image/jpeg";
            public static readonly string video = "video/mp4";
            public static readonly string audio = "audio/x-wav";
        }

    }
}
