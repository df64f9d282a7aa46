/*
 * Runs a password-recovery page: the user types an email, and the recover button sends it through
 * APIServices.RecuperarPassword while a loading overlay is shown. The server's reply code decides
 * what follows: for codes 206, 404 and 406 the server message is shown in the pop-up, and code 900
 * is only logged. The click flag stops a second request while one is in flight. The pop-up's
 * Aceptar button always fades the pop-up out, and after a 206 reply it also removes this page from
 * the navigation stack.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace GardeRel {
	public class RecuperarPassword : ContentPage {
		RelativeLayout vistaPrincipal;
		EntryBarber entryCorreo;
		BotonIxraNix botonIxraNix;
		Label tituloPagina;
		ImageButton iconoAtras;
		PopUpIxraNix popUp;
		ScrollView scrollGeneral;
		GSLoading loading;
		/// <summary>
		/// Stops TapButton_Tapped from running again while a request is pending; every return path
		/// of that handler sets it back to false.
		/// </summary>
		bool click;
		/// <summary>
		/// The views must exist before AgregarVistas places them and before AgregarEventosControles
		/// attaches handlers, so the three calls must stay in this order.
		/// </summary>
		public RecuperarPassword () {
			NavigationPage.SetHasNavigationBar (this,false);
			CrearVistas ();
			AgregarVistas ();
			AgregarEventosControles ();
		}
		void CrearVistas () {
			vistaPrincipal = new RelativeLayout {  BackgroundColor = gb.colorFondos };
			loading = new GSLoading ();
			popUp = new PopUpIxraNix ();
			popUp.labelTituloPopUp.Text = "Notificación de recuperación";
			popUp.botonAceptar.Text = "Aceptar";
			// This handler stays attached for the life of the page; a 206 reply adds
			// BotonAceptarCorrecto_Clicked alongside it, so both then run on one press.
			popUp.botonAceptar.Clicked += BotonAceptarError_Clicked;
			iconoAtras = new ImageButton {  Source=Imagenes.Icono_Atras, BackgroundColor = gb.colorBlanco };
			tituloPagina = new Label {
				Text = "RECUPERAR CONTRASEÑA",
				FontFamily = gb.boldFont, TextColor = gb.colorPrimario,
				FontSize = gb.font_20, HorizontalTextAlignment = TextAlignment.Center
			};
			entryCorreo = new EntryBarber ();
			entryCorreo.entry.Placeholder = "Correo electrónico";
			entryCorreo.entry.Keyboard = Keyboard.Email;
			entryCorreo.entry.ReturnType = ReturnType.Done;
			botonIxraNix = new BotonIxraNix (true);
			botonIxraNix.botonIxraNix.WidthRequest = LayoutTools._w(138);
			botonIxraNix.botonIxraNix.HeightRequest = LayoutTools._h(60);
			botonIxraNix.labelBoton.WidthRequest = LayoutTools._w (138);
			botonIxraNix.labelBoton.HeightRequest = LayoutTools._h (60);
			botonIxraNix.labelBoton.Text = "Recuperar";
			botonIxraNix.tapButton.Tapped +=TapButton_Tapped;
			// The scroll view wraps the whole layout; AgregarVistas later makes it the page
			// Content.
			scrollGeneral = new ScrollView { Content = vistaPrincipal };
		}


		async void BotonAceptarError_Clicked (object sender, EventArgs e) {
			await AnimacionPopUpOut ();
		}
		async void BotonAceptarCorrecto_Clicked (object sender, EventArgs e) {
			Navigation.RemovePage (this);
		}
		/// <summary>
		/// Checks the email only for being non-empty; its format is not checked here.
		/// </summary>
		async void TapButton_Tapped(object sender,EventArgs e) {
			if (click) {
				return;
			}
			click = true;
			Core.scaleOnTap (sender as View);
			string correo = entryCorreo.entry.Text;
			if (String.IsNullOrEmpty (correo)) {
				await DisplayAlert ("Notificación", "Por favor completa el campo correo", "Aceptar");
				entryCorreo.entry.Focus ();
				click = false;
				return;
			}
			// The overlay goes up before the request and is lowered again in every branch below.
			gb.CargandoGeneral (loading, true, this, true);
			// A null reply is treated as no usable answer: the handler only lowers the overlay and
			// re-enables the button.
			Tuple<Perfil_Usuario, Response> respuesta = await APIServices.RecuperarPassword (correo);
			if (respuesta == null) {
				gb.CargandoGeneral (loading, false, this, true);
				click = false;
				return;
			}
			// Any code not listed here falls through with no message, and the lines after the
			// switch still lower the overlay and clear click.
			switch (respuesta.Item2.codigoRespuesta) {
			case "206":
			popUp.labelTextoPopUp.Text = respuesta.Item2.mensaje;
			gb.CargandoGeneral (loading, false, this, true);
			// With this handler added, pressing Aceptar after a successful recovery both fades the
			// pop-up out and removes this page.
			popUp.botonAceptar.Clicked += BotonAceptarCorrecto_Clicked;
			await AnimacionPopUpIn ();
			break;
			case "406":
			case "404":
			popUp.labelTextoPopUp.Text =respuesta.Item2.mensaje ;
			gb.CargandoGeneral (loading, false, this, true);
			await AnimacionPopUpIn ();
			break;
			case "900":
			Console.WriteLine ("Error del servidor: " + respuesta.Item2.mensaje);
			break;
			}
			gb.CargandoGeneral (loading, false, this, true);
			click = false;
		}
		/// <summary>
		/// Starts all three animations before awaiting any, so they run at the same time: the icon
		/// fades out in 50 ms while both containers shrink to 0.7 over 200 ms. The pop-up is hidden
		/// only after all three finish, about 200 ms in total.
		/// </summary>
		async Task AnimacionPopUpOut () {
			Task<bool> animacionOpacidad = popUp.Icono_Logo_IxraNix.FadeTo (0, 50, Easing.Linear);
			Task<bool> animacionUno = popUp.boxViewContenedor.ScaleTo (0.7, 200, Easing.Linear);
			Task<bool> animacionDos = popUp.contenedorTextos.ScaleTo (0.7, 200, Easing.Linear);
			await animacionOpacidad;
			await animacionUno;
			await animacionDos;
			popUp.IsVisible = false;
		}
		/// <summary>
		/// Sets the pop-up visible first so that the scale-in can be seen. Both containers bounce
		/// back to scale 1 over 300 ms while the icon fades in over 150 ms.
		/// </summary>
		async Task AnimacionPopUpIn () {
			popUp.IsVisible = true;
			Task<bool> animacionTres = popUp.boxViewContenedor.ScaleTo (1, 300, Easing.BounceOut);
			Task<bool> animacionUno = popUp.contenedorTextos.ScaleTo (1, 300, Easing.BounceOut);
			Task<bool> animacionDos = popUp.Icono_Logo_IxraNix.FadeTo (1, 150, Easing.Linear);
			await animacionUno;
			await animacionDos;
			await animacionTres;
		}
		void AgregarVistas () {
			// The offset is 0, so every vertical position uses the raw design value; for example,
			// the title sits at _h(131).
			double alturaVistaPublicidad = 0;
			LayoutTools.addChild (vistaPrincipal, tituloPagina, LayoutTools._w(0), LayoutTools._h (131 + alturaVistaPublicidad), LayoutTools._w (375));
			LayoutTools.addChild (vistaPrincipal, entryCorreo, LayoutTools._w (40), LayoutTools._h (320 + alturaVistaPublicidad), LayoutTools._w (315));
			LayoutTools.addChild (vistaPrincipal, botonIxraNix, LayoutTools._w (118.5), LayoutTools._h (495 + alturaVistaPublicidad), LayoutTools._w(138), LayoutTools._h(60));
			LayoutTools.addChild (vistaPrincipal, iconoAtras, LayoutTools._w (0), LayoutTools._h (alturaVistaPublicidad), LayoutTools._w (56), LayoutTools._h (56));
			// The loading overlay and the pop-up are added last at the full 375x667 design size,
			// so they draw on top of the form.
			LayoutTools.addChild (vistaPrincipal, loading, LayoutTools._w (0), LayoutTools._h (alturaVistaPublicidad), LayoutTools._w (375), LayoutTools._h (667));
			LayoutTools.addChild (vistaPrincipal, popUp, LayoutTools._w (0), LayoutTools._h (alturaVistaPublicidad), LayoutTools._w (375), LayoutTools._h (667));
			Content = scrollGeneral;
		}
		void AgregarEventosControles () {
			iconoAtras.Clicked += TapAtras_Tapped;
		}

		async void TapAtras_Tapped (object sender, EventArgs e) {
			await Navigation.PopAsync ();
		}
		async void ListViewActividades_ItemTapped(object sender, ItemTappedEventArgs e) {
			
		}
		/// <summary>
		/// Clears the selection so that the same row can be tapped again.
		/// </summary>
		void ListViewActividades_ItemSelected(object sender, SelectedItemChangedEventArgs e){
			(sender as ListView).SelectedItem = null;
		}
		protected async override void OnAppearing () {
			base.OnAppearing ();
		}

	}
}
