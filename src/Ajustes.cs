/*
 * Builds a settings page with two tappable rows: one opens a password-change popup and the other
 * pushes a legal page. The constructor creates every control, then nests them, then wires the tap
 * handlers. Each step uses fields set by the one before, so that order must stay. The rows sit in
 * a vertical stack that fills a RelativeLayout. The popup and a loading overlay are added after
 * the stack at full size, so they are drawn above the rows.
 */
using System;
using Xamarin.Forms;
namespace GardeRel
{
	public class Ajustes : ContentPage
	{
  	    #region Declaración de variables

		RelativeLayout vistaAjustes;
        StackLayout stackAjustes;   
		StackLayout stackHorizontalCambiarClave;   
		StackLayout stackHorizontalTerminos;   
	    /// <summary>
	    /// Public, and laid over the whole page in AgregarVistas, above both the rows and the
	    /// popup.
	    /// </summary>
	    public GSLoading loading;

        Label labelCambiarPassword;
		Label labelTerminosCondiciones;
		Image iconoIr;
		BoxView boxLineUno;
		BoxView boxLineDos;
		/// <summary>
		/// Created once per page and kept as a child for the page's life, so each tap on the
		/// password row calls InChangePassword on this same instance.
		/// </summary>
		PopUpEspecialPassword popUpPassword;

		/// <summary>
		/// Each recognizer is attached to a whole row stack rather than its label, so a tap
		/// anywhere in the row's padding and height counts.
		/// </summary>
		TapGestureRecognizer tapPassword, tapTerminosYCondiciones;

        #endregion

  	    #region Constructor

		public Ajustes()
		{
		   this.Title = "Ajustes";

            // Replaces what the navigation bar shows with a centred label; the right margin
            // applies on every platform, and only non-Android platforms also get a top margin.
            NavigationPage.SetTitleView(this, new ContentView
            {
                Content = new Label
                {
                    Text = "Ajustes",
                    FontFamily = gb.boldFont,
                    TextColor = gb.colorPrimario,
                    FontSize = gb.font_20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = Device.RuntimePlatform == Device.Android ? new Thickness(0, 0, LayoutTools._w(56), 0) : new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0)
                }
            });

            // CrearVistas must run first, because AgregarVistas and AgregarEventosControles read
            // the fields it sets and would throw a NullReferenceException on null controls.
            this.CrearVistas();
            this.AgregarVistas();
            this.AgregarEventosControles();

        }

        #endregion

  	    #region Creación de Vistas

		private void CrearVistas()
		{
		   this.tapPassword = new TapGestureRecognizer();
		   this.tapTerminosYCondiciones = new TapGestureRecognizer();

           this.loading = new GSLoading();

		   this.popUpPassword = new PopUpEspecialPassword();

			this.stackAjustes = new StackLayout
			{
				Padding = new Thickness(0, LayoutTools._w(10), 0, 0),
				Spacing = LayoutTools._h(3),
			};
						
			// Two half-unit-high lines in the primary colour act as separators, one added under
			// each row in AgregarVistas.
			this.boxLineUno = new BoxView
			{
				HeightRequest = 0.5,
                BackgroundColor = gb.colorPrimario
			};

			this.boxLineDos = new BoxView
			{
				HeightRequest = 0.5,
				BackgroundColor = gb.colorPrimario
			};
			
			// Both rows share the left padding and height; only the right padding differs, 20 here
			// against 10 on the terms row.
			this.stackHorizontalCambiarClave = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(LayoutTools._w(30), 0, LayoutTools._w(20), 0),
				HeightRequest = LayoutTools._h(35)
			};

			this.stackHorizontalTerminos = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(LayoutTools._w(30), 0, LayoutTools._w(10), 0),
				HeightRequest = LayoutTools._h(35)
			};

			this.labelCambiarPassword = new Label
			{
				Text = "Cambiar contraseña",
				FontFamily = gb.boldFont,
				FontSize = gb.font_14,
				TextColor = gb.lightLabels,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			
			this.labelTerminosCondiciones = new Label
			{
				Text = "Términos y condiciones",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                TextColor = gb.lightLabels,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};

			// Only the terms row gets this icon; the password row holds just its label.
			this.iconoIr = new Image
			{
				Source = Imagenes.icono_ir
			};

			this.vistaAjustes = new RelativeLayout
			{
				BackgroundColor = gb.titleColor
			};

			// The recognizers are attached here and their Tapped events subscribed later, which
			// works because both steps use the same recognizer objects.
			this.stackHorizontalCambiarClave.GestureRecognizers.Add(this.tapPassword);
			this.stackHorizontalTerminos.GestureRecognizers.Add(this.tapTerminosYCondiciones);
	    }
	
  	    #endregion

  	    #region Agregar Vistas

		private void AgregarVistas()
		{
			this.stackHorizontalCambiarClave.Children.Add(labelCambiarPassword);
			this.stackHorizontalTerminos.Children.Add(labelTerminosCondiciones);
			this.stackHorizontalTerminos.Children.Add(iconoIr);
			this.stackAjustes.Children.Add(stackHorizontalCambiarClave);
			this.stackAjustes.Children.Add(boxLineUno);
			this.stackAjustes.Children.Add(stackHorizontalTerminos);
			this.stackAjustes.Children.Add(boxLineDos);

			// The stack fills the layout: x and y are 0, and width and height are read from the
			// parent on each layout pass.
			this.vistaAjustes.Children.Add(stackAjustes,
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
		
			// Added after the stack, so in RelativeLayout drawing order the full-size popup covers
			// the rows.
			this.vistaAjustes.Children.Add(popUpPassword,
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

			// Added last, so the loading overlay sits above both the rows and the popup.
			this.vistaAjustes.Children.Add(loading,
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
		
			this.Content = this.vistaAjustes;	
	    }

  	    #endregion

  	    #region Agregar Eventos a Controles
		private void AgregarEventosControles()
		{
			this.tapPassword.Tapped += TapPassword_Tapped;
			this.tapTerminosYCondiciones.Tapped += TapTerminosYCondiciones_Tapped;
		}

		/// <summary>
		/// Each tap pushes a new PaginaLegal instance onto this page's navigation stack.
		/// </summary>
		private async void TapTerminosYCondiciones_Tapped(object sender, EventArgs e)
		{
			await this.Navigation.PushAsync(new PaginaLegal());
		}

		/// <summary>
		/// Because this handler is async void, an exception from InChangePassword is raised on the
		/// UI context rather than returned to a caller.
		/// </summary>
		private async void TapPassword_Tapped(object sender, EventArgs e)
		{
		  await this.popUpPassword.InChangePassword();
		}

		private void ListViewBonos_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			//Is one way (without AOT problems) to deselect the ListView Item.
		   ((ListView)sender).SelectedItem = null;
		}

        #endregion

  	    #region Controles Eventos 

		/// <summary>
		/// Adds nothing to the base behaviour, so no data is loaded when the page appears.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
		}

		#endregion
	}
}
