/*
 * Shows a paged list of beauty professionals loaded from APIServices, with three category
 * selectors that open a search overlay of filter options. The constructor builds the controls,
 * places them in one RelativeLayout and then wires their events. The fields paginacion, filtro and
 * filtroValor are sent with every list request, so choosing or clearing a filter, pulling to
 * refresh and scrolling to the end all work by changing them and calling CargarBarberias. The
 * guards isLoading and click stop overlapping loads and taps. A schedule popup opens
 * PaginaAcercaBarberia for the card whose id matches its StyleId.
 */
using System;
using Xamarin.Essentials;
using System.Collections.ObjectModel;

using Xamarin.Forms;

using System.Linq;
using System.Threading.Tasks;

namespace GardeRel
{
    /// <summary>
    /// The page owns all of its views, so every handler below works directly on the fields.
    /// </summary>
    public class PaginaBarberias : ContentPage
    {
        /// <summary>
        /// Root layout. Children added later are drawn above earlier ones, so the overlays cover
        /// the list.
        /// </summary>
        RelativeLayout vistaPrincipal;
        /// <summary>
        /// Bound as the ListView's ItemsSource, so adding to or clearing it updates the rows
        /// directly.
        /// </summary>
        public ObservableCollection<TarjetasBarberias> listaBarberosEstilistas;
        /// <summary>
        /// All three selectors share the same two tap handlers. TapFiltros_Tapped tells them apart
        /// only by their label text.
        /// </summary>
        SelectorIxraNix selectorCategoriasGenero;
        SelectorIxraNix selectorCategoriasServicio;
        SelectorIxraNix selectorCategoriasEstilista;
        StackLayout contenedorCategorias;
        StackLayout stackContenedorFiltro;
        public GSLoading loading;
        Label NoMasDatosLista;
        Label labelFiltros;
        ActivityIndicator loadingFooterList;
        BuscarVista paginaFiltros;
        /// <summary>
        /// Keeps the last option list returned by ConsultarFiltro, which the search box filters
        /// locally.
        /// </summary>
        FiltroBarberos filtroBarberos;
        ListView listviewBarberos;
        IconoNoData iconoNoData;
        /// <summary>
        /// True while CargarBarberias is running; ListviewBarberos_ItemAppearing skips new loads
        /// while it is set.
        /// </summary>
        bool isLoading = false;
        /// <summary>
        /// Set while a filter tap or overlay animation is running, so repeated taps are dropped
        /// until it finishes.
        /// </summary>
        bool click = false;
        /// <summary>
        /// 0 until the first CargarBarberias call. While it is 0, stored location values are reset
        /// and the location alert may appear.
        /// </summary>
        int primeraVez = 0;
        /// <summary>
        /// Set to 1, 2 or 3 (género, servicio, profesional) by TapFiltros_Tapped and read by
        /// ListaCategoria_ItemTapped to name the chosen filter.
        /// </summary>
        int filtroSeleccionado = 0;
        /// <summary>
        /// Page number sent with the next list request. A value of 1 means the response replaces
        /// the list instead of being appended to it.
        /// </summary>
        int paginacion = 1;
        /// <summary>
        /// Active filter category and value. Both are empty strings when no filter is set.
        /// </summary>
        string filtro = "";
        string filtroValor = "";

        public PopUpDisponibilidadAgendamiento popUpAgendamientos;

        /// <summary>
        /// The three setup calls must run in this order: AgregarVistas and AgregarEventosControles
        /// use controls that CrearVistas creates.
        /// </summary>
        public PaginaBarberias()
        {

            Title = "Profesional de belleza";

            NavigationPage.SetTitleView(this, new ContentView {
                Content = new Label
                {
                    Text = "Profesional de belleza",
                    FontFamily = gb.boldFont,
                    TextColor = gb.colorPrimario,
                    FontSize = gb.font_20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = Device.RuntimePlatform == "Android"? new Thickness(0, 0, LayoutTools._w(56), 0): new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0)
                }});

            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }

        #region CarCertrarListaBarberos

        /// <summary>
        /// Creates every control and sets its size and style. Only the selector taps are wired
        /// here; the other events are wired in AgregarEventosControles.
        /// </summary>
        public void CrearVistas()
        {

            #region vistaprincipal
            vistaPrincipal = new RelativeLayout();
            vistaPrincipal.BackgroundColor = gb.titleColor;
            #endregion

            #region ContenedorCategorias
            contenedorCategorias = new StackLayout() { Spacing = 0, Orientation = StackOrientation.Horizontal };
            #endregion

            #region contenedorFiltrosPrincipal
            stackContenedorFiltro = new StackLayout();
            #endregion

            // The nested initializers set Text on labels that the popup already creates; they do
            // not replace those labels.
            popUpAgendamientos = new PopUpDisponibilidadAgendamiento
            {
                labelTituloPopUp = { Text = "Disponibilidad de horarios" },
                descripcionCorta = { Text = "A continuación encontrarás los horarios que actualmente tiene disponibilidad el profesional" }
            };

            loading = new GSLoading();

            paginaFiltros = new BuscarVista();
            filtroBarberos = new FiltroBarberos();
            iconoNoData = new IconoNoData();

            #region selectorCategoriasGenero

            selectorCategoriasGenero = new SelectorIxraNix();
            // This text must match a case in TapFiltros_Tapped, because that is how the tapped
            // selector is recognised.
            selectorCategoriasGenero.text.Text = "Género";
            selectorCategoriasGenero.iconoText.Source = Imagenes.Icono_Cancelar_Categoria;
            selectorCategoriasGenero.iconoText.IsVisible = false;
            selectorCategoriasGenero.HorizontalOptions = LayoutOptions.Center;
            selectorCategoriasGenero.text.WidthRequest = LayoutTools._w(103);
            selectorCategoriasGenero.boxView.WidthRequest = LayoutTools._w(103);
            // The shadow view is wider than the text and box by the selector's shadows amount,
            // e.g. 103 + shadows before scaling.
            selectorCategoriasGenero.sombraBoton.WidthRequest = LayoutTools._w(103 + selectorCategoriasGenero.shadows);

            selectorCategoriasGenero.tapFiltros.Tapped += TapFiltros_Tapped;
            selectorCategoriasGenero.tapClearFiltro.Tapped += TapClearFiltro_Tapped;

            #endregion



            #region selectorCategoriasServicio

            selectorCategoriasServicio = new SelectorIxraNix();
            selectorCategoriasServicio.text.Text = "Servicio";
            selectorCategoriasServicio.iconoText.Source = Imagenes.Icono_Cancelar_Categoria;
            selectorCategoriasServicio.iconoText.IsVisible = false;
            selectorCategoriasServicio.HorizontalOptions = LayoutOptions.Center;
            selectorCategoriasServicio.text.WidthRequest = LayoutTools._w(103);
            selectorCategoriasServicio.boxView.WidthRequest = LayoutTools._w(103);
            selectorCategoriasServicio.sombraBoton.WidthRequest = LayoutTools._w(103 + selectorCategoriasServicio.shadows);

            selectorCategoriasServicio.tapFiltros.Tapped += TapFiltros_Tapped;
            selectorCategoriasServicio.tapClearFiltro.Tapped += TapClearFiltro_Tapped;

            #endregion

            #region selectorCategoriasEstilista

            selectorCategoriasEstilista = new SelectorIxraNix();
            selectorCategoriasEstilista.text.Text = "Profesional";
            selectorCategoriasEstilista.iconoText.Source = Imagenes.Icono_Cancelar_Categoria;
            selectorCategoriasEstilista.iconoText.IsVisible = false;
            selectorCategoriasEstilista.HorizontalOptions = LayoutOptions.Center;
            selectorCategoriasEstilista.text.WidthRequest = LayoutTools._w(103);
            selectorCategoriasEstilista.boxView.WidthRequest = LayoutTools._w(103);
            selectorCategoriasEstilista.sombraBoton.WidthRequest = LayoutTools._w(103 + selectorCategoriasEstilista.shadows);

            selectorCategoriasEstilista.tapFiltros.Tapped += TapFiltros_Tapped;
            selectorCategoriasEstilista.tapClearFiltro.Tapped += TapClearFiltro_Tapped;

            #endregion

            #region ListaBarberos

            listaBarberosEstilistas = new ObservableCollection<TarjetasBarberias>();

            // Footer spinner, made visible only while ListviewBarberos_ItemAppearing loads the
            // next page.
            loadingFooterList = new ActivityIndicator { IsRunning = true, IsVisible = false, Color = gb.colorPrimario };
            NoMasDatosLista = new Label { Text = "No hay más información", FontFamily = gb.boldFont, FontSize = gb.font_14, IsVisible = false, TextColor = gb.colorPrimario, HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.End };
            labelFiltros = new Label { Text = "Buscar profesional por:", FontFamily = gb.boldFont, FontSize = gb.font_12, TextColor = gb.lightLabels };
            // Rows have a fixed height and use EstiloCeldaBarberia. Pull to refresh raises
            // Refreshing, handled by ListviewBarberos_Refreshing.
            listviewBarberos = new ListView
            {
                ItemsSource = listaBarberosEstilistas,
                ItemTemplate = new DataTemplate(typeof(EstiloCeldaBarberia)),
                SeparatorVisibility = SeparatorVisibility.None,
                RowHeight = (int)LayoutTools._h(173),
                BackgroundColor = Color.Transparent,
                Footer = new StackLayout() { Children = { loadingFooterList, NoMasDatosLista }, Padding = 10 },
                IsPullToRefreshEnabled = true,
                RefreshControlColor = gb.colorPrimario.MultiplyAlpha(0.6),
            };

            #endregion
        }

        /// <summary>
        /// Clears the active filter and reloads page 1 with no filter. The fade-out runs during the
        /// load, and paging then continues from 2, as it does after choosing a filter.
        /// </summary>
        async void TapClearFiltro_Tapped(object sender, EventArgs e)
        {
            // Hides the clear icon on all three selectors.
            LimpiarFiltrosCategorias();
            paginacion = 1;
            filtro = "";
            filtroValor = "";
            var cargaBarberias = CargarBarberias(true);
            // Started before the first await, so the fade runs while the request is in flight.
            var animacion = paginaFiltros.FadeTo(0, 400, Easing.Linear);
            await cargaBarberias;
            paginacion = 2;
            await animacion;
            paginaFiltros.IsVisible = false;
            paginaFiltros.barraBusqueda.Text = string.Empty;
        }
        /// <summary>
        /// The order of the Add calls sets the stacking: empty-state icon, filter bar, list,
        /// schedule popup, loading view and, on top, the filter overlay.
        /// </summary>
        public void AgregarVistas()
        {
            #region ContenedorCategorias
            contenedorCategorias.Children.Add(selectorCategoriasGenero);
            contenedorCategorias.Children.Add(selectorCategoriasServicio);
            contenedorCategorias.Children.Add(selectorCategoriasEstilista);
            #endregion

            #region ContenedorFiltroPrincipal
            stackContenedorFiltro.Children.Add(labelFiltros);
            stackContenedorFiltro.Children.Add(contenedorCategorias);
            #endregion

            // Only x, y and width are given, so the icon's height comes from its own content. It
            // sits 36.1% down the page, behind the list.
            vistaPrincipal.Children.Add(iconoNoData,
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => p.Height * 36.1 / 100),
                                        Constraint.RelativeToParent(p => p.Width));

            vistaPrincipal.Children.Add(stackContenedorFiltro,
                                        Constraint.RelativeToParent(p => p.Width * 5.6 / 100),
                                        Constraint.RelativeToParent(p => p.Height * 1.9 / 100),
                                        Constraint.RelativeToParent(p => p.Width * 88.8 / 100));

            // The list starts at 12.3% of the height and takes the other 87.7%. On an 800-unit
            // page it starts at 98.4 and is 701.6 high, leaving room for the filter bar above.
            vistaPrincipal.Children.Add(listviewBarberos,
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => p.Height * 12.3 / 100),
                                        Constraint.RelativeToParent(p => p.Width),
                                        Constraint.RelativeToParent(p => p.Height * 87.7 / 100));


            vistaPrincipal.Children.Add(popUpAgendamientos,
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => p.Width),
                                        Constraint.RelativeToParent(p => p.Height));

            vistaPrincipal.Children.Add(loading,
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => p.Width),
                                        Constraint.RelativeToParent(p => p.Height));

            vistaPrincipal.Children.Add(paginaFiltros,
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => p.Width),
                                        Constraint.RelativeToParent(p => p.Height));

            Content = vistaPrincipal;
        }

        /// <summary>
        /// Wires the list, the filter overlay and the popup to their handlers.
        /// </summary>
        public void AgregarEventosControles()
        {

            listviewBarberos.ItemAppearing += ListviewBarberos_ItemAppearing;
            listviewBarberos.Refreshing += ListviewBarberos_Refreshing;
            listviewBarberos.ItemSelected += ListasBarberias_ItemSelected;


            // The tap gesture and the close icon run the same close handler.
            paginaFiltros.gestoCerrar.Tapped += GestoCerrar_Tapped;
            paginaFiltros.iconoCerrar.Clicked += GestoCerrar_Tapped;
            paginaFiltros.barraBusqueda.TextChanged += BarraBusqueda_TextChanged;
            paginaFiltros.listaCategoria.ItemTapped += ListaCategoria_ItemTapped;

            popUpAgendamientos.botonProfesional.Clicked += BotonProfesional_Clicked;
            popUpAgendamientos.botonCerrar.Clicked += BotonCerrar_Clicked;
            popUpAgendamientos.listView.ItemTapped += ListView_ItemTapped;
        }

        /// <summary>
        /// Finds the card whose id equals the popup's StyleId. FirstOrDefault returns null when
        /// none matches, and that null is passed on to the detail page.
        /// </summary>
        async void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            TarjetasBarberias barberia = listaBarberosEstilistas.FirstOrDefault(barbero => barbero.id.Equals(popUpAgendamientos.StyleId));
            await Navigation.PushAsync(new PaginaAcercaBarberia(barberia));
            // Scrolls the schedule list back to its first entry, so the popup starts at the top
            // the next time it opens.
            if (popUpAgendamientos.listaHorarios.Count != 0)
                popUpAgendamientos.listView.ScrollTo(popUpAgendamientos.listaHorarios[0], ScrollToPosition.Start, false);

            NavigationPage.SetHasNavigationBar(this, true);
            popUpAgendamientos.IsVisible = false;
            // A 1 ms fade leaves the popup's opacity at 0, the same state the close button leaves.
            popUpAgendamientos.FadeTo(0, 1, Easing.Linear);
        }

        /// <summary>
        /// Fades the popup out over 200 ms before hiding it, then resets its scroll position and
        /// shows the navigation bar again.
        /// </summary>
        async void BotonCerrar_Clicked(object sender, EventArgs e)
        {
            await popUpAgendamientos.FadeTo(0, 200, Easing.CubicInOut);
            popUpAgendamientos.IsVisible = false;
            if (popUpAgendamientos.listaHorarios.Count != 0)
                popUpAgendamientos.listView.ScrollTo(popUpAgendamientos.listaHorarios[0], ScrollToPosition.Start, false);

            NavigationPage.SetHasNavigationBar(this, true);
        }

        /// <summary>
        /// Follows the same steps as ListView_ItemTapped, started from the popup's professional
        /// button.
        /// </summary>
        async void BotonProfesional_Clicked(object sender, EventArgs e)
        {
            TarjetasBarberias barberia = listaBarberosEstilistas.FirstOrDefault(barbero => barbero.id.Equals(popUpAgendamientos.StyleId));
            await Navigation.PushAsync(new PaginaAcercaBarberia(barberia));
            if (popUpAgendamientos.listaHorarios.Count != 0)
                popUpAgendamientos.listView.ScrollTo(popUpAgendamientos.listaHorarios[0], ScrollToPosition.Start, false);

            NavigationPage.SetHasNavigationBar(this, true);
            popUpAgendamientos.IsVisible = false;
            popUpAgendamientos.FadeTo(0, 1, Easing.Linear);
        }


        /// <summary>
        /// While the popup is visible, the back button only closes it. Returning true keeps the
        /// page from being popped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (popUpAgendamientos.IsVisible)
            {
                popUpAgendamientos.IsVisible = false;
                popUpAgendamientos.FadeTo(0, 1, Easing.Linear);
                NavigationPage.SetHasNavigationBar(this, true);
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }

        /// <summary>
        /// Runs when an option in the overlay is tapped. It turns that option into the active
        /// filter and reloads the list from page 1.
        /// </summary>
        async void ListaCategoria_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (click)
                return;

            click = true;
            // e.Item is cast with as, so an item of any other type gives null here.
            var itemSelect = (e.Item as Filtros);
            // Cleared first, so a filtroSeleccionado other than 1 to 3 sends the value with an
            // empty category.
            filtro = "";
            filtroValor = itemSelect.filtro_nombre;

            // All clear icons are hidden first, so only the chosen category shows one afterwards.
            LimpiarFiltrosCategorias();

            switch (filtroSeleccionado)
            {
                case 1:
                    filtro = "genero";
                    selectorCategoriasGenero.iconoText.IsVisible = true;
                    break;
                case 2:
                    filtro = "servicio";
                    selectorCategoriasServicio.iconoText.IsVisible = true;
                    break;
                case 3:
                    filtro = "profesional";
                    selectorCategoriasEstilista.iconoText.IsVisible = true;
                    break;
            }
            paginaFiltros.IsVisible = true;
            paginacion = 1;
            // The reload and the fade-out run at the same time. Both are awaited before the
            // overlay is hidden and its search text is reset; paging then continues from 2.
            var cargaBarberias = CargarBarberias(true);
            var animacion = paginaFiltros.FadeTo(0, 400, Easing.Linear);
            await cargaBarberias;
            paginacion = 2;
            await animacion;
            paginaFiltros.IsVisible = false;
            paginaFiltros.barraBusqueda.Text = string.Empty;
            click = false;
        }

        /// <summary>
        /// Hides the clear icon on each selector; it does not change filtro or filtroValor.
        /// </summary>
        void LimpiarFiltrosCategorias()
        {
            selectorCategoriasEstilista.iconoText.IsVisible = false;
            selectorCategoriasServicio.iconoText.IsVisible = false;
            selectorCategoriasGenero.iconoText.IsVisible = false;
        }

        /// <summary>
        /// Filters the cached options by a case-insensitive substring match. An empty keyword
        /// matches every option, because Contains with an empty string is true.
        /// </summary>
        void BarraBusqueda_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (paginaFiltros.barraBusqueda.Text == null)
                return;
            string keyword = paginaFiltros.barraBusqueda.Text;
            // Where is lazy, so the match runs when the ListView enumerates the result, against
            // the datos_filtro list as it is at that time.
            paginaFiltros.listaCategoria.ItemsSource = filtroBarberos.datos_filtro.Where(objeto => objeto.filtro_nombre.ToLower().Contains(keyword.ToLower()));
        }

        /// <summary>
        /// Fades the overlay out over 400 ms, hides it and clears the search text, which leaves the
        /// option list unfiltered again.
        /// </summary>
        async void GestoCerrar_Tapped(object sender, EventArgs e)
        {
            if (click)
                return;

            click = true;
            await paginaFiltros.FadeTo(0, 400, Easing.Linear);
            paginaFiltros.IsVisible = false;
            paginaFiltros.barraBusqueda.Text = string.Empty;
            click = false;
        }

        /// <summary>
        /// Opens the overlay for the tapped selector. It loads that category's options first and
        /// then fades the overlay in.
        /// </summary>
        async void TapFiltros_Tapped(object sender, EventArgs e)
        {

            if (click)
                return;

            click = true;
            // The sender is the layout the tap gesture is attached to, and its Label gives the
            // category.
            RelativeLayout stack = sender as RelativeLayout;
            Label lbl = null;
            // If the layout holds more than one Label, the last one wins.
            foreach (View view in stack.Children)
            {
                if (view is Label)
                    lbl = (view as Label);
            }

            // The options are asked for with filtro "filtro"; the field filtro keeps the active
            // filter, so list loads made while the overlay is open still send it.
            string categoriaFiltro = "";
            switch (lbl.Text)
            {
                case "Género":
                    categoriaFiltro = "genero";
                    filtroSeleccionado = 1;
                    break;
                case "Servicio":
                    categoriaFiltro = "servicio";
                    filtroSeleccionado = 2;
                    break;
                case "Profesional":
                    categoriaFiltro = "profesional";
                    filtroSeleccionado = 3;
                    break;
                // Unknown text leaves categoriaFiltro empty and filtroSeleccionado at its previous
                // value.
                default:
                    break;
            }
            // Made visible before the request, so the overlay already covers the page while its
            // opacity is still being raised by FadeTo.
            paginaFiltros.IsVisible = true;
            await ConsultarFiltro("filtro", categoriaFiltro);
            await paginaFiltros.FadeTo(1, 400, Easing.Linear);
            click = false;
        }

        /// <summary>
        /// Fetches filter options for one category and shows them in the overlay. The parameters
        /// hide the fields of the same names, so the active filter is not changed here.
        /// </summary>
        public async Task ConsultarFiltro(string filtro, string filtroValor)
        {
            string idCiudad = App.usuario.CIUDAD_ID;
            await gb.initLocation();
            // This method never sets primeraVez, so the alert can appear on each call until
            // CargarBarberias has run.
            if (!gb.permiteLocation && primeraVez == 0)
            {
                if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Notificación", "Actualmente tienes deshabilitado el permitir tu ubicación, los datos que verás a continuación serán por medio de la información de tu ciudad", "Abrir configuración", "Continuar"))
                {
                    DependencyService.Get<IUtilities>().OpenSettings();
                }
            }
            // A comma decimal separator becomes a point, e.g. "4,61" becomes "4.61", so the
            // coordinates do not depend on the device culture.
            string latitud = gb.latitud.ToString().Replace(",", ".");
            string longitud = gb.longitud.ToString().Replace(",", ".");
            gb.CargandoGeneral(this.loading, true, this);
            var dataResponse = await APIServices.TraerFiltros(idCiudad, latitud, longitud, paginacion.ToString(), filtro, filtroValor);

            // A null response ends the call with the options unchanged.
            if (dataResponse == null)
            {
                gb.CargandoGeneral(this.loading, false, this);
                return;
            }

            // Item1 holds the data and Item2 the status. Only "202" uses the data, "900" is
            // logged, and any other code does nothing.
            switch (dataResponse.Item2.codigoRespuesta)
            {
                case "202":
                    // A null list leaves the previous options and cache in place.
                    if (dataResponse.Item1.datos_filtro != null)
                    {
                        filtroBarberos.datos_filtro = dataResponse.Item1.datos_filtro;
                        paginaFiltros.listaCategoria.ItemsSource = dataResponse.Item1.datos_filtro;
                    }

                    break;

                case "900":
                    Console.WriteLine("Error del servidor: " + dataResponse.Item2.mensaje);
                    break;
            }
            gb.CargandoGeneral(this.loading, false, this);
        }


        /// <summary>
        /// Infinite scroll. When the last card becomes visible, the next page is loaded. paginacion
        /// is incremented only after a load that added cards finishes, so each request uses the
        /// number prepared by the previous one. isLoading stops the same page from being requested
        /// again while one request is still running.
        /// </summary>
        async void ListviewBarberos_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Also covers an empty list, where indexing the last card would fail.
            if (isLoading || (listaBarberosEstilistas.Count == 0))
                return;

            var currentItem = e.Item as TarjetasBarberias;

            // Reference comparison with the last card, so only that row's appearance starts a
            // load.
            if ((currentItem == listaBarberosEstilistas[listaBarberosEstilistas.Count - 1]))
            {
                loadingFooterList.IsVisible = true;
                NoMasDatosLista.IsVisible = false;
                // Card count before the load, compared afterwards to decide whether paginacion
                // moves on.
                int cantidad = listaBarberosEstilistas.Count;
                await CargarBarberias(false);
                loadingFooterList.IsVisible = false;
                // Only a load that added cards moves on, so a failed or empty page is asked for
                // again.
                if (listaBarberosEstilistas.Count > cantidad)
                    paginacion++;
            }
        }

        /// <summary>
        /// Pull to refresh: the list is emptied and page 1 is reloaded with the current filter.
        /// EndRefresh then stops the refresh spinner.
        /// </summary>
        async void ListviewBarberos_Refreshing(object sender, EventArgs e)
        {
            paginacion = 1;
            // Cleared before the request, so the list stays empty during the load and also if the
            // load fails.
            listaBarberosEstilistas.Clear();
            NoMasDatosLista.IsVisible = false;
            await CargarBarberias(true);
            paginacion = 2;
            listviewBarberos.EndRefresh();

        }

        /// <summary>
        /// Clears the selection so the same card can be selected again. The second ItemSelected
        /// event, raised for the null, assigns null again and so raises nothing more.
        /// </summary>
        void ListasBarberias_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }


        /// <summary>
        /// Loads only while paginacion is still 1, so returning from another page keeps the list
        /// and the scroll position.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (paginacion == 1)
            {
                await CargarBarberias(true);
                paginacion = 2;
            }
        }

        /// <summary>
        /// Requests page paginacion with the active filter. On status "202" the cards are added,
        /// with page 1 replacing the list. isLoading is reset and CargandoGeneral is called with
        /// false on every exit; hasLoading only controls the call with true at the start.
        /// </summary>
        async Task CargarBarberias(bool hasLoading = true)
        {
            string idCiudad = App.usuario.CIUDAD_ID;

            // Resets the stored location on the first call only, so later calls reuse the values
            // read then.
            if (primeraVez == 0)
            {
                gb.userLocation = null;
                gb.latitud = 0;
                gb.longitud = 0;
                gb.permiteLocation = false;
            }

            isLoading = true;
            if (hasLoading)
            {
                gb.CargandoGeneral(this.loading, true, this);
            }
            await gb.initLocation();
            // The alert is shown at most once per page instance, because primeraVez becomes 1 here
            // and again below.
            if (!gb.permiteLocation && primeraVez == 0)
            {
                if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Notificación", "Actualmente tienes deshabilitado el permitir tu ubicación, los datos que verás a continuación serán por medio de la información de tu ciudad", "Abrir configuración", "Continuar"))
                {
                    DependencyService.Get<IUtilities>().OpenSettings();
                }
                primeraVez = 1;
            }
            string latitud = gb.latitud.ToString().Replace(",", ".");
            string longitud = gb.longitud.ToString().Replace(",", ".");
            // Set even when the location is allowed, so the first-call steps never run again.
            primeraVez = 1;
            var dataResponse = await APIServices.TraerBarberoEstilistas(idCiudad, latitud, longitud, paginacion.ToString(), filtro, filtroValor);

            // A null response leaves the list and paginacion as they are, so the same page can be
            // requested again.
            if (dataResponse == null)
            {
                isLoading = false;
                gb.CargandoGeneral(this.loading, false, this);
                return;
            }

            switch (dataResponse.Item2.codigoRespuesta)
            {
                case "202":

                    if (dataResponse.Item1.datos_barberias == null)
                    {
                        isLoading = false;
                        gb.CargandoGeneral(this.loading, false, this);
                        return;
                    }



                    // Page 1 replaces the list (the first load, a refresh or a filter change).
                    // Later pages are appended.
                    if (paginacion == 1)
                        listaBarberosEstilistas.Clear();

                    foreach (var item in dataResponse.Item1.datos_barberias)
                    {
                        // Star count is a string: "3" gives three full and two empty stars. Values
                        // outside "1" to "5" leave all five star properties unset.
                        switch (item.estrellas)
                        {
                            case "1":
                                item.EstrellaUno = Imagenes.IconoEstrellaLlena;
                                item.EstrellaDos = Imagenes.IconoEstrellaVacia;
                                item.EstrellaTres = Imagenes.IconoEstrellaVacia;
                                item.EstrellaCuatro = Imagenes.IconoEstrellaVacia;
                                item.EstrellaCinco = Imagenes.IconoEstrellaVacia;
                                break;
                            case "2":
                                item.EstrellaUno = Imagenes.IconoEstrellaLlena;
                                item.EstrellaDos = Imagenes.IconoEstrellaLlena;
                                item.EstrellaTres = Imagenes.IconoEstrellaVacia;
                                item.EstrellaCuatro = Imagenes.IconoEstrellaVacia;
                                item.EstrellaCinco = Imagenes.IconoEstrellaVacia;
                                break;
                            case "3":
                                item.EstrellaUno = Imagenes.IconoEstrellaLlena;
                                item.EstrellaDos = Imagenes.IconoEstrellaLlena;
                                item.EstrellaTres = Imagenes.IconoEstrellaLlena;
                                item.EstrellaCuatro = Imagenes.IconoEstrellaVacia;
                                item.EstrellaCinco = Imagenes.IconoEstrellaVacia;
                                break;
                            case "4":
                                item.EstrellaUno = Imagenes.IconoEstrellaLlena;
                                item.EstrellaDos = Imagenes.IconoEstrellaLlena;
                                item.EstrellaTres = Imagenes.IconoEstrellaLlena;
                                item.EstrellaCuatro = Imagenes.IconoEstrellaLlena;
                                item.EstrellaCinco = Imagenes.IconoEstrellaVacia;
                                break;
                            case "5":
                                item.EstrellaUno = Imagenes.IconoEstrellaLlena;
                                item.EstrellaDos = Imagenes.IconoEstrellaLlena;
                                item.EstrellaTres = Imagenes.IconoEstrellaLlena;
                                item.EstrellaCuatro = Imagenes.IconoEstrellaLlena;
                                item.EstrellaCinco = Imagenes.IconoEstrellaLlena;
                                break;
                        }
                        // Each Add raises a change notification, so the ListView updates card by
                        // card.
                        listaBarberosEstilistas.Add(item);
                    }


                    // The empty-state icon appears only when the first page is empty. An empty
                    // later page means the end of the list: it keeps the icon hidden and shows the
                    // end message.
                    NoMasDatosLista.IsVisible = dataResponse.Item1.datos_barberias.Count == 0 && paginacion > 1;
                    if (dataResponse.Item1.datos_barberias.Count == 0 && paginacion == 1)
                    {
                        iconoNoData.IsVisible = true;
                    }
                    else
                    {
                        iconoNoData.IsVisible = false;
                    }

                    break;

                // Server error: the message is logged, and the list and the empty-state icon keep
                // their state.
                case "900":
                    Console.WriteLine("Error del servidor: " + dataResponse.Item2.mensaje);
                    break;
            }
            isLoading = false;
            gb.CargandoGeneral(this.loading, false, this);
        }

        #endregion

    }
}
