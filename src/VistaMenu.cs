/*
 * Builds the app's side menu page: a header with a greeting, the user's name and a round avatar, a
 * list of seven menu entries, and a logout label at the bottom, all placed in a RelativeLayout by
 * sizes proportional to the page. The constructor runs three steps in a fixed order: create the
 * controls, place them, then wire their events. Tapping a list entry replaces the Detail of the
 * MasterPage at the root of the navigation stack. Tapping the logout label calls the API and, on
 * code "206", clears the stored session and makes Login the new root. App.usuario must already be
 * set when the page is built, because its name, image URL and email are read here.
 */
using System;

using System.Collections.Generic;
using Xamarin.Forms;


namespace GardeRel
{
    public class VistaMenu : ContentPage
    {

        RelativeLayout vistaMenuPadre;
        ListView listViewMenu;

        StackLayout stackEncabezadoLetras;

        public Label labelCerrarSesion;
        public Label labelBienvenido;
        public Label labelNombreUsuario;
        BoxView boxViewSeparador;
        BoxView boxViewSeparacionEncabezado;
        public FFImageLoading.Forms.CachedImage avatar;
        TapGestureRecognizer tapCerrarSession;

        /// <summary>
        /// Set in the constructor, so it always points to the most recently built menu; each new
        /// VistaMenu replaces the previous one.
        /// </summary>
        public static VistaMenu Instance;

        /// <summary>
        /// The order matters: AgregarVistas adds controls that CrearVistas creates, and
        /// AgregarEventosControles subscribes to tapCerrarSession, which must already exist.
        /// </summary>
        public VistaMenu()
        {
            Instance = this;
            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }

        private void CrearVistas() 
        {
            Title = "Menú";
            IconImageSource = Imagenes.IconoMenu;

            boxViewSeparador = new BoxView { HeightRequest = 1, BackgroundColor = gb.colorPrimario };
            boxViewSeparacionEncabezado = new BoxView { HeightRequest = 1, BackgroundColor = gb.colorPrimario };

            tapCerrarSession = new TapGestureRecognizer();

            stackEncabezadoLetras = new StackLayout
            {
                Spacing = 0,
            };

            // When URL_IMAGEN is null or empty, the local placeholder is shown; RetryCount 0 means
            // a failed download is not retried, so the placeholder stays.
            avatar = new FFImageLoading.Forms.CachedImage
            {
                Source = (string.IsNullOrEmpty(App.usuario.URL_IMAGEN)) ? Imagenes.avatar_sin_imagen : App.usuario.URL_IMAGEN,
                LoadingPlaceholder = Imagenes.avatar_sin_imagen,
                Aspect = Aspect.AspectFit,
                RetryCount = 0,
                RetryDelay = 250,
                Transformations = {
                    new FFImageLoading.Transformations.CircleTransformation(),
                }
            };

            labelCerrarSesion = new Label
            {
                Text = "Cerrar sesión",
                FontFamily = gb.boldFont,
                FontSize = gb.font_18,
                BackgroundColor = Color.Transparent,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = gb.lightLabels,
            };

            labelBienvenido = new Label
            {
                Text = "Bienvenido",
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                TextColor = gb.lightLabels,
                Margin = new Thickness(14, 0, 0, 0)

            };

            // The name is copied once when the page is built, so a later change to App.usuario is
            // not shown unless this public label is updated; MaxLines 2 cuts off longer names.
            labelNombreUsuario = new Label
            {
                Text = App.usuario.NOMBRE_COMPLETO,
                FontFamily = gb.boldFont,
                FontSize = gb.font_18,
                TextColor = gb.colorPrimario,
                LineHeight = gb.lineHeight,
                MaxLines = 2
            };



            // The Titulo strings in the menu list below are matched character for character by the
            // switch in ListViewMenu_ItemTapped, so renaming an entry here without changing its
            // case makes that entry do nothing when tapped.
            vistaMenuPadre = new RelativeLayout();

            //Vista donde se agrega el menu de la app
            var menu = new List<MasterMenu>
            {
                new MasterMenu { Titulo = "Mi perfil", // Titulo del slide menu
                                 Icono = Imagenes.IconoMiPerfil , IconoVisible = true}, // imagen del slide menu

                new MasterMenu { Titulo = "Mis servicios",
                                 Icono = Imagenes.IconoMisServicios , IconoVisible = true},

                new MasterMenu { Titulo = "Profesional de belleza",
                                 Icono = Imagenes.IconoProfesionales , IconoVisible = true},

                new MasterMenu { Titulo = "Bonos",
                                 Icono = Imagenes.IconoBonos , IconoVisible = true},

                new MasterMenu { Titulo = "Mis puntos GO",
                                 Icono = Imagenes.icono_puntos_go, IconoVisible = true},

                new MasterMenu { Titulo = "Servicio al cliente",
                                 Icono = Imagenes.IconoServicioAlCliente , IconoVisible = true},

                new MasterMenu { Titulo = "Ajustes",
                                 Icono = Imagenes.icono_settings , IconoVisible = true},

            };


            //Aquí se indica las opciones que se agregan a lista de opciones
            listViewMenu = new ListView
            {
                ItemsSource = menu,
                ItemTemplate = new DataTemplate(typeof(EstiloCelda)),
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = Color.Transparent,
                RowHeight = (int)LayoutTools._h(48),

            };

        }

        /// <summary>
        /// Every position and size is a fraction of the parent layout. For example, on a parent 800
        /// high the list starts at 257.6 and is 428.8 tall, so it ends at 686.4, above the bottom
        /// separator at 704. Children given no height constraint (both separators and the header
        /// text stack) use their own requested height, which is 1 for the separators.
        /// </summary>
        private void AgregarVistas() 
        {
            // The recognizer is attached here, but its Tapped handler is only subscribed later in
            // AgregarEventosControles.
            labelCerrarSesion.GestureRecognizers.Add(tapCerrarSession);


            stackEncabezadoLetras.Children.Add(labelBienvenido);
            stackEncabezadoLetras.Children.Add(labelNombreUsuario);


            vistaMenuPadre.Children.Add(
               listViewMenu,
               Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.322; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.536; })
            );

            vistaMenuPadre.Children.Add(
               boxViewSeparacionEncabezado,
               Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.146; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; })
            );

            // The avatar sits in the upper right; on a parent 400 wide and 800 high it spans x
            // 273.6 to 348 and y 76 to 159.2.
            vistaMenuPadre.Children.Add(
               avatar,
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Width * 0.684; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.095; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Width * 0.186; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.104; })
            );

            vistaMenuPadre.Children.Add(
               stackEncabezadoLetras,
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Width * 0.085; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.054; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Width * 0.601; })
            );


            vistaMenuPadre.Children.Add(
               boxViewSeparador,
                Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.88; }),
               Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; })
            );

            // The logout label covers the last 12% of the height, starting at the same 0.88 line
            // as boxViewSeparador, so the separator marks its top edge.
            vistaMenuPadre.Children.Add(
                labelCerrarSesion,
                Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.88; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.12; })
            );

            //Se agrega al contenido principal de la vista
            Content = vistaMenuPadre;
        }

        private void AgregarEventosControles()
        {
          
            listViewMenu.ItemTapped += ListViewMenu_ItemTapped;
            // Clearing SelectedItem keeps a tapped row from staying highlighted; navigation is
            // driven by ItemTapped, not by selection. The null assignment raises ItemSelected
            // again, and this handler just assigns null once more.
            listViewMenu.ItemSelected += (object sender, SelectedItemChangedEventArgs e) =>
            {
                var lista = sender as ListView;
                lista.SelectedItem = null;
            };

            tapCerrarSession.Tapped += TapCerrarSession_Tapped;

        }

        /// <summary>
        /// The loading overlay is shown before the request and hidden on every path that returns
        /// normally. A null response, or any code other than "206", leaves the user on the current
        /// page with the session intact.
        /// </summary>
        private async void TapCerrarSession_Tapped(object sender, EventArgs e)
        {
            GSLoading loading = new GSLoading();
            gb.CargandoGeneral(loading, true, this);

            var respuesta = await APIServices.Logout(App.usuario.CORREO);

            if (respuesta == null)
            {
                gb.CargandoGeneral(loading, false, this);
            }
            else
            {
                // Only the code string in Item2 of the returned tuple decides success; Item1 is
                // not read here.
                if (respuesta.Item2.codigoRespuesta == "206")
                {
                    // The stored session is deleted before navigating, so Login opens without a
                    // saved session.
                    Storage.deleteSession();
                    gb.CargandoGeneral(loading, false, this);
                    // Login is pushed first and the old root is then removed, which leaves Login
                    // as the only page on the stack, so the back button cannot return to the menu.
                    await Navigation.PushAsync(new Login());
                    Navigation.RemovePage(Navigation.NavigationStack[0]);
                }
                else 
                {
                    gb.CargandoGeneral(loading, false, this);
                }

            }

        }

        //Cuando el elemento que selecciona el usuario es el menu llama a la MasterPage
        private void ListViewMenu_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps are ignored unless the root page is a MasterPage. Closing the drawer with
            // IsPresented = false happens before the detail is swapped.
            if (Navigation.NavigationStack[0] is MasterPage)
            {
                var masterPage = Navigation.NavigationStack[0] as MasterPage;
                masterPage.IsPresented = false;

                // Each case builds a new page inside a new NavigationPage with the same bar
                // colors, so the previous detail and its navigation history are dropped, even when
                // the current entry is tapped again. A title with no matching case leaves Detail
                // unchanged.
                switch ((e.Item as MasterMenu).Titulo)
                {
                    case "Mi perfil":
                        masterPage.Detail = new NavigationPage(new Perfil())
                        {
                            BarBackgroundColor = gb.colorBlanco,
                            BarTextColor = gb.colorPrimario
                        };
                        break;

                    case "Mis servicios":
                        masterPage.Detail = new NavigationPage(new MisServicios())
                        {
                            BarBackgroundColor = gb.colorBlanco,
                            BarTextColor = gb.colorPrimario
                        };
                        break;

                    case "Profesional de belleza":
                        masterPage.Detail = new NavigationPage(new PaginaBarberias())
                        {
                            BarBackgroundColor = gb.colorBlanco,
                            BarTextColor = gb.colorPrimario
                        };
                        break;

                    case "Bonos":
                        masterPage.Detail = new NavigationPage(new Bonos())
                        {
                            BarBackgroundColor = gb.colorBlanco,
                            BarTextColor = gb.colorPrimario
                        };
                        break;

                    case "Mis puntos GO":
                        masterPage.Detail = new NavigationPage(new PuntosGo())
                        {
                            BarBackgroundColor = gb.colorBlanco,
                            BarTextColor = gb.colorPrimario
                        };
                        break;

                    case "Servicio al cliente":
                        masterPage.Detail = new NavigationPage(new ServicioAlCliente())
                        {
                            BarBackgroundColor = gb.colorBlanco,
                            BarTextColor = gb.colorPrimario
                        };
                        break;

                    case "Ajustes":
                        masterPage.Detail = new NavigationPage(new Ajustes())
                        {
                            BarBackgroundColor = gb.colorBlanco,
                            BarTextColor = gb.colorPrimario
                        };
                        break;
                }
            }
        }

    }
}
