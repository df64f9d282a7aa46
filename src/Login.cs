/*
 * Shows the sign-in page: an email and password form in a RelativeLayout inside a ScrollView, plus
 * a full-screen splash that is added and animated only while App.MostrarLaunch is 0. The
 * constructor builds the controls, places them and then wires the handlers, and later steps use
 * fields the first one creates. Tapping the start button checks both fields, calls
 * APIServices.Login and, on code "202", stores the session, sets App.usuario and replaces this
 * page with MasterPage. The register and forgot-password labels push their own pages, and a shared
 * click flag keeps the three tap handlers from running over one another.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace GardeRel
{
    public class Login : ContentPage
    {
        RelativeLayout vistaPrincipal;
        ViewInicial viewInicial;

        Image imagenLogoGardeRel;
        EntryBarber entryUsuario, entryPassword;
        Label labelOlvidastePassword, labelRegistrate;
        BotonIxraNix botonIxraNix;
        IconosLogin iconoBarbero;
        TapGestureRecognizer tapRegistrar = new TapGestureRecognizer();
        TapGestureRecognizer tapRecuperar = new TapGestureRecognizer();

        GSLoading loading;

        ScrollView scrollGeneral;

        StackLayout StackGeneralEntriesLabels, stackLabels;

        /// <summary>
        /// Guard shared by TapButtonClickIniciar, TapRecuperar_Tapped and TapRegistrar_Tapped:
        /// whichever starts first sets it, and the others return at once until it is cleared. The
        /// login handler clears it on each of its return paths. The two navigation handlers clear
        /// it as soon as PushAsync completes, so it blocks repeated taps only during the push, not
        /// while the pushed page is open.
        /// </summary>
        bool click;
        public Login()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            // CrearVistas must run first, because AgregarVistas and AgregarEventosControles read
            // the fields it assigns and would hit null references otherwise.
            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }
        void CrearVistas()
        {
            vistaPrincipal = new RelativeLayout { BackgroundColor = gb.colorFondos, };
            StackGeneralEntriesLabels = new StackLayout 
            {
                Spacing = LayoutTools._h(19),
                BackgroundColor = Color.Transparent, 
                VerticalOptions = LayoutOptions.CenterAndExpand 
            };
            stackLabels = new StackLayout { Orientation = StackOrientation.Horizontal, HeightRequest = LayoutTools._h(40) };
            imagenLogoGardeRel = new Image
            {
                Source = Imagenes.Icono_IxraNix_Morado,
                WidthRequest = gb.screenWidth * 0.52,
                HeightRequest = gb.screenHeight * 0.12,
            };
            loading = new GSLoading();
            entryUsuario = new EntryBarber();
            entryUsuario.entry.Placeholder = "Correo electrónico";
            entryUsuario.entry.ReturnType = ReturnType.Next;
            entryUsuario.entry.Keyboard = Keyboard.Email;
            // Only the email entry has a Completed handler: its Next key moves focus to the
            // password field, whose Done key triggers nothing here.
            entryUsuario.entry.Completed += Entry_Completed;
            entryPassword = new EntryBarber();
            entryPassword.entry.Placeholder = "Contraseña";
            entryPassword.entry.IsPassword = true;
            entryPassword.entry.ReturnType = ReturnType.Done;
            iconoBarbero = new IconosLogin();
            iconoBarbero.imagen.Source = Imagenes.Icono_Barberos;
            iconoBarbero.labelTexto.Text = "Barbero";
            // The two labels each take 0.42 of the screen width, 0.84 together, which is the width
            // given to the form stack; with the second one's text aligned to the end, they sit at
            // its left and right edges. On a 400-unit screen each is 168 wide inside a 336-wide
            // stack.
            labelOlvidastePassword = new Label
            {
                Text = "¿Olvidaste tu contraseña?",
                FontFamily = gb.regularFont,
                TextColor = gb.lightLabels,
                FontSize = gb.font_12,
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0, 0, 0, LayoutTools._h(8)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = gb.screenWidth * 0.42,
            };
            labelRegistrate = new Label
            {
                Text = "Regístrate",
                FontFamily = gb.regularFont,
                TextColor = gb.lightLabels,
                FontSize = gb.font_12,
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0, 0, 0, LayoutTools._h(8)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = gb.screenWidth * 0.42,
                HorizontalTextAlignment = TextAlignment.End
            };
            botonIxraNix = new BotonIxraNix(true);
            botonIxraNix.botonIxraNix.WidthRequest = LayoutTools._w(138);
            botonIxraNix.botonIxraNix.HeightRequest = LayoutTools._h(60);
            botonIxraNix.labelBoton.WidthRequest = LayoutTools._w(138);
            botonIxraNix.labelBoton.HeightRequest = LayoutTools._h(60);
            botonIxraNix.labelBoton.Text = "Iniciar";
            botonIxraNix.HorizontalOptions = LayoutOptions.CenterAndExpand;
            viewInicial = new ViewInicial();
            scrollGeneral = new ScrollView { Content = vistaPrincipal };
        }
        async void TapButton_Tapped(object sender, EventArgs e)
        {
        }
        void Entry_Completed(object sender, EventArgs e)
        {
            entryPassword.entry.Focus();
        }
        void AgregarVistas()
        {
            stackLabels.Children.Add(labelOlvidastePassword);
            stackLabels.Children.Add(labelRegistrate);
            StackGeneralEntriesLabels.Children.Add(imagenLogoGardeRel);
            StackGeneralEntriesLabels.Children.Add(entryUsuario);
            StackGeneralEntriesLabels.Children.Add(entryPassword);
            StackGeneralEntriesLabels.Children.Add(stackLabels);
            StackGeneralEntriesLabels.Children.Add(botonIxraNix);
            // The form stack starts at 8% of the parent width and is 84% of the screen width wide,
            // so when the parent is as wide as the screen it is centred with 8% on each side. For
            // example, a 400-unit screen gives x 32 and width 336.
            vistaPrincipal.Children.Add
              (
                StackGeneralEntriesLabels,
                Constraint.RelativeToParent((parent) => { return parent.Width * 0.080; }),
                Constraint.RelativeToParent((parent) => { return 0; }),
                Constraint.RelativeToParent((parent) => { return gb.screenWidth * 0.84; }),
                Constraint.RelativeToParent((parent) => { return gb.screenHeight; })
              );
            // In a RelativeLayout later children draw on top, so the full-size loading view covers
            // the form, and the splash, added last, covers both.
            vistaPrincipal.Children.Add
            (
                loading,
                Constraint.RelativeToParent((parent) => { return 0; }),
                Constraint.RelativeToParent((parent) => { return 0; }),
                Constraint.RelativeToParent((parent) => { return parent.Width; }),
                Constraint.RelativeToParent((parent) => { return parent.Height; })
            );
            if (App.MostrarLaunch == 0)
            {
                vistaPrincipal.Children.Add
                (
                    viewInicial,
                    Constraint.RelativeToParent((parent) => { return 0; }),
                    Constraint.RelativeToParent((parent) => { return 0; }),
                    Constraint.RelativeToParent((parent) => { return parent.Width; }),
                    Constraint.RelativeToParent((parent) => { return parent.Height; })
                );
            }
            // Content is the ScrollView wrapping vistaPrincipal rather than the layout itself, so
            // the form scrolls when it is taller than the page.
            Content = scrollGeneral;
        }
        void AgregarEventosControles()
        {
            labelRegistrate.GestureRecognizers.Add(tapRegistrar);
            labelOlvidastePassword.GestureRecognizers.Add(tapRecuperar);
            tapRegistrar.Tapped += TapRegistrar_Tapped;
            tapRecuperar.Tapped += TapRecuperar_Tapped;
            botonIxraNix.tapButton.Tapped += TapButtonClickIniciar;
        }
        async void TapButtonClickIniciar(object sender, EventArgs e)
        {
            if (click)
            {
                return;
            }
            click = true;
            Core.scaleOnTap((View)sender);
            string usuario = entryUsuario.entry.Text;
            string password = entryPassword.entry.Text;
            // Email is checked before password, and only for null or empty text, so
            // whitespace-only input goes to the server. On a failed check an alert is shown, the
            // empty field gets focus and the guard is cleared so the user can try again.
            if (string.IsNullOrEmpty(usuario))
            {
                await DisplayAlert("Notificación", "Por favor completa el campo correo", "Aceptar");
                entryUsuario.entry.Focus();
                click = false;
                return;
            }
            if (string.IsNullOrEmpty(password))
            {
                await DisplayAlert("Notificación", "Por favor completa el campo contraseña", "Aceptar");
                entryPassword.entry.Focus();
                click = false;
                return;
            }
            // gb.CargandoGeneral is called with true before the request and with false in each
            // branch after it, including a null response, which returns with no message.
            gb.CargandoGeneral(loading, true, this);
            var respuesta = await APIServices.Login(usuario, password);
            if (respuesta == null)
            {
                gb.CargandoGeneral(loading, false, this);
                click = false;
                return;
            }
            // Item1 holds the user data that is saved and kept in App.usuario, and Item2 carries
            // codigoRespuesta and mensaje; the codes are compared as strings.
            switch (respuesta.Item2.codigoRespuesta)
            {
                case "202":
                    Storage.saveSession(respuesta.Item1);
                    App.usuario = respuesta.Item1;
                    gb.CargandoGeneral(loading, false, this);
                    // The new page is pushed before this one is removed, so Login is no longer the
                    // top page when RemovePage runs, and Back from MasterPage does not return to
                    // it.
                    await Navigation.PushAsync(new MasterPage());
                    Navigation.RemovePage(this);
                    break;
                // A "400", and any other code but "900", hides the loader and shows the message;
                // "900" is logged.
                case "400":
                default:
                    gb.CargandoGeneral(loading, false, this);
                    await DisplayAlert("Notificación", respuesta.Item2.mensaje, "Aceptar");
                    break;
                case "900":
                    gb.CargandoGeneral(loading, false, this);
                    System.Console.WriteLine("Error del servidor: " + respuesta.Item2.mensaje);
                    break;
            }
            click = false;
        }
        async void TapRecuperar_Tapped(object sender, EventArgs e)
        {
            if (click)
            {
                return;
            }
            click = true;
            await Navigation.PushAsync(new RecuperarPassword());
            click = false;
        }
        async void TapRegistrar_Tapped(object sender, EventArgs e)
        {
            if (click)
            {
                return;
            }
            click = true;
            await Navigation.PushAsync(new Registrar());
            click = false;
        }
        async void ListViewActividades_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }
        void ListViewActividades_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (App.MostrarLaunch == 0)
            {
                // The logo fade and a one-second delay start together, so awaiting both takes
                // max(2500, 1000) = 2500 ms. The splash then fades out over 700 ms, about 3.2 s in
                // all.
                Task animacion = viewInicial.imagenGardeRel.FadeTo(1, 2500, Easing.Linear);
                Task tiempo = Task.Delay(1000);
                await animacion;
                await tiempo;
                await viewInicial.FadeTo(0, 700, Easing.Linear);
                // Hiding the splash takes the full-size overlay off the form. Setting
                // App.MostrarLaunch to 1 makes later appearances skip the animation, and later
                // Login pages never add the splash.
                viewInicial.IsVisible = false;
                App.MostrarLaunch = 1;
            }
            // The static colour setter is called before the effect is attached, and the OfType
            // check keeps a single StatusBarEffect on the page.
            if (Device.RuntimePlatform == "iOS" && !Effects.OfType<StatusBarEffect>().Any())
            {
                // On iOS the effect is added on the first appearance only.
                StatusBarEffect.SetBackgroundColor(Color.Green);
                Effects.Add(new StatusBarEffect());
            }
        }
        async Task CargarActividades(string usuarioId)
        {
        }
    }
}
