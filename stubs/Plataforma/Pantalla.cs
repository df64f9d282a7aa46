// Stand-in for the phone's screen and touch: lays out the page shown, prints it as text, and
// turns typed commands into what a finger does (taps reach the element under the finger).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Plataforma
{
    public class Pantalla
    {
        enum Tipo { Texto, Boton, Campo, Selector, Casilla, Imagen, Fila }

        class Elemento
        {
            public VisualElement Vista;
            public string Texto;
            public Tipo Tipo;
            public Span Span;
            public ListView Lista;
            public Cell Celda;
            public int Fila;
        }

        readonly List<AlertArguments> alertas = new List<AlertArguments>();
        readonly List<ActionSheetArguments> hojas = new List<ActionSheetArguments>();
        List<Page> paginasMostradas = new List<Page>();
        readonly Dictionary<ListView, double> desplazamientos = new Dictionary<ListView, double>();
        readonly HashSet<Cell> celdasAparecidas = new HashSet<Cell>();
        Application app;
        bool siguiendo;

        /// <summary>Listens for the app's alerts; call it before the app is created.</summary>
        public Pantalla()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (pagina, alerta) => alertas.Add(alerta));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (pagina, hoja) => hojas.Add(hoja));
        }

        /// <summary>Starts the app, shows its first screen, then runs commands until `salir`.</summary>
        public void Ejecutar(Application aplicacion, TextReader entrada)
        {
            app = aplicacion;
            Habilitar(app.MainPage);
            app.DescendantAdded += (s, e) => Habilitar(e.Element);
            Telefono.Bucle.DespuesDeCadaTarea = SeguirPaginas;
            SeguirPaginas();
            app.SendStart();
            Mostrar();
            string linea;
            while ((linea = entrada.ReadLine()) != null)
            {
                linea = linea.Trim();
                if (linea.Length == 0 || linea.StartsWith("#"))
                {
                    continue;
                }
                Telefono.Escribir("> " + linea);
                if (linea == "salir")
                {
                    break;
                }
                Telefono.Bucle.Encolar(() => Comando(linea));
                Mostrar();
            }
        }

        static void Habilitar(Element elemento)
        {
            if (elemento == null)
            {
                return;
            }
            if (elemento is VisualElement visual && !visual.IsPlatformEnabled)
            {
                visual.IsPlatformEnabled = true;
            }
            foreach (var hijo in ((IElementController)elemento).LogicalChildren.ToList())
            {
                Habilitar(hijo);
            }
            if (elemento is ListView lista)
            {
                foreach (var celda in Celdas(lista))
                {
                    Habilitar(celda);
                }
            }
        }

        // ---------------------------------------------------------------- pages shown

        Page Raiz()
        {
            var modales = app.MainPage?.Navigation.ModalStack;
            return modales != null && modales.Count > 0 ? modales[modales.Count - 1] : app.MainPage;
        }

        static void Cadena(Page pagina, List<Page> cadena)
        {
            if (pagina == null)
            {
                return;
            }
            cadena.Add(pagina);
            switch (pagina)
            {
                case NavigationPage navegacion:
                    Cadena(navegacion.CurrentPage, cadena);
                    break;
                case FlyoutPage menu:
                    Cadena(menu.Flyout, cadena);
                    Cadena(menu.Detail, cadena);
                    break;
            }
        }

        Page PaginaEnPantalla()
        {
            var pagina = Raiz();
            while (true)
            {
                switch (pagina)
                {
                    case NavigationPage navegacion when navegacion.CurrentPage != null:
                        pagina = navegacion.CurrentPage;
                        break;
                    case FlyoutPage menu:
                        pagina = menu.IsPresented ? menu.Flyout : menu.Detail;
                        break;
                    default:
                        return pagina;
                }
            }
        }

        /// <summary>
        /// Pages that leave the screen get Disappearing and pages that come onto it get Appearing,
        /// as the phone's renderer sends them.
        /// </summary>
        void SeguirPaginas()
        {
            if (siguiendo || app == null)
            {
                return;
            }
            siguiendo = true;
            try
            {
                for (int vuelta = 0; vuelta < 5; vuelta++)
                {
                    var cadena = new List<Page>();
                    Cadena(Raiz(), cadena);
                    if (cadena.SequenceEqual(paginasMostradas))
                    {
                        break;
                    }
                    var anteriores = paginasMostradas;
                    paginasMostradas = cadena;
                    foreach (var pagina in anteriores.Where(p => !cadena.Contains(p)).Reverse())
                    {
                        ((IPageController)pagina).SendDisappearing();
                    }
                    foreach (var pagina in cadena.Where(p => !anteriores.Contains(p)))
                    {
                        Habilitar(pagina);
                        ((IPageController)pagina).SendAppearing();
                    }
                }
            }
            finally
            {
                siguiendo = false;
            }
        }

        // ---------------------------------------------------------------- layout and rows

        static IEnumerable<Cell> Celdas(ListView lista)
        {
            var plantillas = lista.TemplatedItems;
            for (int i = 0; i < plantillas.Count; i++)
            {
                yield return plantillas[i];
            }
        }

        static double AltoFila(ListView lista, Cell celda)
        {
            if (!lista.HasUnevenRows && lista.RowHeight > 0)
            {
                return lista.RowHeight;
            }
            if (celda.Height > 0)
            {
                return celda.Height;
            }
            if (celda is ViewCell vista && vista.View != null)
            {
                double ancho = lista.Width > 0 ? lista.Width : Telefono.Ancho;
                var medida = vista.View.Measure(ancho, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request.Height;
                if (medida > 0)
                {
                    return medida;
                }
            }
            return lista.RowHeight > 0 ? lista.RowHeight : 44;
        }

        /// <summary>Rows of the list inside its visible band, with their index.</summary>
        List<(Cell celda, int fila)> FilasVisibles(ListView lista)
        {
            var visibles = new List<(Cell, int)>();
            desplazamientos.TryGetValue(lista, out double desde);
            double alto = lista.Height > 0 ? lista.Height : double.PositiveInfinity;
            if (desde > 0)
            {
                // A list that got shorter shows its end, as a scrolled list does.
                desde = desplazamientos[lista] = Math.Max(0, Math.Min(desde, AltoContenido(lista) - alto));
            }
            double y = 0;
            int fila = 0;
            foreach (var celda in Celdas(lista))
            {
                double h = AltoFila(lista, celda);
                if (y + h > desde && y < desde + alto)
                {
                    visibles.Add((celda, fila));
                    if (celda is ViewCell vista && vista.View != null)
                    {
                        Habilitar(vista);
                        vista.View.Layout(new Rectangle(0, 0, lista.Width > 0 ? lista.Width : Telefono.Ancho, h));
                    }
                }
                y += h;
                fila++;
            }
            return visibles;
        }

        static double AltoContenido(ListView lista)
        {
            return Celdas(lista).Sum(c => AltoFila(lista, c));
        }

        Page Distribuir()
        {
            var pagina = PaginaEnPantalla();
            Habilitar(pagina);
            // Every page is laid out at the full phone size; no status bar or navigation bar takes
            // any room, unlike on a real phone.
            pagina?.Layout(new Rectangle(0, 0, Telefono.Ancho, Telefono.Alto));
            return pagina;
        }

        /// <summary>
        /// Lets the app work until it is idle, then shows the rows that came into view (which may
        /// start more work), and prints the screen.
        /// </summary>
        void Mostrar()
        {
            // The screen is printed only once the app is idle or Bombear reaches its time limit,
            // whereas a real screen redraws continuously.
            Telefono.Bucle.Bombear();
            for (int vuelta = 0; vuelta < 20; vuelta++)
            {
                SeguirPaginas();
                var pagina = Distribuir();
                bool nuevas = false;
                foreach (var lista in Listas(pagina))
                {
                    foreach (var (celda, _) in FilasVisibles(lista))
                    {
                        if (celdasAparecidas.Add(celda))
                        {
                            ((IListViewController)lista).SendCellAppearing(celda);
                            nuevas = true;
                        }
                    }
                }
                if (!nuevas)
                {
                    break;
                }
                Telefono.Bucle.Bombear();
            }
            Imprimir();
        }

        static bool Visible(VisualElement vista) => vista.IsVisible && vista.Opacity > 0;

        IEnumerable<ListView> Listas(Element elemento)
        {
            if (elemento == null || (elemento is VisualElement v && !Visible(v)))
            {
                yield break;
            }
            if (elemento is ListView lista)
            {
                yield return lista;
                yield break;
            }
            foreach (var hijo in ((IElementController)elemento).LogicalChildren.ToList())
            {
                foreach (var l in Listas(hijo))
                {
                    yield return l;
                }
            }
        }

        // ---------------------------------------------------------------- what is on the screen

        static string NombreImagen(ImageSource fuente)
        {
            switch (fuente)
            {
                case FileImageSource archivo when archivo.File != null:
                    return Path.GetFileNameWithoutExtension(archivo.File);
                case UriImageSource uri when uri.Uri != null:
                    return Path.GetFileNameWithoutExtension(uri.Uri.AbsolutePath);
                default:
                    return "imagen";
            }
        }

        static bool TieneToque(View vista) => vista.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        List<Elemento> Elementos(Page pagina)
        {
            var lista = new List<Elemento>();
            if (pagina != null)
            {
                Recorrer(pagina, lista, null, null, 0);
            }
            return lista;
        }

        void Recorrer(Element elemento, List<Elemento> lista, ListView enLista, Cell celda, int fila)
        {
            if (elemento is VisualElement visual && (!Visible(visual) || (!(visual is Layout) && (visual.Width == 0 || visual.Height == 0))))
            {
                // A view laid out at zero size shows nothing.
                return;
            }
            void Agregar(VisualElement vista, string texto, Tipo tipo, Span span = null)
            {
                lista.Add(new Elemento { Vista = vista, Texto = texto, Tipo = tipo, Span = span, Lista = enLista, Celda = celda, Fila = fila });
            }
            switch (elemento)
            {
                case Label etiqueta:
                    string texto = etiqueta.FormattedText != null ? string.Concat(etiqueta.FormattedText.Spans.Select(s => s.Text)) : etiqueta.Text;
                    if (!string.IsNullOrWhiteSpace(texto))
                    {
                        Agregar(etiqueta, string.Join(" ", texto.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)), Tipo.Texto);
                    }
                    if (etiqueta.FormattedText != null)
                    {
                        foreach (var span in etiqueta.FormattedText.Spans.Where(s => s.GestureRecognizers.Count > 0 && !string.IsNullOrWhiteSpace(s.Text)))
                        {
                            Agregar(etiqueta, span.Text.Trim(), Tipo.Texto, span);
                        }
                    }
                    return;
                case Button boton:
                    Agregar(boton, string.IsNullOrEmpty(boton.Text) && boton.ImageSource != null ? NombreImagen(boton.ImageSource) : boton.Text ?? "", Tipo.Boton);
                    return;
                case ImageButton botonImagen:
                    Agregar(botonImagen, NombreImagen(botonImagen.Source), Tipo.Boton);
                    return;
                case InputView campo:
                    Agregar(campo, campo.Placeholder ?? "", Tipo.Campo);
                    return;
                case Picker selector:
                    Agregar(selector, selector.Title ?? "", Tipo.Selector);
                    return;
                case DatePicker fecha:
                    // Date and time pickers show only as text here and cannot be opened with a
                    // tap.
                    Agregar(fecha, fecha.Date.ToString(string.IsNullOrEmpty(fecha.Format) ? "d" : fecha.Format), Tipo.Texto);
                    return;
                case TimePicker hora:
                    Agregar(hora, DateTime.Today.Add(hora.Time).ToString(string.IsNullOrEmpty(hora.Format) ? "t" : hora.Format), Tipo.Texto);
                    return;
                case WebView web:
                    string pagina = web.Source is HtmlWebViewSource html ? System.Text.RegularExpressions.Regex.Replace(System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(html.Html ?? "", "<[^>]*>", " ")), "\\s+", " ").Trim()
                        : (web.Source as UrlWebViewSource)?.Url ?? "";
                    Agregar(web, "[web: " + (pagina.Length > 80 ? pagina.Substring(0, 80) + "…" : pagina) + "]", Tipo.Texto);
                    return;
                case View casilla when !(casilla is Layout) && Marca(casilla) != null:
                    Agregar(casilla, "casilla", Tipo.Casilla);
                    return;
                case Image imagen when imagen.Source != null && TieneToque(imagen):
                    Agregar(imagen, NombreImagen(imagen.Source), Tipo.Imagen);
                    return;
                case ListView listView:
                    foreach (var (c, f) in FilasVisibles(listView))
                    {
                        lista.Add(new Elemento { Vista = listView, Texto = "", Tipo = Tipo.Fila, Lista = listView, Celda = c, Fila = f });
                        if (c is ViewCell vc && vc.View != null)
                        {
                            Recorrer(vc.View, lista, listView, c, f);
                        }
                    }
                    if (listView.Footer is View pie)
                    {
                        Recorrer(pie, lista, enLista, celda, fila);
                    }
                    return;
            }
            foreach (var hijo in ((IElementController)elemento).LogicalChildren.ToList())
            {
                Recorrer(hijo, lista, enLista, celda, fila);
            }
        }

        static string Oculto(string texto) => new string('•', (texto ?? "").Length);

        void Imprimir()
        {
            var pagina = PaginaEnPantalla();
            var lineas = new List<string> { "=== " + (pagina?.Title ?? "") + " ===" };
            if (Telefono.Cargando)
            {
                lineas.Add("(cargando…)");
            }
            Elemento filaActual = null;
            var textosFila = new List<string>();
            void CerrarFila()
            {
                if (filaActual != null)
                {
                    lineas.Add("  > " + string.Join(" | ", textosFila));
                }
                filaActual = null;
                textosFila.Clear();
            }
            foreach (var e in Elementos(pagina))
            {
                if (e.Tipo == Tipo.Fila)
                {
                    CerrarFila();
                    filaActual = e;
                    continue;
                }
                if (e.Span != null)
                {
                    continue;
                }
                string texto;
                switch (e.Tipo)
                {
                    case Tipo.Boton:
                        texto = "(" + e.Texto + ")";
                        break;
                    case Tipo.Campo:
                        string valor = ((InputView)e.Vista).Text ?? "";
                        texto = "[" + e.Texto + ": " + ((e.Vista as Entry)?.IsPassword == true ? Oculto(valor) : valor) + "]";
                        break;
                    case Tipo.Selector:
                        var selector = (Picker)e.Vista;
                        texto = "{" + e.Texto + ": " + (selector.SelectedIndex >= 0 && selector.SelectedIndex < selector.Items.Count ? selector.Items[selector.SelectedIndex] : "") + "}";
                        break;
                    case Tipo.Casilla:
                        texto = "{" + e.Texto + ": " + (Encendido((View)e.Vista) ? "sí" : "no") + "}";
                        break;
                    case Tipo.Imagen:
                        texto = "[imagen " + e.Texto + "]";
                        break;
                    default:
                        texto = e.Texto;
                        break;
                }
                if (filaActual != null && e.Celda == filaActual.Celda)
                {
                    textosFila.Add(texto);
                }
                else
                {
                    CerrarFila();
                    lineas.Add(texto);
                }
            }
            CerrarFila();
            foreach (var lista in Listas(pagina))
            {
                desplazamientos.TryGetValue(lista, out double desde);
                if (lista.Height > 0 && AltoContenido(lista) > desde + lista.Height)
                {
                    lineas.Add("  (más filas abajo: deslizar)");
                }
            }
            foreach (var alerta in alertas)
            {
                lineas.Add("!! " + alerta.Title + ": " + alerta.Message + "  [" + alerta.Cancel + "]" + (alerta.Accept != null ? " [" + alerta.Accept + "]" : ""));
            }
            foreach (var hoja in hojas)
            {
                var botones = new[] { hoja.Destruction }.Concat(hoja.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { hoja.Cancel }).Where(b => b != null);
                lineas.Add("!! " + hoja.Title + ": " + string.Join(" ", botones.Select(b => "[" + b + "]")));
            }
            if (Telefono.EsperaFoto)
            {
                lineas.Add("(el teléfono espera una foto: foto <ruta>)");
            }
            foreach (var linea in lineas)
            {
                Telefono.Escribir(linea);
            }
        }

        // ---------------------------------------------------------------- commands

        void Comando(string linea)
        {
            string verbo = linea.Split(' ')[0];
            string resto = linea.Substring(verbo.Length).Trim();
            switch (verbo)
            {
                case "pantalla":
                    break;
                case "tocar":
                    Tocar(resto);
                    break;
                case "escribir":
                    Escribir(resto);
                    break;
                case "elegir":
                    Elegir(resto);
                    break;
                case "foto":
                    // A typed file path takes the place of the camera or gallery screen.
                    if (!Telefono.EntregarFoto(resto))
                    {
                        Telefono.Escribir("(nadie pidió una foto)");
                    }
                    break;
                case "menu":
                    var menu = paginasMostradas.OfType<FlyoutPage>().LastOrDefault();
                    if (menu == null)
                    {
                        Telefono.Escribir("(esta pantalla no tiene menú)");
                    }
                    else
                    {
                        menu.IsPresented = true;
                    }
                    break;
                case "atras":
                    Atras();
                    break;
                case "deslizar":
                    foreach (var lista in Listas(PaginaEnPantalla()))
                    {
                        desplazamientos.TryGetValue(lista, out double desde);
                        // Each slide moves the list by exactly one list height, stopping at the
                        // end, with no momentum or partial scroll.
                        desplazamientos[lista] = Math.Max(0, Math.Min(desde + lista.Height, AltoContenido(lista) - lista.Height));
                    }
                    break;
                case "refrescar":
                    var refrescable = Listas(PaginaEnPantalla()).FirstOrDefault(l => l.IsPullToRefreshEnabled);
                    if (refrescable == null)
                    {
                        Telefono.Escribir("(nada que refrescar aquí)");
                    }
                    else
                    {
                        // The list also jumps back to its top. The app must set IsRefreshing back
                        // to false itself.
                        desplazamientos[refrescable] = 0;
                        refrescable.IsRefreshing = true;
                        ((IListViewController)refrescable).SendRefreshing();
                    }
                    break;
                case "esperar":
                    // A number that does not parse counts as 0 seconds, so the command only runs
                    // the loop until the app is idle.
                    double.TryParse(resto, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double segundos);
                    Telefono.Bucle.Bombear(TimeSpan.FromSeconds(segundos));
                    break;
                default:
                    Telefono.Escribir("(orden desconocida: " + verbo + ")");
                    break;
            }
        }

        void Atras()
        {
            if (alertas.Count > 0)
            {
                var alerta = alertas[alertas.Count - 1];
                alertas.Remove(alerta);
                alerta.SetResult(false);
                return;
            }
            if (hojas.Count > 0)
            {
                var hoja = hojas[hojas.Count - 1];
                hojas.Remove(hoja);
                hoja.SetResult(hoja.Cancel);
                return;
            }
            var modales = app.MainPage.Navigation.ModalStack;
            if (modales.Count > 0)
            {
                if (!modales[modales.Count - 1].SendBackButtonPressed())
                {
                    app.MainPage.Navigation.PopModalAsync();
                }
                return;
            }
            if (!app.MainPage.SendBackButtonPressed())
            {
                // Only a note is printed: the app is not sent to sleep or resumed.
                Telefono.Escribir("(atrás: la app pasa a segundo plano)");
            }
        }

        static (string campo, string valor) Par(string resto)
        {
            int igual = resto.IndexOf('=');
            return igual < 0 ? (resto.Trim(), "") : (resto.Substring(0, igual).Trim(), resto.Substring(igual + 1).Trim());
        }

        /// <summary>"texto #n" names the n-th of several elements with the same text.</summary>
        static (string texto, int numero) Numerado(string texto)
        {
            int almohadilla = texto.LastIndexOf(" #", StringComparison.Ordinal);
            if (almohadilla > 0 && int.TryParse(texto.Substring(almohadilla + 2), out int n) && n > 0)
            {
                return (texto.Substring(0, almohadilla), n);
            }
            return (texto, 1);
        }

        void Escribir(string resto)
        {
            var (nombre, valor) = Par(resto);
            var (campo, numero) = Numerado(nombre);
            var e = Elementos(PaginaEnPantalla()).Where(x => x.Tipo == Tipo.Campo && x.Texto == campo).Skip(numero - 1).FirstOrDefault();
            if (!(e?.Vista is InputView entrada))
            {
                Telefono.Escribir("(no hay un campo visible «" + campo + "»)");
                return;
            }
            // The whole value is set at once, so TextChanged fires a single time rather than once
            // per keystroke.
            entrada.Text = valor;
            // Typing ends with the keyboard's return key.
            (entrada as Entry)?.SendCompleted();
            (entrada as Editor)?.SendCompleted();
        }

        void Elegir(string resto)
        {
            var (campo, opcion) = Par(resto);
            var selector = Elementos(PaginaEnPantalla()).FirstOrDefault(x => x.Tipo == Tipo.Selector && x.Texto == campo)?.Vista as Picker;
            int indice = selector == null ? -1 : selector.Items.IndexOf(opcion);
            if (indice < 0)
            {
                Telefono.Escribir(selector == null ? "(no hay un selector visible «" + campo + "»)" : "(«" + campo + "» no tiene la opción «" + opcion + "»)");
                return;
            }
            // The option is set directly, with no picker dialog shown first.
            selector.SelectedIndex = indice;
        }

        void Tocar(string texto)
        {
            if (alertas.Count > 0 || hojas.Count > 0)
            {
                var alerta = alertas.LastOrDefault(a => a.Cancel == texto || a.Accept == texto);
                if (alerta != null)
                {
                    alertas.Remove(alerta);
                    alerta.SetResult(alerta.Accept == texto);
                    return;
                }
                var hoja = hojas.LastOrDefault(h => h.Cancel == texto || h.Destruction == texto || (h.Buttons ?? Enumerable.Empty<string>()).Contains(texto));
                if (hoja != null)
                {
                    hojas.Remove(hoja);
                    hoja.SetResult(texto);
                    return;
                }
                Telefono.Escribir("(una alerta cubre la pantalla: toca uno de sus botones)");
                return;
            }
            var pagina = PaginaEnPantalla();
            var elementos = Elementos(pagina).Where(x => x.Tipo != Tipo.Fila).ToList();
            int numero;
            (texto, numero) = Numerado(texto);
            var objetivo = elementos.Where(x => x.Texto == texto).Skip(numero - 1).FirstOrDefault()
                ?? elementos.Where(x => x.Texto.Contains(texto) && x.Tipo != Tipo.Campo).Skip(numero - 1).FirstOrDefault();
            if (objetivo == null)
            {
                Telefono.Escribir("(no hay nada visible con el texto «" + texto + "»)");
                return;
            }
            if (objetivo.Span != null)
            {
                foreach (var toque in objetivo.Span.GestureRecognizers.OfType<TapGestureRecognizer>())
                {
                    toque.SendTapped(objetivo.Vista as View);
                }
                return;
            }
            Element espacio = objetivo.Celda != null ? (Element)((ViewCell)objetivo.Celda).View : pagina;
            var centro = Centro(objetivo.Vista, espacio);
            var golpeados = new List<VisualElement>();
            if (centro.HasValue)
            {
                Golpes(espacio, Point.Zero, centro.Value, golpeados);
            }
            if (!centro.HasValue)
            {
                // Too small to hit by position: the finger lands on the element itself.
                golpeados = Ancestros(objetivo.Vista, espacio).ToList();
            }
            foreach (var vista in golpeados)
            {
                if (Atender(vista))
                {
                    return;
                }
            }
            if (objetivo.Celda != null)
            {
                ((IListViewController)objetivo.Lista).NotifyRowTapped(objetivo.Fila, objetivo.Celda);
            }
        }

        static IEnumerable<VisualElement> Ancestros(VisualElement vista, Element hasta)
        {
            for (Element e = vista; e != null && e != hasta.Parent; e = e.Parent)
            {
                if (e is VisualElement v)
                {
                    yield return v;
                }
                if (e == hasta)
                {
                    yield break;
                }
            }
        }

        static Rectangle Absoluto(VisualElement vista, Element espacio)
        {
            double x = vista.X, y = vista.Y;
            for (var e = vista.Parent; e != null && e != espacio; e = e.Parent)
            {
                if (e is VisualElement v && !(v is Page))
                {
                    x += v.X;
                    y += v.Y;
                }
            }
            return new Rectangle(x, y, vista.Width, vista.Height);
        }

        /// <summary>
        /// The middle of the part of the element that its layouts let show (they clip what lies
        /// outside them); null when none of it shows.
        /// </summary>
        static Point? Centro(VisualElement vista, Element espacio)
        {
            var zona = Absoluto(vista, espacio);
            for (var e = vista.Parent; e != null && e != espacio && zona.Width > 0 && zona.Height > 0; e = e.Parent)
            {
                if (e is VisualElement v && !(v is Page) && v.Width > 0 && v.Height > 0)
                {
                    zona = zona.Intersect(Absoluto(v, espacio));
                }
            }
            if (zona.Width <= 0 || zona.Height <= 0)
            {
                return null;
            }
            return zona.Center;
        }

        /// <summary>
        /// Elements under the point, front to back: later children lie over earlier ones, and an
        /// element comes before the layouts that hold it. Input-transparent views let it through.
        /// </summary>
        static void Golpes(Element elemento, Point origen, Point punto, List<VisualElement> golpeados)
        {
            var visual = elemento as VisualElement;
            Point posicion = origen;
            if (visual != null && !(visual is Page))
            {
                if (!Visible(visual))
                {
                    return;
                }
                posicion = new Point(origen.X + visual.X, origen.Y + visual.Y);
            }
            // As on the Android renderer, a ScrollView's own InputTransparent does not stop the
            // touches of its content.
            bool transparente = visual != null && visual.InputTransparent && !(visual is ScrollView);
            if (transparente && (!(visual is Layout capa) || capa.CascadeInputTransparent))
            {
                return;
            }
            bool dentro = visual != null && new Rectangle(posicion, visual.Bounds.Size).Contains(punto);
            if (!(elemento is ListView))
            {
                var hijos = ((IElementController)elemento).LogicalChildren.ToList();
                for (int i = hijos.Count - 1; i >= 0; i--)
                {
                    Golpes(hijos[i], posicion, punto, golpeados);
                }
            }
            if (dentro && !transparente)
            {
                golpeados.Add(visual);
            }
        }

        /// <summary>
        /// A check box is any view with a boolean IsChecked (Xamarin.Forms' CheckBox, or the app's
        /// own drawn by its renderer); a tap turns it over.
        /// </summary>
        static System.Reflection.PropertyInfo Marca(View vista)
        {
            var marca = vista.GetType().GetProperty("IsChecked");
            return marca != null && marca.PropertyType == typeof(bool) && marca.CanWrite ? marca : null;
        }

        static bool Encendido(View vista) => (bool)Marca(vista).GetValue(vista);

        /// <summary>The first element under the finger that takes touches handles the tap.</summary>
        static bool Atender(VisualElement vista)
        {
            switch (vista)
            {
                case View casilla when !(casilla is Layout) && Marca(casilla) != null:
                    if (casilla.IsEnabled)
                    {
                        Marca(casilla).SetValue(casilla, !Encendido(casilla));
                    }
                    return true;
                case Button boton:
                    if (boton.IsEnabled)
                    {
                        ((IButtonController)boton).SendClicked();
                    }
                    return true;
                case ImageButton botonImagen:
                    if (botonImagen.IsEnabled)
                    {
                        ((IButtonController)botonImagen).SendClicked();
                    }
                    return true;
                case ListView _:
                case InputView _:
                case Picker _:
                    return true;
            }
            if (vista is View v && TieneToque(v))
            {
                if (v.IsEnabled)
                {
                    foreach (var toque in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    {
                        toque.SendTapped(v);
                    }
                }
                return true;
            }
            return false;
        }
    }
}
