/*
 * Shows the user's services in a paged, pull-to-refresh list, split by two buttons into active
 * (state "1") and history (state "2"). The selected tab is not stored separately; it is read from
 * which button has the primary background colour. The field paginacion is shared by every path.
 * Tab clicks, refresh and first appearance set it to 1, so CargarMisServicios fetches page 1 and
 * replaces the list, and then set it to 2. Scrolling to the last row fetches the current page,
 * appends it and advances the counter. While any fetch runs, isLoading blocks further scroll
 * loads.
 */
using System;
using Xamarin.Forms;
using Com.OneSignal;
using FFImageLoading.Forms;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace GardeRel
{
	public class MisServicios : ContentPage
	{
     #region Declaracion de Variables

		RelativeLayout vistaMisServicios;
		/// <summary>
		/// Public. Their BackgroundColor doubles as the tab state that the click, scroll and
		/// refresh handlers read.
		/// </summary>
		public Button botonActivos, botonHistorial;
		ListView listViewMisServicios;
		public ObservableCollection<DetalleMisServicios> listadoMisServicios;
		/// <summary>
		/// The page number sent with the next fetch; a value of 1 also makes CargarMisServicios
		/// clear the list before adding.
		/// </summary>
		public int paginacion = 1;
		/// <summary>
		/// Footer spinner, shown only while a scroll-triggered page loads; it is created running
		/// and toggled only through IsVisible.
		/// </summary>
		ActivityIndicator loadingFooterList;
		Label NoMasDatosLista;
		GSLoading loading;
        IconoNoData iconoNoData;
		/// <summary>
		/// isLoading is set for the whole of CargarMisServicios and checked only by the scroll
		/// handler.
		/// </summary>
		bool isLoading, click;
		int primeraVez;

        #endregion

     #region Constructor

		public MisServicios()
		{
			this.Title = "Mis servicios";

			NavigationPage.SetTitleView(this, new ContentView
			{
				Content = new Label
				{
					Text = "Mis servicios",
					FontFamily = gb.boldFont,
					TextColor = gb.colorPrimario,
					FontSize = gb.font_20,
					HorizontalTextAlignment = TextAlignment.Center,
        			Margin = Device.RuntimePlatform == Device.Android ? new Thickness(0, 0, LayoutTools._w(56), 0) : new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0)
				}
			});

			this.CrearVistas();
			this.AgregarVistas();
			this.AgregarEventosControles();
		}

        #endregion

     #region Creación de Vistas

		private void CrearVistas()
		{
		   this.botonActivos = new Button
		   {
				Text = "Activos",
				FontSize = gb.font_12,
				FontFamily = gb.boldFont,
				BackgroundColor = gb.colorPrimario,
				TextColor = gb.colorBlanco,
				CornerRadius = 8,
				BorderWidth = 1
		   };

		   this.botonHistorial = new Button
		   {
				Text = "Historial",
				FontSize = gb.font_12,
				FontFamily = gb.blackFont,
				BackgroundColor = gb.colorBlanco,
				TextColor = gb.colorPrimario,
				CornerRadius = 8,
				BorderWidth = 1,
				BorderColor = gb.colorPrimario
		   };

		   this.loading = new GSLoading();
           this.iconoNoData = new IconoNoData();

		   this.listadoMisServicios = new ObservableCollection<DetalleMisServicios>();

		   this.loadingFooterList = new ActivityIndicator
		   {
			   IsRunning = true,
			   IsVisible = false,
			   Color = gb.colorPrimario
		   };

		   this.NoMasDatosLista = new Label
		   {
			   Text = "No hay más información",
			   FontFamily = gb.boldFont,
			   FontSize = gb.font_14,
               IsVisible = false,
			   TextColor = gb.colorPrimario,
			   HorizontalTextAlignment = TextAlignment.Center,
			   VerticalOptions = LayoutOptions.End
		   };

		   this.listViewMisServicios = new ListView
		   {
				ItemsSource = this.listadoMisServicios,
				ItemTemplate = new DataTemplate(typeof(EstiloCeldaMisServicios)),
				SeparatorVisibility = SeparatorVisibility.None,
				RowHeight = (int)LayoutTools._h(148),
				BackgroundColor = Color.Transparent,
                Footer = new StackLayout
                {
						Children = {this.loadingFooterList,
									this.NoMasDatosLista},
						Padding = new Thickness(10)
                },
                IsPullToRefreshEnabled = true,
                RefreshControlColor = gb.colorPrimario.MultiplyAlpha(0.6)
		   };

		   this.vistaMisServicios = new RelativeLayout
		   {
				BackgroundColor = gb.titleColor
		   };
		}

        #endregion

     #region Agregar Vistas

		private void AgregarVistas()
		{
		   // Both buttons share the same y and width; only x differs, which places them side by
		   // side above the list.
		   this.vistaMisServicios.addChild(this.botonActivos, LayoutTools._w(30), LayoutTools._h(41), LayoutTools._w(110));
		   this.vistaMisServicios.addChild(this.botonHistorial, LayoutTools._w(225), LayoutTools._h(41), LayoutTools._w(110));

		    this.vistaMisServicios.Children.Add(listViewMisServicios,
										xConstraint: Constraint.RelativeToParent((p) =>
										{
											return 0;
										}),
										yConstraint: Constraint.RelativeToParent((p) =>
										{
											// 0.17 plus 0.83 makes the list end at the layout's
											// bottom edge; on a 667-high layout, y is about 113
											// and the height about 554.
											return p.Height * 0.17;
										}),
										widthConstraint: Constraint.RelativeToParent((p) =>
										{
											return p.Width;
										}),
										heightConstraint: Constraint.RelativeToParent((p) =>
										{
											return p.Height * 0.83;
										}));
         

             this.vistaMisServicios.Children.Add(iconoNoData,
										xConstraint: Constraint.RelativeToParent((p) =>
										{
											return 0;
										}),
										yConstraint: Constraint.RelativeToParent((p) =>
										{
											return p.Height * 0.361;
										}),
										widthConstraint: Constraint.RelativeToParent((p) =>
										{
											return p.Width;
										}));
         
             // Added last with fixed values, not relative constraints, so the overlay is drawn
             // above the buttons, the list and the icon.
             this.vistaMisServicios.addChild(this.loading, LayoutTools._w(0), LayoutTools._h(0), LayoutTools._w(375), LayoutTools._h(667));
		
			this.Content = this.vistaMisServicios;	
	    }

        #endregion

     #region Agregar Eventos a Controles

		private void AgregarEventosControles()
		{
			this.botonActivos.Clicked += BotonActivos_Clicked;
			this.botonHistorial.Clicked += BotonHistorial_Clicked;
			this.listViewMisServicios.ItemSelected += ListViewMisServicios_ItemSelected;
			this.listViewMisServicios.Refreshing += ListviewMisServicios_Refreshing;
			this.listViewMisServicios.ItemAppearing += ListviewMisServicios_ItemAppearing;
		}

		private async void BotonHistorial_Clicked(object sender, EventArgs e)
		{
		   // Returns at once when Historial is already selected, so clicking the current tab again
		   // does not reload.
		   if(this.botonHistorial.BackgroundColor == gb.colorPrimario){ return; }

		   // Swapping the colours is what switches the tab, because the later handlers read the
		   // state from these backgrounds.
		   this.botonActivos.BackgroundColor = gb.colorBlanco;
		   this.botonActivos.TextColor = gb.colorPrimario;
		   this.botonActivos.BorderColor = gb.colorPrimario;

		   this.botonHistorial.BackgroundColor = gb.colorPrimario;
		   this.botonHistorial.TextColor = gb.colorBlanco;
		   this.botonHistorial.BorderColor = gb.colorPrimario;
			
			// Resetting to 1 before the call makes CargarMisServicios clear the previous tab's
			// rows and request page 1.
			this.paginacion = 1;
		   // As after refresh and first appearance, paging continues from 2.
		   await this.CargarMisServicios("2");
		   this.paginacion = 2;
		}

		private async void BotonActivos_Clicked(object sender, EventArgs e)
		{
		   if(this.botonActivos.BackgroundColor == gb.colorPrimario) { return; }

		   this.botonHistorial.BackgroundColor = gb.colorBlanco;
		   this.botonHistorial.TextColor = gb.colorPrimario;
		   this.botonHistorial.BorderColor = gb.colorPrimario;

		   this.botonActivos.BackgroundColor = gb.colorPrimario;
		   this.botonActivos.TextColor = gb.colorBlanco;
		   this.botonActivos.BorderColor = gb.colorPrimario;
			
			// Mirrors the history handler with state "1": page 1 replaces the rows, and the
			// counter then moves to 2.
			this.paginacion = 1;
		   await this.CargarMisServicios("1");
		   this.paginacion = 2;
		}

		private void ListViewMisServicios_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			//Is one way (without AOT problems) to deselect the ListView Item.
		   ((ListView)sender).SelectedItem = null;
		}

		private async void ListviewMisServicios_ItemAppearing(object sender, ItemVisibilityEventArgs e)
		{
			// Skips while a fetch runs, so several rows appearing during one load start only one
			// request. It also skips on an empty list, which has no last row to compare with.
			if(this.isLoading || this.listadoMisServicios.Count == 0) { return; }
			
		    var item = (DetalleMisServicios)e.Item;
            
		    // Compared by reference with the last row, so only the bottom row triggers a fetch.
		    // For example, with 10 rows and paginacion 2, showing row 10 asks for page 2.
		    if (item == listadoMisServicios[listadoMisServicios.Count - 1])
			{
				this.loadingFooterList.IsVisible = true;
				this.NoMasDatosLista.IsVisible = false;
				int cantidad = this.listadoMisServicios.Count;
				// With loadingShow false the full-page overlay stays hidden and only the footer
				// spinner shows, although CargarMisServicios still runs its hide step at the end.
				await this.CargarMisServicios((this.botonActivos.BackgroundColor == gb.colorPrimario ? "1" : "2"), loadingShow: false);

				this.loadingFooterList.IsVisible = false;
				// The counter is advanced only when the load added rows, so a page that failed or
				// came back empty is asked for again.
				if (this.listadoMisServicios.Count > cantidad)
				{
					this.paginacion++;
				}
			}
		}

		private async void ListviewMisServicios_Refreshing(object sender, EventArgs e)
		{ 
		   // Clears the list and hides the end message before fetching, so a null reply leaves an
		   // empty list. EndRefresh runs after the load returns.
		   paginacion = 1;
		   this.listadoMisServicios.Clear();
		   this.NoMasDatosLista.IsVisible = false;
		   await this.CargarMisServicios((this.botonActivos.BackgroundColor == gb.colorPrimario ? "1" : "2"));
		   paginacion = 2;
		   this.listViewMisServicios.EndRefresh();
		}

        #endregion

   #region Controles Metodos

		protected async override void OnAppearing()
		{

			base.OnAppearing();

			// paginacion is 1 only before anything has loaded, or after a cancel or rating in the
			// detail page asked for a reload. Returning to the page in any other state skips the
			// fetch. This load always uses the active state "1".
			if (paginacion == 1)
			{
			    await  this.CargarMisServicios("1");
				paginacion = 2;
			}
		}

		/// <summary>
		/// Sends the user's ID, estado and the current paginacion as strings to TraerMisServicios.
		/// isLoading is set first and cleared on each return path. The overlay is shown only when
		/// loadingShow is true, but it is hidden on every path.
		/// </summary>
		private async Task CargarMisServicios(string estado = "1", bool loadingShow = true)
		{
			var id = App.usuario.ID;
            this.isLoading = true;
            if(loadingShow == true)
            {
              gb.CargandoGeneral(this.loading, true, pagina: this);  
            }
            Tuple<TarjetaMisServicios, Response> dataServicios = await APIServices.TraerMisServicios(id, estado, paginacion.ToString());
			if (dataServicios == null)
			{
				this.isLoading = false;
				gb.CargandoGeneral(this.loading, false, pagina: this);
				return;
			}
			else
			{
				// Any code other than "202" changes neither the rows, the end message nor the
				// empty icon.
				if (dataServicios.Item2.codigoRespuesta == "202")
				{
					if(dataServicios.Item1.datos_servicios == null){ this.isLoading = false; gb.CargandoGeneral(this.loading, false, pagina: this); return; }
                    else
                    {
                        // A page-1 reply replaces the rows; this also covers the tab clicks, which
                        // do not clear the list beforehand.
                        if(paginacion == 1)
                        {
                           this.listadoMisServicios.Clear();
                        }

                        foreach (DetalleMisServicios item in dataServicios.Item1.datos_servicios)
						{
							this.listadoMisServicios.Add(item);
						}

						// The empty icon is only for an empty first page. An empty later page
						// means the end of the list and shows the end message.
						this.NoMasDatosLista.IsVisible = dataServicios.Item1.datos_servicios.Count == 0 && this.paginacion > 1;
						// For example, an empty page 1 shows the icon and no end message, while an
						// empty page 3 hides the icon and shows the message.
						if(dataServicios.Item1.datos_servicios.Count == 0 && this.paginacion == 1)
						{
						  this.iconoNoData.IsVisible = true;
						}
						else
						{
						  this.iconoNoData.IsVisible = false;
						}
                    }
				}
			}
            this.isLoading = false;
			gb.CargandoGeneral(this.loading, false, pagina: this);
		}

		#endregion
	}
}
