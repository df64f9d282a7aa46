/*
 * Shows the current user's bonos in a pull-to-refresh list. It fetches them from the API once on
 * first appearance and again on each refresh. The bonos collection is the list's ItemsSource, so
 * adding to it or clearing it updates the rows directly. CargarBonos shows the loading overlay,
 * asks APIServices.TraerMisBonos for the user's ID, and appends items only when the response code
 * is "202" and the data list is present. Each path through it hides the overlay before returning.
 * An empty-data icon floats over the list and is toggled only by a successful load.
 */
using System;
using Xamarin.Forms;
using FFImageLoading.Forms;
using System.Collections.ObjectModel;
using System.Threading.Tasks;


namespace GardeRel
{
	public class Bonos : ContentPage
	{
     #region Declaración de Variables

		RelativeLayout vistaBonos;
		ListView listadoBonos;
		/// <summary>
		/// Public. CargarBonos only appends to it and never clears it, so the refresh handler
		/// clears it first to keep rows from doubling.
		/// </summary>
		public ObservableCollection<TarjetasBonosData> bonos;
		public GSLoading loading;
        IconoNoData iconoNoData;
		/// <summary>
		/// 1 until the first OnAppearing, then 2; any value other than 1 skips the automatic load.
		/// </summary>
		int primeraVez = 1;

        #endregion

     #region Constructor		

		public Bonos()
		{
			this.Title = "Bonos";

			NavigationPage.SetTitleView(this, new ContentView
			{
				Content = new Label
				{
					Text = "Bonos",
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

     #region Creación de Vista

		private void CrearVistas()
		{
		   this.bonos = new ObservableCollection<TarjetasBonosData>();
		   this.loading = new GSLoading();
           this.iconoNoData = new IconoNoData();

			this.listadoBonos = new ListView
			{
				ItemsSource = this.bonos,
				ItemTemplate = new DataTemplate(typeof(EstiloCeldaBonos)),
				SeparatorVisibility = SeparatorVisibility.None,
				RowHeight = (int)LayoutTools._h(185),
				BackgroundColor = Color.Transparent,
				IsPullToRefreshEnabled = true
			};

			this.vistaBonos = new RelativeLayout
			{
				BackgroundColor = gb.titleColor
			};
		}

        #endregion

     #region Agregar Vistas

		private void AgregarVistas()
		{
			this.vistaBonos.Children.Add(listadoBonos,
										xConstraint: Constraint.RelativeToParent((p) =>
										{
											return 0;
										}),
										yConstraint: Constraint.RelativeToParent((p) =>
										{
											return 0;
										}),
										widthConstraint: Constraint.RelativeToParent((p) =>
										{
											return p.Width;
										}),
										heightConstraint: Constraint.RelativeToParent((p) =>
										{
											return p.Height;
										}));

            // Only x, y and width are constrained, so the icon keeps its own requested height. Its
            // top sits at 36.1% of the layout height, about 240 on a 664-high layout.
            this.vistaBonos.Children.Add(iconoNoData,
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

			// Added last, so the overlay covers both the list and the empty-data icon.
			this.vistaBonos.Children.Add(loading,
										xConstraint: Constraint.RelativeToParent((p) =>
										{
											return 0;
										}),
										yConstraint: Constraint.RelativeToParent((p) =>
										{
											return 0;
										}),
										widthConstraint: Constraint.RelativeToParent((p) =>
										{
											return p.Width;
										}),
										heightConstraint: Constraint.RelativeToParent((p) =>
										{
											return p.Height;
										}));
		
			this.Content = this.vistaBonos;	
	    }

        #endregion

     #region Agregar Eventos a Controles

		private void AgregarEventosControles()
		{
			this.listadoBonos.ItemSelected += ListViewBonos_ItemSelected;
			this.listadoBonos.Refreshing += ListadoBonos_Refreshing;
		}

		/// <summary>
		/// The list is cleared before the fetch, so a null result or a non-"202" code leaves it
		/// empty until the next refresh. EndRefresh runs once CargarBonos returns on any of those
		/// paths.
		/// </summary>
		private async void ListadoBonos_Refreshing(object sender, EventArgs e)
		{
			this.bonos.Clear();
			await CargarBonos();
			this.listadoBonos.EndRefresh();
		}
		private void ListViewBonos_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			//Is one way (without AOT problems) to deselect the ListView Item.
		   ((ListView)sender).SelectedItem = null;
		}

        #endregion

     #region Controles Metodos

		protected async override void OnAppearing()
		{
			base.OnAppearing();

			if (primeraVez == 1)
			{
				// The flag is set before the await, so a page that reappears while the first load
				// is still running starts no second load.
				this.primeraVez = 2;
			    await this.CargarBonos();
			}
		}

		private async Task CargarBonos()
		{
			// Read before the overlay is shown, so a null App.usuario throws here with nothing on
			// screen.
			var id = App.usuario.ID;
			gb.CargandoGeneral(this.loading, true, pagina: this);
            Tuple<TarjetasBonos, Response> bonosTarjeta = await APIServices.TraerMisBonos(id);
			// A null tuple means no usable reply: the overlay is hidden and both the list and the
			// icon stay as they were.
			if (bonosTarjeta == null)
			{
				gb.CargandoGeneral(this.loading, false, pagina: this);
				return;
			}
			else
			{
				// Any code other than "202" falls through to the final hide step, leaving the list
				// and the icon unchanged.
				if (bonosTarjeta.Item2.codigoRespuesta == "202")
				{
					if(bonosTarjeta.Item1.datos_bonos == null){ gb.CargandoGeneral(this.loading, false, pagina: this); return; }
                    else
                    {
                        foreach (TarjetasBonosData item in bonosTarjeta.Item1.datos_bonos)
						{
							this.bonos.Add(item);
						}
					
						// Checked after the loop. For example, zero items adds nothing and shows
						// the icon, while three items adds three rows and hides it.
						if(bonosTarjeta.Item1.datos_bonos.Count == 0)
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
			gb.CargandoGeneral(this.loading, false, pagina: this);
		}

		#endregion
	}
}
