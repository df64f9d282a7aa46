/*
 * Builds and runs a Xamarin.Forms page for viewing and editing the signed-in user's profile. The
 * constructor creates the controls, lays them out and wires their events. On first appearance the
 * page loads the street types and then the profile, which fills the fields, the city list and the
 * avatar. The user picks a city from a searchable overlay, a street type from a picker, and
 * optionally a new photo. Saving copies every field into one outgoing object, sends it through
 * APIServices, and on success replaces the stored session and the menu header. A shared click flag
 * keeps a tap from running again while a save or city pick is in progress.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GardeRel
{
    public class Perfil : ContentPage
    {
        #region VISTAS

        /// <summary>
        /// Root layout. The scroll view, the loading overlay and the city popup are all added to
        /// it, and each later child is drawn above the earlier ones.
        /// </summary>
        private RelativeLayout vistaPrincipal;

        private StackLayout vistaStackGeneral;

        private StackLayout contenedorAvatarNombre;

        private StackLayout contenedorHorizontal;

        private StackLayout contenedorEditor;

        private StackLayout contenedorTresIcono;

        private ScrollView ScrollStackGeneral;

        private Label labelNumeral;

        private Label labelLinea;

        private Label labelEditor;

        private EntryBarber entryNombreCompleto;

        private EntryBarber entryCorreoElectronico;

        private EntryBarber entryNumeroCelular;

        private EntryBarber entryViaPrincipal;

        private EntryBarber entryViaSecundaria;

        private EntryBarber entryNumero;

        private EntryBarber entryBarrio;

        private EntryBarber entryNumeroAlternativo;

        private FFImageLoading.Forms.CachedImage avatar;

        private PikerIxranix pickerCiudad;

        private PikerIxranix pickerVia;

        /// <summary>
        /// Street types returned by the server. The picker holds only their names, so this
        /// collection is what maps a selected name back to its id when saving and an id back to a
        /// name when loading.
        /// </summary>
        private ObservableCollection<TiposCalles> calles;

        /// <summary>
        /// Set only by CargarCiudades and read by the search filter. It stays null until a profile
        /// load returns code 202, and the filter's null-conditional keeps the list empty until
        /// then.
        /// </summary>
        private List<Perfil_Ciudad> ciudadesGlobal;

        private MyEditor editorOpcional;

        private GSLoading loading;

        private BotonIxraNix botonGardeRel;

        /// <summary>
        /// City list that save searches by name to find the city id. It starts as an empty list, so
        /// a save before the profile loads resolves the city id to null instead of throwing.
        /// </summary>
        private List<Perfil_Ciudad> ciudades;

        private TapGestureRecognizer tapCambioDeImagen;

        /// <summary>
        /// Outgoing profile object. The image handler writes URL_IMAGEN and STREAM_IMAGEN into it
        /// before any save, and the save copies the other fields into it. After a 201 it is
        /// replaced with a fresh instance, so an image picked earlier is not sent again with the
        /// next save.
        /// </summary>
        private Perfil_Usuario Datos_Click_Guardar;

        #endregion Vistas

        private BuscarCiudad popUpBuscadorCiudad;

        private TapGestureRecognizer tapCiudad;

        /// <summary>
        /// Stays 0 until OnAppearing has started the first load, then becomes 1. Later appearances,
        /// such as coming back from a pushed page, therefore do not reload and overwrite what the
        /// user typed.
        /// </summary>
        private int cargaInicial;

        /// <summary>
        /// Re-entry guard shared by the save tap and the city list tap. Each handler returns at
        /// once while it is true, so a save in flight also blocks picking a city.
        /// </summary>
        private bool click;

        /// <summary>
        /// The order of calls matters. CrearVistas assigns every control field, and AgregarVistas
        /// and AgregarEventosControles then read those fields. Running either one first would
        /// dereference null fields.
        /// </summary>
        public Perfil()
        {
            Title = "Perfil";
            // Any platform other than "Android" takes the second Thickness, which adds a top
            // margin to the same right margin.
            NavigationPage.SetTitleView(this, new ContentView
            {
                Content = new Label
                {
                    Text = "Perfil",
                    FontFamily = gb.boldFont,
                    TextColor = gb.colorPrimario,
                    FontSize = gb.font_20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = Device.RuntimePlatform == "Android" ? new Thickness(0, 0, LayoutTools._w(56), 0) : new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0),
                }
            });
            // Created here, before any handler can fire, so the image handler can write into it
            // before the first save.
            Datos_Click_Guardar = new Perfil_Usuario();
            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }

        /// <summary>
        /// Creates and styles every control and sets its size and keyboard. It attaches the
        /// entries' Completed handlers and the save button's tap here. The avatar, city and popup
        /// handlers are wired later in AgregarEventosControles.
        /// </summary>
        private void CrearVistas()
        {
            vistaPrincipal = new RelativeLayout
            {
                BackgroundColor = gb.titleColor
            };

            vistaStackGeneral = new StackLayout
            {
                Spacing = LayoutTools._h(20),
                Margin = new Thickness(0, 0, 0, 0)
            };
            // Created before pickerCiudad so the picker can add it to its gesture recognizers
            // further down.
            tapCiudad = new TapGestureRecognizer();
            popUpBuscadorCiudad = new BuscarCiudad();
            tapCambioDeImagen = new TapGestureRecognizer();
            contenedorHorizontal = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };

            calles = new ObservableCollection<TiposCalles>();

            contenedorAvatarNombre = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };

            contenedorEditor = new StackLayout();

            // MaxLength 255 caps the address specification that is sent as DIR_ESPECIFICACION.
            // AutoSize makes the editor grow as text is typed.
            editorOpcional = new MyEditor
            {
                Placeholder = "(opcional)",
                FontFamily = gb.regularFont,
                FontSize = gb.font_12,
                AutoSize = EditorAutoSizeOption.TextChanges,
                Keyboard = Keyboard.Chat,
                IsSpellCheckEnabled = false,
                IsTextPredictionEnabled = false,
                MaxLength = 255,
                HeightRequest = LayoutTools._h(50)
            };

            // RetryCount 0 means a failed image URL is not fetched again. The loading placeholder
            // shows until the source resolves, and the circle transformation crops whatever image
            // ends up displayed.
            avatar = new FFImageLoading.Forms.CachedImage
            {
                LoadingPlaceholder = Imagenes.avatar_sin_imagen,
                Aspect = Aspect.AspectFit,
                WidthRequest = LayoutTools._w(58),
                HeightRequest = LayoutTools._h(58),
                RetryCount = 0,
                RetryDelay = 250,
                Transformations = new List<FFImageLoading.Work.ITransformation> {
                new FFImageLoading.Transformations.CircleTransformation()
                }
            };
            entryNombreCompleto = new EntryBarber();
            entryNombreCompleto.entry.Placeholder = "Nombre completo";
            entryNombreCompleto.entry.ReturnType = ReturnType.Next;
            entryNombreCompleto.entry.Keyboard = Keyboard.Text;
            entryNombreCompleto.entry.Completed += Entry_Completed_Nombre;
            entryNombreCompleto.VerticalOptions = LayoutOptions.Center;
            entryNombreCompleto.HorizontalOptions = LayoutOptions.FillAndExpand;

            entryCorreoElectronico = new EntryBarber();
            entryCorreoElectronico.entry.Placeholder = "Correo electrónico";
            entryCorreoElectronico.entry.ReturnType = ReturnType.Next;
            entryCorreoElectronico.entry.Keyboard = Keyboard.Email;
            entryCorreoElectronico.entry.Completed += Entry_Completed_Correo;
            entryCorreoElectronico.HorizontalOptions = LayoutOptions.FillAndExpand;

            entryNumeroCelular = new EntryBarber();
            entryNumeroCelular.entry.Placeholder = "Número de celular";
            entryNumeroCelular.entry.ReturnType = ReturnType.Next;
            entryNumeroCelular.entry.Keyboard = Keyboard.Telephone;
            entryNumeroCelular.entry.Completed += Entry_Completed_Correo;
            entryNumeroCelular.HorizontalOptions = LayoutOptions.FillAndExpand;

            entryBarrio = new EntryBarber();
            entryBarrio.entry.Placeholder = "Barrio";
            entryBarrio.entry.ReturnType = ReturnType.Next;
            entryBarrio.entry.Keyboard = Keyboard.Text;
            entryBarrio.HorizontalOptions = LayoutOptions.FillAndExpand;

            entryNumeroAlternativo = new EntryBarber();
            entryNumeroAlternativo.entry.Placeholder = "Número de teléfono alternativo";
            entryNumeroAlternativo.entry.ReturnType = ReturnType.Done;
            entryNumeroAlternativo.entry.Keyboard = Keyboard.Telephone;
            entryNumeroAlternativo.HorizontalOptions = LayoutOptions.FillAndExpand;

            // This entry, entryViaSecundaria and entryNumero form the address row that
            // AgregarVistas lays out as [street type] [main] # [secondary] - [number]. The
            // placeholders only show the expected shape of each part.
            entryViaPrincipal = new EntryBarber();
            entryViaPrincipal.entry.Placeholder = "00B";
            entryViaPrincipal.entry.Keyboard = Keyboard.Text;
            entryViaPrincipal.entry.PlaceholderColor = gb.lightPlaceholders;
            entryViaPrincipal.Margin = 0;
            entryViaPrincipal.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            entryViaPrincipal.WidthRequest = LayoutTools._w(72);
            entryViaPrincipal.entry.HorizontalTextAlignment = TextAlignment.Center;

            entryViaSecundaria = new EntryBarber();
            entryViaSecundaria.entry.Placeholder = "00A";
            entryViaSecundaria.entry.PlaceholderColor = gb.lightPlaceholders;
            entryViaSecundaria.entry.Keyboard = Keyboard.Text;
            entryViaSecundaria.Margin = 0;
            entryViaSecundaria.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            entryViaSecundaria.WidthRequest = LayoutTools._w(88);
            entryViaSecundaria.entry.HorizontalTextAlignment = TextAlignment.Center;

            entryNumero = new EntryBarber();
            entryNumero.entry.Placeholder = "11";
            entryNumero.entry.Keyboard = Keyboard.Numeric;
            entryNumero.entry.PlaceholderColor = gb.lightPlaceholders;
            entryNumero.Margin = 0;
            entryNumero.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            entryNumero.WidthRequest = LayoutTools._w(48);
            entryNumero.entry.HorizontalTextAlignment = TextAlignment.Center;

            // The label text serves both as the visible choice and as the saved value. Tapping the
            // control opens the city popup, a chosen city writes its name here, and save matches
            // this text against ciudades.
            pickerCiudad = new PikerIxranix(true);
            pickerCiudad.labelPicker.Text = "Ciudad";
            pickerCiudad.labelPicker.FontSize = gb.font_14;
            pickerCiudad.HorizontalOptions = LayoutOptions.Center;
            pickerCiudad.iconoText.Source = Imagenes.IconoSelector;
            pickerCiudad.WidthRequest = LayoutTools._w(315);
            pickerCiudad.HeightRequest = LayoutTools._h(27);
            pickerCiudad.boxPicker.WidthRequest = LayoutTools._w(315);
            pickerCiudad.GestureRecognizers.Add(tapCiudad);

            // The inner picker's Items are filled with street type names by CargarCalles. Its
            // Title shows while nothing is selected.
            pickerVia = new PikerIxranix(false);
            pickerVia.picker.Title = "Calle";
            pickerVia.picker.TitleColor = gb.lightPlaceholders;
            pickerVia.Margin = 0;
            pickerVia.Padding = new Thickness(LayoutTools._w(0), 0, LayoutTools._w(0), 0);
            pickerVia.WidthRequest = LayoutTools._w(52);
            pickerVia.boxPicker.WidthRequest = LayoutTools._w(52);

            labelNumeral = new Label
            {
                Text = "#",
                FontFamily = gb.regularFont,
                FontSize = gb.font_12,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = gb.lightLabels
            };

            labelLinea = new Label
            {
                Text = "-",
                FontFamily = gb.regularFont,
                FontSize = gb.font_12,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = gb.lightLabels
            };

            labelEditor = new Label
            {
                Text = "Especificación adicional de la dirección",
                FontFamily = gb.regularFont,
                FontSize = gb.font_12,
                TextColor = gb.lightLabels
            };

            // Taps arrive through the control's tapButton gesture rather than a Clicked event.
            botonGardeRel = new BotonIxraNix(true);
            botonGardeRel.labelBoton.Text = "Guardar";
            botonGardeRel.botonIxraNix.WidthRequest = LayoutTools._w(138);
            botonGardeRel.botonIxraNix.HeightRequest = LayoutTools._h(60);
            botonGardeRel.labelBoton.WidthRequest = LayoutTools._w(138);
            botonGardeRel.labelBoton.HeightRequest = LayoutTools._h(60);
            botonGardeRel.HorizontalOptions = LayoutOptions.Center;
            botonGardeRel.tapButton.Tapped += TapButton_Tapped;

            contenedorTresIcono = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, LayoutTools._h(40))
            };

            // The general stack is wrapped in one more StackLayout before it becomes the scroll
            // content.
            ScrollStackGeneral = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                Content = new StackLayout
                {
                    Children =
                    {
                        vistaStackGeneral
                    }
                }
            };

            loading = new GSLoading();
            ciudades = new List<Perfil_Ciudad>();
        }

        /// <summary>
        /// Reads every input into Datos_Click_Guardar, sends it, and reacts to the response code.
        /// The click flag is set before the first await, so a second tap during the request returns
        /// immediately. Every shown exit path calls gb.CargandoGeneral with false and clears click.
        /// </summary>
        private async void TapButton_Tapped(object sender, EventArgs e)
        {
            if (click)
                return;
            click = true;
            gb.CargandoGeneral(loading, true, this, true);
            Datos_Click_Guardar.NOMBRE_COMPLETO = entryNombreCompleto.entry.Text;
            // The user id comes from the session in App.usuario, not from any field on this page.
            Datos_Click_Guardar.ID = App.usuario.ID;
            Datos_Click_Guardar.BARRIO = entryBarrio.entry.Text;
            Datos_Click_Guardar.CORREO = entryCorreoElectronico.entry.Text;
            Datos_Click_Guardar.DIR_ESPECIFICACION = editorOpcional.Text;
            Datos_Click_Guardar.DIR_NUMERO = entryNumero.entry.Text;
            Datos_Click_Guardar.DIR_VIAPRINCIPAL = entryViaPrincipal.entry.Text;
            Datos_Click_Guardar.DIR_VIASECUNDARIA = entryViaSecundaria.entry.Text;
            Datos_Click_Guardar.TELEFONO_PRINCIPAL = entryNumeroCelular.entry.Text;
            Datos_Click_Guardar.TELEFONO_SECUNDARIO = entryNumeroAlternativo.entry.Text;
            // The city id is resolved by matching the label text against the loaded city names; if
            // it still shows "Ciudad" or the list failed to load, the id is null and the field is
            // not sent.
            Datos_Click_Guardar.CIUDAD_ID = ciudades.FirstOrDefault(ciudad => ciudad.NOMBRE_CIUDAD.Equals(pickerCiudad.labelPicker.Text))?.ID_CIUDAD;
            // The street type id is found by comparing each name with the picker's SelectedItem.
            // With no selection, or a name not in calles, the id becomes "" rather than null. For
            // example, if SelectedItem equals the name of an element whose id is "3", the id sent
            // is "3".
            Datos_Click_Guardar.DIRECCION_TIPOVIA_ID = calles.FirstOrDefault(elemento => elemento.nombre.Equals(pickerVia.picker.SelectedItem)) == null ? "" : calles.FirstOrDefault(elemento => elemento.nombre.Equals(pickerVia.picker.SelectedItem)).id;
            // A null result returns early without any alert.
            Tuple<Perfil_Usuario, Response> respuestaServidor = await APIServices.Guardar_Perfil(Datos_Click_Guardar);
            if (respuestaServidor == null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                click = false;
                return;
            }
            // The codes are compared as strings. Any code not listed here shows nothing and falls
            // through to the cleanup below the switch.
            switch (respuestaServidor.Item2.codigoRespuesta)
            {
                // On success the message is shown first. Then the stored session is deleted and
                // saved again with the returned user, App.usuario is replaced, and the menu's
                // avatar and name are refreshed from that same object.
                case "201":
                    await DisplayAlert("Notificación", respuestaServidor.Item2.mensaje, "Aceptar");
                    Datos_Click_Guardar = new Perfil_Usuario();
                    Storage.deleteSession();
                    Storage.saveSession(respuestaServidor.Item1);
                    App.usuario = respuestaServidor.Item1;
                    // A null or empty URL falls back to the no-image avatar, because an empty
                    // string is not a usable image source.
                    VistaMenu.Instance.avatar.Source = App.usuario.URL_IMAGEN == null || App.usuario.URL_IMAGEN.Equals("")? Imagenes.avatar_sin_imagen : App.usuario.URL_IMAGEN;
                    VistaMenu.Instance.labelNombreUsuario.Text = App.usuario.NOMBRE_COMPLETO;
                    break;

                case "401":
                case "402":
                    await DisplayAlert("Notificación", respuestaServidor.Item2.mensaje, "Aceptar");
                    break;

                // A server error is only written to the console, and the user sees no alert.
                case "900":
                    Console.WriteLine("Error del servidor: " + respuestaServidor.Item2.mensaje);
                    break;
            }
            gb.CargandoGeneral(loading, false, this, true);
            click = false;
        }

        private void Entry_Completed_Nombre(object sender, EventArgs e)
        {
        }

        private void Entry_Completed_Correo(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds the controls to their containers. The order of the Add calls is the top-to-bottom
        /// (or left-to-right) order on screen.
        /// </summary>
        private void AgregarVistas()
        {
            contenedorAvatarNombre.Children.Add(avatar);
            contenedorAvatarNombre.Children.Add(entryNombreCompleto);

            contenedorHorizontal.Children.Add(pickerVia);
            contenedorHorizontal.Children.Add(entryViaPrincipal);
            contenedorHorizontal.Children.Add(labelNumeral);
            contenedorHorizontal.Children.Add(entryViaSecundaria);
            contenedorHorizontal.Children.Add(labelLinea);
            contenedorHorizontal.Children.Add(entryNumero);

            contenedorEditor.Children.Add(labelEditor);
            contenedorEditor.Children.Add(editorOpcional);

            vistaStackGeneral.Children.Add(contenedorAvatarNombre);
            vistaStackGeneral.Children.Add(entryCorreoElectronico);
            vistaStackGeneral.Children.Add(entryNumeroCelular);
            vistaStackGeneral.Children.Add(pickerCiudad);
            vistaStackGeneral.Children.Add(contenedorHorizontal);
            vistaStackGeneral.Children.Add(contenedorEditor);
            vistaStackGeneral.Children.Add(entryBarrio);
            vistaStackGeneral.Children.Add(entryNumeroAlternativo);
            vistaStackGeneral.Children.Add(botonGardeRel);

            avatar.GestureRecognizers.Add(tapCambioDeImagen);
            // The scroll view is inset by 8% of the parent width and spans 84%, leaving equal 8%
            // margins on each side. For example, a parent 400 wide gives x = 32 and width = 336.
            vistaPrincipal.Children.Add(
               ScrollStackGeneral,
               Constraint.RelativeToParent(p => p.Width * .08),
               Constraint.RelativeToParent(p => 0),
               Constraint.RelativeToParent(p => p.Width * .84),
               Constraint.RelativeToParent(p => p.Height));
            // The loading overlay covers the whole page. It is added after the scroll view so it
            // is drawn above the form.
            vistaPrincipal.Children.Add(
               loading,
               Constraint.RelativeToParent(p => 0),
               Constraint.RelativeToParent(p => 0),
               Constraint.RelativeToParent(p => p.Width),
               Constraint.RelativeToParent(p => p.Height));
            // Added last, so the city popup sits above both the form and the loading overlay when
            // it is visible.
            vistaPrincipal.Children.Add(popUpBuscadorCiudad,
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => 0),
                                        Constraint.RelativeToParent(p => p.Width),
                                        Constraint.RelativeToParent(p => p.Height));
            Content = vistaPrincipal;
        }

        /// <summary>
        /// Wires the avatar tap, the city picker tap and the popup's close button, search bar and
        /// list. The save button and the entries were wired in CrearVistas.
        /// </summary>
        private void AgregarEventosControles()
        {
            tapCambioDeImagen.Tapped += TapCambioDeImagen_Tapped;
            tapCiudad.Tapped += TapCiudad_Tapped;
            popUpBuscadorCiudad.iconoCerrar.Clicked += GestoCerrar_Tapped;
            popUpBuscadorCiudad.barraBusqueda.TextChanged += BarraBusqueda_TextChanged;
            popUpBuscadorCiudad.listViewCiudades.ItemTapped += ListViewCiudades_ItemTapped;
        }

        /// <summary>
        /// Copies the tapped city's name into the picker label and closes the popup. The save later
        /// reads that label back to resolve the city id.
        /// </summary>
        private void ListViewCiudades_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (click)
                return;
            click = true;
            Perfil_Ciudad ciudadSeleccionada = e.Item as Perfil_Ciudad;
            pickerCiudad.labelPicker.Text = ciudadSeleccionada.NOMBRE_CIUDAD;
            PopUpOutCiudades();
            click = false;
        }

        private void GestoCerrar_Tapped(object sender, EventArgs e)
        {
            PopUpOutCiudades();
        }

        private void TapCiudad_Tapped(object sender, EventArgs e)
        {
            PopUpInCiudades();
        }

        /// <summary>
        /// Filters the full city list by a case-insensitive substring: both the name and the
        /// keyword are lowered before Contains. For example, "MED" matches "Medellín". An empty
        /// keyword matches every city. A null Text returns without changing the list.
        /// </summary>
        private void BarraBusqueda_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (popUpBuscadorCiudad.barraBusqueda.Text == null)
                return;
            string keyword = popUpBuscadorCiudad.barraBusqueda.Text;
            // ciudadesGlobal is set only after the profile loads; until then the list stays empty.
            popUpBuscadorCiudad.listViewCiudades.ItemsSource = ciudadesGlobal?.Where(objeto => objeto.NOMBRE_CIUDAD.ToLower().Contains(keyword.ToLower()));
        }

        /// <summary>
        /// On Android it asks IPermissions for "camera" and "storage" and continues only if both
        /// return true. Other platforms skip the request. The action sheet then offers camera or
        /// gallery. Cancelling, or a null result, matches no case and does nothing.
        /// </summary>
        private async void TapCambioDeImagen_Tapped(object sender, EventArgs e)
        {
            bool statusCamera = true;
            bool statusWriteStorage = true;
            if (Device.RuntimePlatform == "Android")
            {
                statusCamera = await DependencyService.Get<IPermissions>().PermissionMethod("camera");
                statusWriteStorage = await DependencyService.Get<IPermissions>().PermissionMethod("storage");
            }
            else
            {
                statusCamera = true;
                statusWriteStorage = true;
            }

            if (statusCamera && statusWriteStorage)
            {
                var result = await DisplayActionSheet("Foto perfil", "Cancelar", null, "Tomar foto", "Abrir galeria");
                switch (result)
                {
                    case "Tomar foto":
                        MediaResult tomaFotoResultado = await DependencyService.Get<IMediaManager>().takePictureAsync(true, false, false);

                        if (tomaFotoResultado == null)
                            return;
                        // A result with a display stream becomes the preview, and its FileUri is
                        // stored for saving. On iOS the stream itself is also kept in
                        // STREAM_IMAGEN.
                        if (tomaFotoResultado.ImageStreamMostrar != null)
                        {
                            Datos_Click_Guardar.URL_IMAGEN = tomaFotoResultado.FileUri;
                            avatar.Source = ImageSource.FromStream(() => tomaFotoResultado.ImageStreamMostrar);
                            if (Device.RuntimePlatform == "iOS")
                                Datos_Click_Guardar.STREAM_IMAGEN = tomaFotoResultado.ImageStreamMostrar;
                            return;
                        }
                        break;

                    case "Abrir galeria":

                        MediaResult fotoGaleria = await DependencyService.Get<IMediaManager>().selectPictureAsync(true, false, false);

                        if (fotoGaleria == null)
                            return;
                        if (fotoGaleria.ImageStreamMostrar != null)
                        {
                            Datos_Click_Guardar.URL_IMAGEN = fotoGaleria.FileUri;
                            avatar.Source = ImageSource.FromStream(() => fotoGaleria.ImageStreamMostrar);
                            if (Device.RuntimePlatform == "iOS")
                                Datos_Click_Guardar.STREAM_IMAGEN = fotoGaleria.ImageStreamMostrar;
                            return;
                        }
                        break;
                }
            }
        }

        private void ListViewBonos_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// The popup is made visible before the fade-in so the animation can be seen. It fades to
        /// full opacity over 400 ms.
        /// </summary>
        private async void PopUpInCiudades()
        {
            popUpBuscadorCiudad.IsVisible = true;
            await popUpBuscadorCiudad.FadeTo(1, 400, Easing.Linear);
        }

        /// <summary>
        /// The popup is hidden only after the 400 ms fade-out finishes. Clearing the search text
        /// raises TextChanged with an empty keyword, which puts the full city list back for the
        /// next opening.
        /// </summary>
        private async void PopUpOutCiudades()
        {
            await popUpBuscadorCiudad.FadeTo(0, 400, Easing.Linear);
            popUpBuscadorCiudad.IsVisible = false;
            popUpBuscadorCiudad.barraBusqueda.Text = string.Empty;
        }

        /// <summary>
        /// CargarCalles is awaited so that calles is filled before CargarPerfil looks up the stored
        /// street type id. CargarPerfil itself is not awaited, so cargaInicial becomes 1 as soon as
        /// the profile request has started.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if (cargaInicial == 0)
            {
                await CargarCalles();
                CargarPerfil();
                cargaInicial = 1;
            }
        }

        /// <summary>
        /// Fetches the profile for App.usuario.ID and fills the form from it. It calls
        /// gb.CargandoGeneral with true at the start, and with false on the null return and after
        /// the switch.
        /// </summary>
        private async void CargarPerfil()
        {
            gb.CargandoGeneral(loading, true, this, true);
            Tuple<TraerPerfil_Servidor, Response> respuestaServidor = await APIServices.Traer_Perfil(App.usuario.ID);
            if (respuestaServidor == null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                return;
            }
            switch (respuestaServidor.Item2.codigoRespuesta)
            {
                case "202":
                    {
                        // The field now holds the server's city list, which save later searches by
                        // name.
                        ciudades = respuestaServidor.Item1.datos_ciudad;
                        CargarCiudades(ciudades);
                        entryNombreCompleto.entry.Text = respuestaServidor.Item1.datos_usuario.NOMBRE_COMPLETO;
                        entryCorreoElectronico.entry.Text = respuestaServidor.Item1.datos_usuario.CORREO;
                        entryNumeroCelular.entry.Text = respuestaServidor.Item1.datos_usuario.TELEFONO_PRINCIPAL;
                        entryViaPrincipal.entry.Text = respuestaServidor.Item1.datos_usuario.DIR_VIAPRINCIPAL;
                        entryViaSecundaria.entry.Text = respuestaServidor.Item1.datos_usuario.DIR_VIASECUNDARIA;
                        entryBarrio.entry.Text = respuestaServidor.Item1.datos_usuario.BARRIO;
                        entryNumero.entry.Text = respuestaServidor.Item1.datos_usuario.DIR_NUMERO;
                        entryNumeroAlternativo.entry.Text = respuestaServidor.Item1.datos_usuario.TELEFONO_SECUNDARIO;
                        editorOpcional.Text = respuestaServidor.Item1.datos_usuario.DIR_ESPECIFICACION;
                        // A CIUDAD_ID missing from the returned city list leaves the label as it
                        // was.
                        pickerCiudad.labelPicker.Text = ciudades.FirstOrDefault(ciudad => ciudad.ID_CIUDAD == respuestaServidor.Item1.datos_usuario.CIUDAD_ID)?.NOMBRE_CIUDAD ?? pickerCiudad.labelPicker.Text;
                        // A street type id of "0" means none was stored, so the picker is left
                        // unselected; any other id is looked up in calles, which is why CargarCalles
                        // runs before this, and an id missing from it leaves the picker unselected.
                        if (!(respuestaServidor.Item1.datos_usuario.DIRECCION_TIPOVIA_ID.Equals("0")))
                            pickerVia.picker.SelectedItem = calles.FirstOrDefault(elemento => elemento.id == respuestaServidor.Item1.datos_usuario.DIRECCION_TIPOVIA_ID)?.nombre;
                        // A missing or empty image URL shows Imagenes.Icono_Logo_IxraNix here,
                        // while the menu update after a save falls back to
                        // Imagenes.avatar_sin_imagen.
                        avatar.Source = respuestaServidor.Item1.datos_usuario.URL_IMAGEN == null || respuestaServidor.Item1.datos_usuario.URL_IMAGEN.Equals("") ? Imagenes.Icono_Logo_IxraNix : respuestaServidor.Item1.datos_usuario.URL_IMAGEN;
                    }
                    break;

                // Code 405 ends the session: the stored session is deleted, Login is pushed and
                // then the pages below it removed so back navigation cannot return here.
                case "405":
                    await DisplayAlert("Notificación", respuestaServidor.Item2.mensaje, "Aceptar");
                    Storage.deleteSession();
                    await Navigation.PushAsync(new Login());
                    await gb.RemoveNavegationPages(Navigation, null);
                    break;

                case "900":
                    Console.WriteLine("Error del servidor: " + respuestaServidor.Item2.mensaje);
                    break;
            }
            gb.CargandoGeneral(loading, false, this, true);
        }

        /// <summary>
        /// The parameter has the same name as the field. Both ciudadesGlobal and the popup's list
        /// end up referring to the list that was passed in, so the search filter and the save
        /// lookup work over the same cities.
        /// </summary>
        private void CargarCiudades(List<Perfil_Ciudad> ciudades)
        {
            ciudadesGlobal = ciudades;
            popUpBuscadorCiudad.listViewCiudades.ItemsSource = ciudades;
        }

        /// <summary>
        /// Returns a Task so OnAppearing can await it. On 202 it clears calles and adds each street
        /// type to calles and its name to the picker in the same order. The picker's Items are not
        /// cleared here, and cargaInicial limits this method to one run per page.
        /// </summary>
        private async System.Threading.Tasks.Task CargarCalles()
        {
            Tuple<List<TiposCalles>, Response> respuestaServidor = await APIServices.TraerTipoVias("tipovia");
            if (respuestaServidor == null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                return;
            }
            switch (respuestaServidor.Item2.codigoRespuesta)
            {
                case "202":
                    calles.Clear();
                    foreach (var c in respuestaServidor.Item1)
                    {
                        calles.Add(c);
                        pickerVia.picker.Items.Add(c.nombre);
                    }
                    break;

                case "900":
                    Console.WriteLine("Error del servidor: " + respuestaServidor.Item2.mensaje);
                    break;
            }
        }
    }
}
