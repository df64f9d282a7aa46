/*
 * Runs a sign-up page that collects name, email, phone, password, city and consent to the privacy
 * policy. Each time the page appears it loads the city list from APIServices.TraerCiudades into
 * listaCiudades and into the search pop-up. Tapping the city picker opens that pop-up, and the
 * city picked there is written into the picker label. Both the register button and Done on the
 * password field call CrearCuentaApi, which checks the fields in order and maps the label back to
 * a city ID. It then calls Registrar_Cuenta and, on code 200, saves the session and moves to
 * MasterPage.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Linq;
using Xamarin.Forms.Internals;

namespace GardeRel {
	public class Registrar : ContentPage {
		RelativeLayout vistaRegistrar;
		Label tituloPagina;
		StackLayout contenedorCajas, vistaAcuerdos;
		EntryBarber entryNombreCompleto, entryCorreo, entryTelefono, entryPassword;
		BotonIxraNix botonRegistrar;
		ImageButton iconoAtras;
		GSLoading loading;
		PikerIxranix pickerCiudad;
		/// <summary>
		/// Starts empty and is replaced by the server list; both the search filter and the city-ID
		/// lookup read from it.
		/// </summary>
		List<Perfil_Ciudad> listaCiudades;
		BuscarCiudad popUpBuscadorCiudad;
		TapGestureRecognizer tapCiudad,tapLink;
		private ScrollView scrollGeneral;
		public RCheckbox checkBoxAcuerdos;
		/// <summary>
		/// Shared by ListViewCiudades_ItemTapped and CrearCuentaApi, so a city tap is ignored while
		/// a registration is running, and the reverse.
		/// </summary>
		bool click;
		Label textoAcuerdos;
		FormattedString formato;
		public Registrar () {
			NavigationPage.SetHasNavigationBar (this,false);
			CrearVistas ();
			AgregarVistas ();
			AgregarEventosControles ();
		}
		void CrearVistas () {
			vistaRegistrar = new RelativeLayout { BackgroundColor = gb.colorFondos };
			contenedorCajas = new StackLayout {  Spacing = LayoutTools._h(23), VerticalOptions= LayoutOptions.CenterAndExpand};
			loading = new GSLoading ();
			listaCiudades = new List<Perfil_Ciudad> ();
			popUpBuscadorCiudad = new BuscarCiudad ();
			tapCiudad = new TapGestureRecognizer ();
			vistaAcuerdos = new StackLayout { Orientation = StackOrientation.Horizontal};
			pickerCiudad = new PikerIxranix (true);
			pickerCiudad.labelPicker.Text = "Ciudad*";
			pickerCiudad.labelPicker.FontSize = gb.font_14;
			pickerCiudad.HorizontalOptions = LayoutOptions.Center;
			pickerCiudad.iconoText.Source = Imagenes.IconoSelector;
			pickerCiudad.WidthRequest = LayoutTools._w (315);
			pickerCiudad.HeightRequest= LayoutTools._h (27);
			pickerCiudad.boxPicker.WidthRequest = LayoutTools._w (315);
			pickerCiudad.GestureRecognizers.Add (tapCiudad);
			// The width is 30 units on Android and 20 elsewhere; a height is set only on iOS.
			checkBoxAcuerdos = new RCheckbox {
				Color = gb.colorPrimario,
				WidthRequest = Device.RuntimePlatform == "Android" ? LayoutTools._w(30) : LayoutTools._w(20),
				VerticalOptions = LayoutOptions.Center,
				Margin = 0
			};
			if (Device.RuntimePlatform == "iOS") {
				checkBoxAcuerdos.HeightRequest = LayoutTools._w (20);
			}
			formato = new FormattedString {
			};
			formato.Spans.Add (new Span (){ Text = "He leído y acepto la ", FontSize= gb.font_12 });
			formato.Spans.Add (new Span (){ Text = "Política de Privacidad", 
				FontAttributes = FontAttributes.Bold, FontSize= gb.font_12, TextColor= gb.colorPrimario});
			textoAcuerdos = new Label { TextColor = gb.textsColor, VerticalTextAlignment = TextAlignment.Center, FormattedText = formato };
			tapLink = new TapGestureRecognizer ();
			// The recognizer goes only on the second span, so only the bold policy text reacts to
			// taps, through TapLink_Tapped.
			formato.Spans [1].GestureRecognizers.Add (tapLink);

			tituloPagina = new Label {
				Text = "REGÍSTRATE",
				FontFamily = gb.boldFont, TextColor = gb.colorPrimario,
				FontSize = gb.font_20, HorizontalTextAlignment = TextAlignment.Center
			};
			iconoAtras = new ImageButton { Source = Imagenes.Icono_Atras, BackgroundColor = gb.colorBlanco };
			entryNombreCompleto = new EntryBarber ();
			entryNombreCompleto.entry.Placeholder = "Nombre completo *";
			entryNombreCompleto.entry.ReturnType = ReturnType.Next;
			entryNombreCompleto.entry.Completed += Entry_NombreCompleto_Completed;
			entryCorreo = new EntryBarber ();
				entryCorreo.entry.Placeholder = "Correo electrónico *";
				entryCorreo.entry.Keyboard = Keyboard.Email;
			entryCorreo.entry.ReturnType = ReturnType.Next;
			entryCorreo.entry.Completed += Entry_Correo_Completed;
			entryTelefono = new EntryBarber ();
				entryTelefono.entry.Placeholder = "Teléfono *";
				entryTelefono.entry.Keyboard = Keyboard.Numeric;
			entryTelefono.entry.ReturnType = ReturnType.Next;
			entryTelefono.entry.Completed += Entry_Telefono_Completed;
			entryPassword = new EntryBarber ();
				entryPassword.entry.Placeholder = "Contraseña *";
				entryPassword.entry.IsPassword = true;
				entryPassword.entry.ReturnType = ReturnType.Done;
				entryPassword.entry.Completed += Entry_Password_Completed;
		
			botonRegistrar = new BotonIxraNix (true);
			botonRegistrar.botonIxraNix.WidthRequest = LayoutTools._w (138);
			botonRegistrar.botonIxraNix.HeightRequest = LayoutTools._h (60);
			botonRegistrar.labelBoton.WidthRequest = LayoutTools._w (138);
			botonRegistrar.labelBoton.HeightRequest = LayoutTools._h (60);
			botonRegistrar.labelBoton.Text = "Registrar";
			botonRegistrar.tapButton.Tapped +=TapButton_Tapped;
			botonRegistrar.HorizontalOptions = LayoutOptions.CenterAndExpand;
			scrollGeneral = new ScrollView { Content = vistaRegistrar, InputTransparent = Device.RuntimePlatform == "Android" };
		}

		/// <summary>
		/// The register tap recognizer also gets TapButtonRegistrar_Tapped in
		/// AgregarEventosControles, so one tap runs both handlers.
		/// </summary>
		void TapButton_Tapped(object sender,EventArgs e) {
			Core.scaleOnTap (sender as View);
		}

		/// <summary>
		/// The Completed handlers move focus from name to email to phone to password; Completed on
		/// the password field submits the form.
		/// </summary>
		void Entry_NombreCompleto_Completed(object sender, EventArgs e){
			entryCorreo.entry.Focus ();
		}

		void Entry_Correo_Completed(object sender, EventArgs e){
			entryTelefono.entry.Focus ();
		}

		void Entry_Telefono_Completed(object sender, EventArgs e){
			entryPassword.entry.Focus ();
		}

      	/// <summary>
      	/// Passes the password entry as the sender, so CrearCuentaApi scales that entry rather than
      	/// the button.
      	/// </summary>
      	async void Entry_Password_Completed(object sender, EventArgs e){
			await CrearCuentaApi (sender);
		}
		void AgregarVistas () {
			double alturaVistaPublicidad = 0;
			vistaAcuerdos.GestureRecognizers.Add (new TapGestureRecognizer ());
			// The order in which children are added here is the top-to-bottom order of the form on
			// screen.
			contenedorCajas.Children.Add (tituloPagina);
			contenedorCajas.Children.Add (entryNombreCompleto);
			contenedorCajas.Children.Add (entryCorreo);
			contenedorCajas.Children.Add (entryTelefono);
			contenedorCajas.Children.Add (entryPassword);
			contenedorCajas.Children.Add (pickerCiudad);
			contenedorCajas.Children.Add (vistaAcuerdos);
			contenedorCajas.Children.Add (botonRegistrar);
			vistaAcuerdos.Children.Add (checkBoxAcuerdos);
			vistaAcuerdos.Children.Add (textoAcuerdos);
			
			// Sized from gb.screenWidth and gb.screenHeight rather than from the parent. For a
			// screen 400 wide, x is 32 and the width is 336, which leaves an 8% margin on each
			// side; top 0.08 plus height 0.92 reaches the bottom edge.
			vistaRegistrar.Children.Add(contenedorCajas, Constraint.RelativeToParent ((RelativeLayout p) => {
				return gb.screenWidth*0.08;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return gb.screenHeight*0.08;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return gb.screenWidth*0.84;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return gb.screenHeight*0.92;
			}));
			LayoutTools.addChild (vistaRegistrar, iconoAtras, LayoutTools._w (0), LayoutTools._h (alturaVistaPublicidad), LayoutTools._w (56), LayoutTools._h (56));
			// The overlay and the city pop-up follow the parent's actual size and are added after
			// the form, so they cover it; the pop-up, added last, also covers the overlay.
			vistaRegistrar.Children.Add (loading, Constraint.RelativeToParent ((RelativeLayout p) => {
				return 0;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return 0;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return p.Width;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return p.Height;
			}));
			vistaRegistrar.Children.Add (popUpBuscadorCiudad, Constraint.RelativeToParent ((RelativeLayout p) => {
				return 0;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return 0;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return p.Width;
			}), Constraint.RelativeToParent ((RelativeLayout p) => {
				return p.Height;
			}));

			Content = scrollGeneral;
		}
		void AgregarEventosControles () {
			iconoAtras.Clicked += OnClickAtras;
			botonRegistrar.tapButton.Tapped += TapButtonRegistrar_Tapped;
			tapCiudad.Tapped +=TapCiudad_Tapped;
			popUpBuscadorCiudad.iconoCerrar.Clicked += GestoCerrar_Tapped;
			popUpBuscadorCiudad.barraBusqueda.TextChanged += BarraBusqueda_TextChanged;
			popUpBuscadorCiudad.listViewCiudades.ItemTapped += ListViewCiudades_ItemTapped;
			tapLink.Tapped += TapLink_Tapped;
		}

		void TapLink_Tapped (object sender, EventArgs e)
		{
			Device.OpenUri (new Uri("https://privacidad.example/politica-privacidad/"));
		}

		void GestoCerrar_Tapped(object sender, EventArgs e) {
			PopUpOutCiudades ();
		}
		/// <summary>
		/// The city name written into the label is what CrearCuentaApi later uses, both to tell
		/// whether a city was chosen and to look up its ID.
		/// </summary>
		void ListViewCiudades_ItemTapped (object sender, ItemTappedEventArgs e) {
			if (click) {
				return;
			}
			click = true;
			Perfil_Ciudad ciudad = e.Item as Perfil_Ciudad;
			pickerCiudad.labelPicker.Text = ciudad.NOMBRE_CIUDAD;
			PopUpOutCiudades ();
			click = false;
		}

		/// <summary>
		/// A null text is ignored. Otherwise the match is a case-insensitive substring test: typing
		/// "MA" keeps every city whose lowercased name contains "ma". An empty keyword matches
		/// every name, so the full list comes back.
		/// </summary>
		void BarraBusqueda_TextChanged (object sender, TextChangedEventArgs e) {
			if (popUpBuscadorCiudad.barraBusqueda.Text == null) {
				return;
			}
			var keyword = popUpBuscadorCiudad.barraBusqueda.Text;
				popUpBuscadorCiudad.listViewCiudades.ItemsSource = listaCiudades.Where(objeto => objeto.NOMBRE_CIUDAD.ToLower().Contains(keyword.ToLower()));
		}
		/// <summary>
		/// Makes the pop-up visible before fading it to full opacity over 400 ms, then focuses the
		/// search bar. Callers do not wait for it because the method is async void.
		/// </summary>
		async void PopUpInCiudades () {
			popUpBuscadorCiudad.IsVisible = true;
			await popUpBuscadorCiudad.FadeTo (1, 400, Easing.Linear);
			popUpBuscadorCiudad.barraBusqueda.Focus ();
		}
		/// <summary>
		/// Clearing the search text raises TextChanged with an empty keyword, which puts back the
		/// full list for the next opening.
		/// </summary>
		async void PopUpOutCiudades () {
			await popUpBuscadorCiudad.FadeTo (0, 400, Easing.Linear);
		    popUpBuscadorCiudad.IsVisible = false;
		    popUpBuscadorCiudad.barraBusqueda.Text = string.Empty;
		}
		void TapCiudad_Tapped (object sender, EventArgs e) {
			PopUpInCiudades ();
		}
		async void TapButtonRegistrar_Tapped(object sender,EventArgs e) {
			await CrearCuentaApi (botonRegistrar);
		}
		async void OnClickAtras(object sender,EventArgs e) {
			await Navigation.PopAsync ();
		}		
		void ListViewActividades_ItemSelected(object sender, SelectedItemChangedEventArgs e){
			(sender as ListView).SelectedItem = null;
		}

		/// <summary>
		/// Checks the fields in a fixed order: name, email, phone, password, city, then consent. At
		/// the first failure it shows an alert, focuses the field where there is one, clears click
		/// and returns. The format checks are done by the Core helpers; the password alert states
		/// that 8 or more characters are needed.
		/// </summary>
		async Task CrearCuentaApi (object sender) {
			if (click) {
				return;

			}

			click = true;
			Core.scaleOnTap (sender as View);
			var nombreCompleto = entryNombreCompleto.entry.Text;
			var correo = entryCorreo.entry.Text;
			var telefono = entryTelefono.entry.Text;
			var password = entryPassword.entry.Text;
			if (string.IsNullOrEmpty (nombreCompleto)) {
				await DisplayAlert ("Notificación", "Por favor completa el campo nombre", "Aceptar");
				entryNombreCompleto.entry.Focus ();
				click = false;
				return;
			}
			if (string.IsNullOrEmpty (correo)) {
				await DisplayAlert ("Notificación", "Por favor completa el campo correo electrónico", "Aceptar");
				entryCorreo.entry.Focus ();
				click = false;
				return;
			}
			if (!Core.checkEmailEntry(correo)) {
				await DisplayAlert ("Notificación", "Por favor coloca un correo valido", "Aceptar");
				entryCorreo.entry.Focus ();
				click = false;
				return;
			}
			if (string.IsNullOrEmpty (telefono)) {
				await DisplayAlert ("Notificación", "Por favor completa el campo teléfono", "Aceptar");
				entryTelefono.entry.Focus ();
				click = false;
				return;
			}
			if (!Core.checkTelEntry (telefono)) {
				await DisplayAlert ("Notificación", "Por favor coloca un teléfono valido", "Aceptar");
				entryTelefono.entry.Focus ();
				click = false;
				return;
			}
			if (string.IsNullOrEmpty (password)) {
				await DisplayAlert ("Notificación", "Por favor completa el campo contraseña", "Aceptar");
				entryPassword.entry.Focus ();
				click = false;
				return;
			}
			if (!Core.checkPasswordEntry (password)) {
				await DisplayAlert ("Notificación", "Tu contraseña debe tener 8 o más caracteres", "Aceptar");
				entryPassword.entry.Focus ();
				click = false;
				return;
			}
			// The check compares the label with the "Ciudad*" text set in CrearVistas, so the two
			// strings must stay the same.
			if (pickerCiudad.labelPicker.Text.Equals("Ciudad*")) {
				await DisplayAlert ("Notificación", "Debes seleccionar una ciudad", "Aceptar");
				click = false;
				return;
			}
			if (!checkBoxAcuerdos.IsChecked) {
				await DisplayAlert ("Notificación", "Debes aceptar la Política de privacidad y tratamiento de los datos", "Aceptar");
				click = false;
				return;
			}
			// Looks up the ID by matching the label text against listaCiudades names; if two
			// cities share a name, the first one wins.
			var ciudadID = listaCiudades.Where (ciudad => ciudad.NOMBRE_CIUDAD == pickerCiudad.labelPicker.Text).FirstOrDefault ().ID_CIUDAD;
			gb.CargandoGeneral (loading, true, this, true);
			Tuple<Perfil_Usuario, Response> respuesta = await APIServices.Registrar_Cuenta (nombreCompleto, correo,telefono, password, ciudadID);
			if (respuesta == null) {
				gb.CargandoGeneral (loading, false, this, true);
				click = false;
				return;
			}
			// On code 200 the session is saved and App.usuario is set before navigating. Code 401
			// shows the server message, 900 is only logged, and any other code falls through.
			switch (respuesta.Item2.codigoRespuesta) {
			case "200":
				// Guardar todos los datos del usuario
				Storage.saveSession (respuesta.Item1);
				App.usuario = respuesta.Item1;
				gb.CargandoGeneral (loading, false, this, true);
				// MasterPage is pushed before this page is removed, so the removal happens while
				// MasterPage is on top.
				await Navigation.PushAsync (new MasterPage ());
				await gb.RemoveNavegationPages (Navigation, this);
				Navigation.RemovePage (this);
				break;
			case "401":
				await DisplayAlert ("Notificación", respuesta.Item2.mensaje, "Aceptar");
				break;
			case "900":
				Console.WriteLine ("Error del servidor: " + respuesta.Item2.mensaje);
				break;
			}
			// Runs after every branch, including the 200 path, so the overlay is lowered and click
			// is cleared.
			gb.CargandoGeneral (loading, false, this, true);
			click = false;
		}
		/// <summary>
		/// Runs each time the page appears, not only the first time: it reloads the cities under
		/// the overlay and checks the consent box again.
		/// </summary>
		protected async override void OnAppearing () {
			base.OnAppearing ();
			gb.CargandoGeneral (loading, true, this, true);
			await CargaCiudades ();
			gb.CargandoGeneral (loading, false, this, true);
			checkBoxAcuerdos.IsChecked = true;
		}

		/// <summary>
		/// Only code 202 replaces listaCiudades and the pop-up's items. A null reply lowers the
		/// overlay and leaves the previous list in place, which is empty on the first load.
		/// </summary>
		private async Task CargaCiudades () {
			Tuple<List<Perfil_Ciudad>, Response> respuesta = await APIServices.TraerCiudades ("ciudades");
			if (respuesta == null) {
				gb.CargandoGeneral (loading, false, this, true);
				return;
			}
			switch (respuesta.Item2.codigoRespuesta) {
			case "202":
				listaCiudades = respuesta.Item1;
				popUpBuscadorCiudad.listViewCiudades.ItemsSource = respuesta.Item1;
				break;
			case "900":
				Console.WriteLine ("Error del servidor: " + respuesta.Item2.mensaje);
				break;
			}
		}
	}
}
