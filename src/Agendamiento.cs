/*
 * Collects the details for booking the services passed in from the previous screen with one
 * professional, and submits the booking. The date and time are picked from a popup of free slots
 * fetched from the API. The address and phone are prefilled from the logged-in user's profile, and
 * four read-only fields show the night surcharge, the bonus, the subtotal and the total. The
 * constructor stores its arguments, builds the controls, places them and then wires their events.
 * Each OnAppearing reloads the street types, refills the form and recomputes the total. Confirm
 * validates the form, calls APIServices.GuardarAgendamiento, and on success shows a completion
 * popup whose button moves to MisServicios.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Globalization;

namespace GardeRel
{
    public class Agendamiento : ContentPage
    {

        /// <summary>
        /// Root layout of the page. The scroll view, the slot popup, the loading overlay and the
        /// completion popup are all added to it at full page size, and later children are drawn
        /// over earlier ones.
        /// </summary>
        RelativeLayout vistaGeneral;

        StackLayout contenedorHorizontal, StackGeneral, contenedorHorizontalDireccion, contenedorEditor, contenedorEditorPeticionEspecial, contenedorPagoSeccionUno, contenedorPagoSeccionDos, stackFechaAgendamiento, stackDireccion, stackTelefono;
        /// <summary>
        /// The date is written only from a slot chosen in the popup, never typed by the user.
        /// </summary>
        DatepickerIxranix fechaAgendamiento;
        TimePikerIxranix pickerHora;
        PikerIxranix pickerVia;
        EntryBarber entryViaPrincipal, entryViaSecundaria, entryNumero, entryContacto;
        Label labelNumeral, labelLinea, labelEditor, labelEditorPeticionEspecial, labelTituloFecha, labelDireccion, labelTelefono;
        MyEditor editorEspecificacion, editorPeticionEspecial;
        /// <summary>
        /// Set to true around the save request in TapButton_Tapped and cleared on each of its exits
        /// after the request.
        /// </summary>
        bool isLoading;
        GSLoading loading;
        BoxView boxEntryPagos;
        StackLayout stackBotones;
        Button botonEfectivo, botonTarjeta;

        /// <summary>
        /// Street types loaded by CargarCalles. pickerVia.picker.Items holds their names in the
        /// same order, and the chosen name is mapped back to an id when the booking is submitted.
        /// </summary>
        ObservableCollection<TiposCalles> calles;
        /// <summary>
        /// Values from the constructor. valorFinalizado becomes the subtotal, and valorBono is
        /// shown and subtracted from the total. A value of "0" for the bonus or its id is sent as
        /// an empty string.
        /// </summary>
        string valorFinalizadoGlobal, idEstilistaGlobal, valorBonoGlobal, idBarberoBonoGlobal;
        /// <summary>
        /// Read-only money fields. Every text written to them is reformatted by Entry_TextChanged
        /// through gb.ParsearDinero, and it is read back through gb.UnParsearDinero before any
        /// integer arithmetic.
        /// </summary>
        TextoEntry textoEntryPorHorario, textoEntryValorBono, textoEntryValorSubTotal, textoEntryValorTotal;

        BotonIxraNix botonConfirmar;
        /// <summary>
        /// Services being booked. Element 0 supplies the night surcharge, and items whose cantidad
        /// is "0" are left out of the request.
        /// </summary>
        ObservableCollection<ServiciosData> listaServiciosGlobal;

        PopUpIxraNixAgendamiento popUpFinalizacionAgendamiento;
        
		ScrollView scrollGeneral;

        public PopUpDisponibilidadAgendamiento popUpAgendamientos;

        /// <summary>
        /// One recognizer shared by the date and time controls, so a tap on either one opens the
        /// slot popup.
        /// </summary>
        TapGestureRecognizer tapPicker;
        /// <summary>
        /// CrearVistas, AgregarVistas and AgregarEventosControles must run in this order, because
        /// placing and wiring need the controls built first. Form data is loaded later, in
        /// OnAppearing.
        /// </summary>
        public Agendamiento(string valorFinalizado, string idEstilista, ObservableCollection<ServiciosData> listaServicios, string valorBono, string idBarberoBono)
        {
            //Parámetros de agendamiento: (inicial)
            valorFinalizadoGlobal = valorFinalizado;
            idEstilistaGlobal = idEstilista;
            listaServiciosGlobal = listaServicios;
            valorBonoGlobal = valorBono;
            idBarberoBonoGlobal = idBarberoBono;

            Title = "Agendamiento";

            // The title label gets an extra top margin on every platform except Android.
            NavigationPage.SetTitleView(this, new ContentView
            {
                Content = new Label
                {
                    Text = "Agendamiento",
                    FontFamily = gb.boldFont,
                    TextColor = gb.colorPrimario,
                    FontSize = gb.font_20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = Device.RuntimePlatform == "Android" ? new Thickness(0, 0, LayoutTools._w(56), 0) : new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0)
                }
            });
            

            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }

        /// <summary>
        /// Builds every control and both popups, but places nothing except the stack inside the
        /// scroll view. Only the completion popup's button is wired here; all other events are
        /// attached in AgregarEventosControles.
        /// </summary>
        void CrearVistas()
        {
            vistaGeneral = new RelativeLayout()
            {
                BackgroundColor = gb.titleColor
            };

            loading = new GSLoading();
            tapPicker = new TapGestureRecognizer();
            // The slot popup is reused for the whole life of the page, and its list is refilled on
            // each tap.
            popUpAgendamientos = new PopUpDisponibilidadAgendamiento();
            popUpAgendamientos.labelTituloPopUp.Text = "Disponibilidad de horarios";
            popUpAgendamientos.descripcionCorta.Text = "Selecciona a continuación el horario que mejor se acomode a tu necesidad.";
            popUpAgendamientos.botonProfesional.Text = "Cerrar";

            // Its Aceptar button is the way off this page after a successful booking.
            popUpFinalizacionAgendamiento = new PopUpIxraNixAgendamiento();
            popUpFinalizacionAgendamiento.labelTituloPopUp.Text = "Su pedido ha sido recibido";
            popUpFinalizacionAgendamiento.botonAceptar.Text = "Ir a mis servicios";
            popUpFinalizacionAgendamiento.botonAceptar.Clicked += BotonAceptar_Clicked;
            calles = new ObservableCollection<TiposCalles>();

            stackFechaAgendamiento = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            stackDireccion = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            stackTelefono = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            contenedorHorizontal = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(LayoutTools._w(10), 0, LayoutTools._w(10), 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            contenedorPagoSeccionUno = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            contenedorPagoSeccionDos = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            boxEntryPagos = new BoxView
            {
                BackgroundColor = gb.colorPrimario,
                HeightRequest = 1
            };

            stackBotones = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(LayoutTools._w(0), 0, LayoutTools._w(0), 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Margin = 0
            };

            contenedorHorizontalDireccion = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(LayoutTools._w(10), 0, LayoutTools._w(10), 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            // Holds every section in visual order, and it becomes the content of scrollGeneral.
            StackGeneral = new StackLayout()
            {
                Spacing = LayoutTools._h(15)
            };

            labelNumeral = new Label()
            {
                Text = "#",
                FontFamily = gb.regularFont,
                TextColor = gb.lightLabels,
                FontSize = gb.font_12,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            
            labelLinea = new Label()
            {
                Text = "-",
                FontFamily = gb.regularFont,
                TextColor = gb.lightLabels,
                FontSize = gb.font_12,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };

            contenedorEditor = new StackLayout()
            {
                WidthRequest = LayoutTools._w(315),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Padding = 0,
                Margin = 0
            };

            contenedorEditorPeticionEspecial = new StackLayout()
            {
                WidthRequest = LayoutTools._w(315),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Padding = 0,
                Margin = 0
            };

            // Free-text address details, capped at 255 characters and prefilled from the profile.
            editorEspecificacion = new MyEditor()
            {
                Text = "",
                Placeholder = "(opcional)",
                FontFamily = gb.regularFont,
                FontSize = gb.font_12,
                Keyboard = Keyboard.Chat,
                IsSpellCheckEnabled = false,
                IsTextPredictionEnabled = false,
                MaxLength = 255,
                AutoSize = EditorAutoSizeOption.TextChanges,
                HeightRequest = LayoutTools._h(50)
            };

            labelEditor = new Label()
            {
                Text = "Barrio,Bloque,apto,etc",
                FontFamily = gb.boldFont,
                TextColor = gb.lightLabels,
                FontSize = gb.font_12,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            // Optional request for the service, sent as the comment. It is also capped at 255
            // characters.
            editorPeticionEspecial = new MyEditor()
            {
                Text = "",
                Placeholder = "(opcional)",
                FontFamily = gb.regularFont,
                FontSize = gb.font_12,
                Keyboard = Keyboard.Chat,
                IsSpellCheckEnabled = false,
                IsTextPredictionEnabled = false,
                MaxLength = 255,
                AutoSize = EditorAutoSizeOption.TextChanges,
                HeightRequest = LayoutTools._h(50)
            };

            labelEditorPeticionEspecial = new Label()
            {
                Text = "¿Alguna recomendación pasa su servicio?",
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                TextColor = gb.lightLabels,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            labelTituloFecha = new Label()
            {
                Text = "¿Cuándo quieres el servicio?",
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                TextColor = gb.lightLabels,
                HorizontalTextAlignment = TextAlignment.Center
            };

            labelDireccion = new Label()
            {
                Text = "Dirección",
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                TextColor = gb.lightLabels,
                HorizontalTextAlignment = TextAlignment.Center
            };

            labelTelefono = new Label()
            {
                Text = "Teléfono",
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                TextColor = gb.lightLabels,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // Filled only by RecalculoDeValorTotal, with either the first service's surcharge or
            // zero.
            textoEntryPorHorario = new TextoEntry();
            textoEntryPorHorario.entry.Placeholder = "$0";
            textoEntryPorHorario.entry.Keyboard = Keyboard.Numeric;
            textoEntryPorHorario.Margin = 0;
            textoEntryPorHorario.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            textoEntryPorHorario.WidthRequest = LayoutTools._w(176);
            textoEntryPorHorario.HorizontalOptions = LayoutOptions.StartAndExpand;
            textoEntryPorHorario.entry.HorizontalTextAlignment = TextAlignment.Center;
            textoEntryPorHorario.labelControl.Text = "Recargo por horario";
            textoEntryPorHorario.entry.IsReadOnly = true;

            textoEntryValorBono = new TextoEntry();
            textoEntryValorBono.entry.Placeholder = "$0";
            // Set before the TextChanged handlers are attached, so the text is formatted here
            // directly.
            textoEntryValorBono.entry.Text = gb.ParsearDinero(valorBonoGlobal);
            textoEntryValorBono.entry.Keyboard = Keyboard.Numeric;
            textoEntryValorBono.Margin = 0;
            textoEntryValorBono.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            textoEntryValorBono.WidthRequest = LayoutTools._w(176);
            textoEntryValorBono.HorizontalOptions = LayoutOptions.StartAndExpand;
            textoEntryValorBono.entry.HorizontalTextAlignment = TextAlignment.Center;
            textoEntryValorBono.labelControl.Text = "Valor bono";
            textoEntryValorBono.entry.IsReadOnly = true;

            textoEntryValorSubTotal = new TextoEntry();
            textoEntryValorSubTotal.entry.Placeholder = "$0";
            textoEntryValorSubTotal.entry.Keyboard = Keyboard.Numeric;
            textoEntryValorSubTotal.Margin = 0;
            textoEntryValorSubTotal.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            textoEntryValorSubTotal.WidthRequest = LayoutTools._w(176);
            textoEntryValorSubTotal.HorizontalOptions = LayoutOptions.StartAndExpand;
            textoEntryValorSubTotal.entry.HorizontalTextAlignment = TextAlignment.Center;
            textoEntryValorSubTotal.labelControl.Text = "Subtotal";
            textoEntryValorSubTotal.entry.IsReadOnly = true;

            textoEntryValorTotal = new TextoEntry();
            textoEntryValorTotal.entry.Placeholder = "$0";
            textoEntryValorTotal.entry.Keyboard = Keyboard.Numeric;
            textoEntryValorTotal.Margin = 0;
            textoEntryValorTotal.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            textoEntryValorTotal.WidthRequest = LayoutTools._w(176);
            textoEntryValorTotal.HorizontalOptions = LayoutOptions.StartAndExpand;
            textoEntryValorTotal.entry.HorizontalTextAlignment = TextAlignment.Center;
            textoEntryValorTotal.labelControl.Text = "Valor a pagar";
            textoEntryValorTotal.labelControl.FontFamily = gb.boldFont;
            textoEntryValorTotal.entry.IsReadOnly = true;

            fechaAgendamiento = new DatepickerIxranix();
            fechaAgendamiento.datepicker.FontSize = gb.font_14;
            fechaAgendamiento.iconoText.Source = Imagenes.Icono_Calendario;
            fechaAgendamiento.boxPicker.WidthRequest = LayoutTools._w(140);
            // With the inner picker input-transparent, a tap falls through to the container that
            // carries tapPicker, and the native date dialog never opens.
            fechaAgendamiento.datepicker.InputTransparent = true;
            fechaAgendamiento.GestureRecognizers.Add(tapPicker);

            pickerHora = new TimePikerIxranix();
            pickerHora.picker.FontSize = gb.font_14;
            pickerHora.iconoText.Source = Imagenes.IconoSelector;
            pickerHora.WidthRequest = LayoutTools._w(135);
            pickerHora.HeightRequest = LayoutTools._h(27);
            pickerHora.boxPicker.WidthRequest = LayoutTools._w(140);
            // As with the date picker, the time is set only from the slot list, and choosing a
            // slot recalculates the surcharge.
            pickerHora.picker.InputTransparent = true;
            pickerHora.GestureRecognizers.Add(tapPicker);

            // Last part of the address, shown after the dash label.
            entryNumero = new EntryBarber();
            entryNumero.entry.Placeholder = "11";
            entryNumero.entry.Keyboard = Keyboard.Numeric;
            entryNumero.Margin = 0;
            entryNumero.Padding =  new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            entryNumero.WidthRequest = LayoutTools._w(48);
            entryNumero.entry.HorizontalTextAlignment = TextAlignment.Center;

            // Street-type selector. CargarCalles fills its items, and CargarPerfilParaAgendamiento
            // may preselect one.
            pickerVia = new PikerIxranix(false);
            pickerVia.picker.Title = "Calle";
            pickerVia.picker.TitleColor = gb.lightPlaceholders;
            pickerVia.Margin = 0;
            pickerVia.Padding = new Thickness(LayoutTools._w(0), 0, LayoutTools._w(0), 0);
            pickerVia.WidthRequest = LayoutTools._w(52);
            pickerVia.boxPicker.WidthRequest = LayoutTools._w(52);

            entryViaPrincipal = new EntryBarber();
            entryViaPrincipal.entry.Placeholder = "00B";
            entryViaPrincipal.entry.PlaceholderColor = gb.lightPlaceholders;
            entryViaPrincipal.entry.Keyboard = Keyboard.Text;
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

            // Contact phone, required by the confirm check and prefilled from the profile.
            entryContacto = new EntryBarber();
            entryContacto.entry.Placeholder = "Teléfono de contácto";
            entryContacto.entry.ReturnType = ReturnType.Done;
            entryContacto.entry.Keyboard = Keyboard.Telephone;
            entryContacto.HorizontalOptions = LayoutOptions.CenterAndExpand;
            entryContacto.entry.WidthRequest = LayoutTools._w(315);

            // Drawn filled while the card button is drawn outlined, and no handler is attached to
            // it. The booking is always sent with the same payment method value.
            botonEfectivo = new Button()
            {
                Text = "Efectivo",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                BackgroundColor = gb.colorPrimario,
                WidthRequest = LayoutTools._w(100),
                TextColor = gb.colorBlanco,
                CornerRadius = 2,
                BorderWidth = 1,
                BorderColor = gb.colorPrimario
            };

            // Tapping it only shows a notice; the payment method sent does not change.
            botonTarjeta = new Button()
            {
                Text = "Tarjeta",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                BackgroundColor = gb.colorBlanco,
                WidthRequest = LayoutTools._w(100),
                TextColor = gb.colorPrimario,
                CornerRadius = 2,
                BorderWidth = 1,
                BorderColor = gb.colorPrimario
            };

            // Its inner tapButton starts TapButton_Tapped.
            botonConfirmar = new BotonIxraNix(true);
            botonConfirmar.botonIxraNix.WidthRequest = LayoutTools._w(138);
            botonConfirmar.botonIxraNix.HeightRequest = LayoutTools._h(60);
            botonConfirmar.labelBoton.WidthRequest = LayoutTools._w(138);
            botonConfirmar.labelBoton.HeightRequest = LayoutTools._h(60);
            botonConfirmar.HorizontalOptions = LayoutOptions.CenterAndExpand;
            botonConfirmar.labelBoton.Text = "Confirmar";

            scrollGeneral = new ScrollView()
            {
                Content = StackGeneral
            };
        }

        /// <summary>
        /// Builds the visual tree. The slot popup, the loading overlay and the completion popup are
        /// added after the scroll view so that they cover it when visible.
        /// </summary>
        void AgregarVistas()
        {
            contenedorHorizontal.Children.Add(fechaAgendamiento);
            contenedorHorizontal.Children.Add(pickerHora);

            stackFechaAgendamiento.Children.Add(labelTituloFecha);
            stackFechaAgendamiento.Children.Add(contenedorHorizontal);

            contenedorHorizontalDireccion.Children.Add(pickerVia);
            contenedorHorizontalDireccion.Children.Add(entryViaPrincipal);
            contenedorHorizontalDireccion.Children.Add(labelNumeral);
            contenedorHorizontalDireccion.Children.Add(entryViaSecundaria);
            contenedorHorizontalDireccion.Children.Add(labelLinea);
            contenedorHorizontalDireccion.Children.Add(entryNumero);

            stackDireccion.Children.Add(labelDireccion);
            stackDireccion.Children.Add(contenedorHorizontalDireccion);

            contenedorEditor.Children.Add(labelEditor);
            contenedorEditor.Children.Add(editorEspecificacion);

            contenedorEditorPeticionEspecial.Children.Add(labelEditorPeticionEspecial);
            contenedorEditorPeticionEspecial.Children.Add(editorPeticionEspecial);

            stackBotones.Children.Add(botonEfectivo);
            stackBotones.Children.Add(botonTarjeta);

            stackTelefono.Children.Add(labelTelefono);
            stackTelefono.Children.Add(entryContacto);

            contenedorPagoSeccionUno.Children.Add(textoEntryPorHorario);
            contenedorPagoSeccionUno.Children.Add(textoEntryValorBono);
            contenedorPagoSeccionDos.Children.Add(textoEntryValorSubTotal);
            contenedorPagoSeccionDos.Children.Add(textoEntryValorTotal);

            // Order here is the top-to-bottom order on screen: date, address, details, phone,
            // request, divider, payment buttons, the two rows of amounts, then confirm.
            StackGeneral.Children.Add(stackFechaAgendamiento);
            StackGeneral.Children.Add(stackDireccion);
            StackGeneral.Children.Add(contenedorEditor);
            StackGeneral.Children.Add(stackTelefono);
            StackGeneral.Children.Add(entryContacto);
            StackGeneral.Children.Add(contenedorEditorPeticionEspecial);
            StackGeneral.Children.Add(boxEntryPagos);
            StackGeneral.Children.Add(stackBotones);
            StackGeneral.Children.Add(contenedorPagoSeccionUno);
            StackGeneral.Children.Add(contenedorPagoSeccionDos);
            StackGeneral.Children.Add(botonConfirmar);

            // Each of the four constraint sets used here places the child at the origin with the
            // parent's full width and height.
            vistaGeneral.Children.Add(
                scrollGeneral,
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return 0;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return 0;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Width;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Height;
            }));

            vistaGeneral.Children.Add(
                popUpAgendamientos,
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return 0;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return 0;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Width;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Height;
            }));

            vistaGeneral.Children.Add(
                loading,
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return 0;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return 0;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Width;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Height;
            }));

			vistaGeneral.Children.Add(
                popUpFinalizacionAgendamiento,
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return 0;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return 0;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Width;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Height;
            }));

            this.Content = vistaGeneral;
        }

        /// <summary>
        /// Called last in the constructor, because it subscribes to controls that CrearVistas
        /// creates.
        /// </summary>
        void AgregarEventosControles()
        {
            //Si cambia el valor, parsearlo en el entry
            textoEntryValorSubTotal.entry.TextChanged += Entry_TextChanged;
            textoEntryValorTotal.entry.TextChanged += Entry_TextChanged;
            textoEntryValorBono.entry.TextChanged += Entry_TextChanged;
            textoEntryPorHorario.entry.TextChanged += Entry_TextChanged;
            botonConfirmar.tapButton.Tapped += TapButton_Tapped;
            // Typing a time is blocked, so this mainly covers focus changes on platforms that
            // raise them.
            pickerHora.picker.Unfocused += Picker_Unfocused;
            botonTarjeta.Clicked += BotonTarjeta_Clicked;
            tapPicker.Tapped += TapPicker_Tapped;
            popUpAgendamientos.botonProfesional.Clicked += BotonCerrar_Clicked;
            popUpAgendamientos.listView.ItemTapped += ListView_ItemTapped;
        }

        /// <summary>
        /// Applies a tapped slot. Its fecha and hora strings are parsed with DateTime.Parse and
        /// TimeSpan.Parse, so a format either method can't read throws. The popup is then faded out
        /// and hidden, and the list is scrolled back to its first row so the next opening starts at
        /// the top.
        /// </summary>
        private async void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is DatosHorarios)
            {
                DatosHorarios selectedItem = e.Item as DatosHorarios;
                fechaAgendamiento.datepicker.Date = DateTime.Parse(selectedItem.fecha);
                // For example, hora "23:00" gives Time.Hours 23, so the night surcharge applies in
                // the recalculation below.
                pickerHora.picker.Time = TimeSpan.Parse(selectedItem.hora);
                // The picker is set in code and never loses focus, so the total that depends on
                // the hour is recomputed here.
                RecalculoDeValorTotal();

                // The fade is awaited before hiding, so that the animation is visible.
                await popUpAgendamientos.FadeTo(0, 200, Easing.CubicInOut);
                popUpAgendamientos.IsVisible = false;
                if (popUpAgendamientos.listaHorarios.Count != 0)
                {
                    popUpAgendamientos.listView.ScrollTo(popUpAgendamientos.listaHorarios[0], ScrollToPosition.Start, false);
                }
                // Restores the bar that TapPicker_Tapped hides on Android. The call is harmless
                // where the bar was never hidden.
                NavigationPage.SetHasNavigationBar(this, true);
            }
        }

        /// <summary>
        /// Shows the loading overlay, then asks the API for the professional's free slots. A null
        /// result or a missing slot list ends early with the overlay hidden. Code 202 fills and
        /// opens the popup, 406 ends the session, and any other code only hides the overlay at the
        /// end.
        /// </summary>
        private async void TapPicker_Tapped(object sender, EventArgs e)
        {
            gb.CargandoGeneral(loading, true, this, true);

            Tuple<Horarios, Response> datos = await APIServices.TraerHorariosDisponiblesProfesionales(idEstilistaGlobal);

            if (datos == null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                return;
            }

            switch (datos.Item2.codigoRespuesta)
            {
                case "202":

                    if (datos.Item1.datos_horarios == null)
                    {
                        gb.CargandoGeneral(loading, false, this, true);
                        return;
                    }

                    // The list is cleared before refilling, so repeated taps don't pile up
                    // duplicate slots.
                    popUpAgendamientos.listaHorarios.Clear();

                    foreach (DatosHorarios datosHorarios in datos.Item1.datos_horarios)
                    {
                        popUpAgendamientos.listaHorarios.Add(datosHorarios);
                    }

                    // An empty list shows the noDatos view in place of the list.
                    if (datos.Item1.datos_horarios.Count == 0)
                    {
                        popUpAgendamientos.listView.IsVisible = false;
                        popUpAgendamientos.noDatos.IsVisible = true;
                    }
                    else
                    {
                        popUpAgendamientos.noDatos.IsVisible = false;
                        popUpAgendamientos.listView.IsVisible = true;
                    }

                    // The navigation bar is hidden only on Android; every close path shows it
                    // again on all platforms.
                    if (Device.RuntimePlatform == "Android")
                    {
                        NavigationPage.SetHasNavigationBar(this, false);
                    }

                    // The popup is made visible first, so that the fade to full opacity over 280
                    // ms can be seen.
                    popUpAgendamientos.IsVisible = true;

                    await popUpAgendamientos.FadeTo(1, 280, Easing.CubicInOut);

                    break;

                // Code 406 is treated as an ended session. After login is pushed, the pages
                // below it are removed from the stack so that Back can't return to them.
                case "406":
                    // The server's message is shown before the session is deleted and the login
                    // page is pushed.
                    await DisplayAlert("Notificación", datos.Item2.mensaje, "Aceptar");

                    Storage.deleteSession();
                    await Navigation.PushAsync(new Login());
                    await gb.RemoveNavegationPages(Navigation, null);
                    break;
            }

            gb.CargandoGeneral(loading, false, this, false);
        }

        /// <summary>
        /// Closes the slot popup with the same steps as choosing a slot, but leaves the date, the
        /// time and the totals as they were.
        /// </summary>
        private async void BotonCerrar_Clicked(object sender, EventArgs e)
        {
            await popUpAgendamientos.FadeTo(0, 200, Easing.CubicInOut);
            popUpAgendamientos.IsVisible = false;
            if (popUpAgendamientos.listaHorarios.Count != 0)
            {
                popUpAgendamientos.listView.ScrollTo(popUpAgendamientos.listaHorarios[0], ScrollToPosition.Start, false);
            }
            NavigationPage.SetHasNavigationBar(this, true);
        }

        private async void BotonTarjeta_Clicked(object sender, EventArgs e)
        {
            await DisplayAlert("Recuerda", "Muy pronto podrás pagar por este medio de pago, por ahora no está disponible.", "Aceptar");
        }

        /// <summary>
        /// Recomputes the total whenever the time picker loses focus.
        /// </summary>
        private void Picker_Unfocused(object sender, FocusEventArgs e)
        {
            RecalculoDeValorTotal();
        }

        /// <summary>
        /// Computes the surcharge and the total from the picked hour. The night window is any hour
        /// of 22 or more, or of 5 or less, which means 22:00 through 05:59. For example, with a
        /// subtotal of 50000, a surcharge of 5000 and a bonus of 10000, 23:00 gives 50000 + 5000 -
        /// 10000 = 45000, while 14:00 gives a surcharge of 0 and a total of 50000 - 10000 = 40000.
        /// The amounts are parsed with int.Parse, so every unformatted value must be an integer.
        /// </summary>
        void RecalculoDeValorTotal()
        {
            if (pickerHora.picker.Time.Hours >= 22 || pickerHora.picker.Time.Hours <= 5)
            {
                // The surcharge comes from the first service only, and it is "0" when the list is
                // empty.
                textoEntryPorHorario.entry.Text = gb.ParsearDinero(listaServiciosGlobal.Count != 0 ? listaServiciosGlobal[0].recargo_horario : "0");

                // The total is built in two writes: subtotal plus surcharge, then that text is
                // read back and the bonus is subtracted.
                textoEntryValorTotal.entry.Text = gb.ParsearDinero((int.Parse(gb.UnParsearDinero(textoEntryValorSubTotal.entry.Text)) + int.Parse(gb.UnParsearDinero(textoEntryPorHorario.entry.Text))).ToString());
                textoEntryValorTotal.entry.Text = gb.ParsearDinero((int.Parse(gb.UnParsearDinero(textoEntryValorTotal.entry.Text)) - int.Parse(gb.UnParsearDinero(textoEntryValorBono.entry.Text))).ToString());
            }
            else
            {
                // Written raw; Entry_TextChanged formats it.
                textoEntryPorHorario.entry.Text = "0";
                // The already formatted subtotal is copied as the base before the bonus is
                // subtracted.
                textoEntryValorTotal.entry.Text = textoEntryValorSubTotal.entry.Text;
                textoEntryValorTotal.entry.Text = gb.ParsearDinero((int.Parse(gb.UnParsearDinero(textoEntryValorTotal.entry.Text)) - int.Parse(gb.UnParsearDinero(textoEntryValorBono.entry.Text))).ToString());
            }
        }

        /// <summary>
        /// While the completion popup is visible, returning true swallows the hardware Back press,
        /// so the user can only leave through its Aceptar button.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
			if (popUpFinalizacionAgendamiento.IsVisible)
			{
				return true;
			}
            return base.OnBackButtonPressed();
        }

		/// <summary>
		/// Clears pages through gb.RemoveNavegationPages, pushes MisServicios and then removes this
		/// page, so Back from MisServicios does not come back to the finished form.
		/// </summary>
		private async void BotonAceptar_Clicked(object sender, EventArgs e)
		{
			await gb.RemoveNavegationPages(Navigation, this);

			await Navigation.PushAsync(new MisServicios());
            Navigation.RemovePage(this);
		}

		/// <summary>
		/// Starts the logo fade and both shrink animations together and waits for all of them. Only
		/// then are the navigation bar shown and the popup hidden.
		/// </summary>
		async Task AnimacionPopUpOut()
		{
			Task tareaUno = popUpFinalizacionAgendamiento.Icono_Logo_IxraNix.FadeTo(0, 50, Easing.Linear);
			Task animacionUno = popUpFinalizacionAgendamiento.boxViewContenedor.ScaleTo(0.7, 200, Easing.Linear);
			Task animacionDos = popUpFinalizacionAgendamiento.contenedorTextos.ScaleTo(0.7, 200, Easing.Linear);

			await tareaUno;
			await animacionUno;
			await animacionDos;

			NavigationPage.SetHasNavigationBar(this, true);
			popUpFinalizacionAgendamiento.IsVisible = false;
		}

		/// <summary>
		/// Hides the navigation bar and shows the popup before animating. The three animations run
		/// together; awaiting them in turn only waits for the longest one, which takes 300 ms.
		/// </summary>
		async Task AnimacionPopUpIn()
		{
			NavigationPage.SetHasNavigationBar(this, false);
			popUpFinalizacionAgendamiento.IsVisible = true;

			Task animacionUno = popUpFinalizacionAgendamiento.boxViewContenedor.ScaleTo(1, 300, Easing.BounceOut);
			Task animacionDos = popUpFinalizacionAgendamiento.contenedorTextos.ScaleTo(1, 300, Easing.BounceOut);
			Task animacionTres = popUpFinalizacionAgendamiento.Icono_Logo_IxraNix.FadeTo(1, 150, Easing.Linear);

			await animacionUno;
			await animacionDos;
			await animacionTres;
		}

        /// <summary>
        /// Validates in order: the date, then all four address parts, then the phone. The first
        /// failure shows an alert and stops. A date equal to today passes the check. After that it
        /// gathers the request values, shows the overlay and calls the save API.
        /// </summary>
        async void TapButton_Tapped(object sender, EventArgs e)
        {
            if (fechaAgendamiento.datepicker.Date < DateTime.Today)
            {
                await DisplayAlert("Notificación", "Debes seleccionar el agendamiento de tu servicio", "Aceptar");
                return;
            }

            if (pickerVia.picker.SelectedItem == null || string.IsNullOrEmpty(entryViaPrincipal.entry.Text) || string.IsNullOrEmpty(entryViaSecundaria.entry.Text) || string.IsNullOrEmpty(entryNumero.entry.Text))
            {
                await DisplayAlert("Notificación", "Debes colocar la dirección completa", "Aceptar");
                return;
            }

            if (string.IsNullOrEmpty(entryContacto.entry.Text))
            {
                await DisplayAlert("Notificación", "Debes colocar un teléfono de contácto", "Aceptar");
                return;
            }

            string cliente = App.usuario.ID;
            string estilista = idEstilistaGlobal;
            // Services with cantidad "0" are dropped. The comparison is on the string, so only the
            // exact text "0" is excluded.
            List<ServiciosData> servicios = listaServiciosGlobal.Where(elemento => !elemento.cantidad.Equals("0")).ToList();
            // Amounts are sent unformatted, as the gb.UnParsearDinero result of each field.
            string subtotal = gb.UnParsearDinero(textoEntryValorSubTotal.entry.Text);
            string total = gb.UnParsearDinero(textoEntryValorTotal.entry.Text);
            string barberos_bonos_id = idBarberoBonoGlobal.Equals("0") ? string.Empty : idBarberoBonoGlobal;
            string bono = valorBonoGlobal.Equals("0") ? string.Empty : valorBonoGlobal;
            // The request date always uses the fixed yyyy-MM-dd pattern. The display copy uses the
            // es-CO culture with the full month name, as in "d MMMM yyyy".
            string fechaServicioSolicitadoTomar = fechaAgendamiento.datepicker.Date.ToString("yyyy-MM-dd");
            string fechaServicioMostrar = fechaAgendamiento.datepicker.Date.ToString("d MMMM yyyy", CultureInfo.CreateSpecificCulture("es-CO"));
            // TimeSpan.ToString() gives the hh:mm:ss form; for example, 22:30 becomes "22:30:00".
            var hora = pickerHora.picker.Time.ToString();
            // The chosen street name is mapped back to its id. If no street type matches, or
            // nothing is selected, an empty string is sent.
            string tipoDeVia = calles.FirstOrDefault(elemento => elemento.nombre.Equals(pickerVia.picker.SelectedItem)) == null ? string.Empty : calles.FirstOrDefault(elemento => elemento.nombre.Equals(pickerVia.picker.SelectedItem)).id;
            string via_principal = entryViaPrincipal.entry.Text;
            string via_secundaria = entryViaSecundaria.entry.Text;
            string numero = entryNumero.entry.Text;
            string direccion_texto = editorEspecificacion.Text;
            string telefono = entryContacto.entry.Text;
            string comentario = editorPeticionEspecial.Text;
            // The payment value is fixed, whatever button was tapped.
            string metodo_pago =  "1";
            string recargo_horario = gb.UnParsearDinero(textoEntryPorHorario.entry.Text);
            isLoading = true;
            gb.CargandoGeneral(loading, true, this, true);
            Tuple<DatosAgendamientos, Response> datos = await APIServices.GuardarAgendamiento(cliente, estilista, recargo_horario, servicios, total, barberos_bonos_id, bono, fechaServicioSolicitadoTomar, hora, tipoDeVia, via_principal, via_secundaria, numero, direccion_texto, telefono, comentario, metodo_pago, subtotal);

            // A null result hides the overlay and stops without any message from this method.
            if (datos == null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                isLoading = false;
                return;
            }

            switch (datos.Item2.codigoRespuesta)
            {
                // Fills the completion popup. The hour, duration and code come from the server
                // response, while the name, date and total are local values. Each line is followed
                // by two blank lines for spacing.
                case "202":
                    popUpFinalizacionAgendamiento.solicitudCargoDeDetalle.Text = (App.usuario.NOMBRE_COMPLETO + Environment.NewLine + Environment.NewLine);
                    popUpFinalizacionAgendamiento.fechaServicioDetalle.Text = fechaServicioMostrar + Environment.NewLine + Environment.NewLine;
                    popUpFinalizacionAgendamiento.horaDetalle.Text = datos.Item1.datos_servicio.hora + Environment.NewLine + Environment.NewLine;
                    popUpFinalizacionAgendamiento.duracionServicioDetalle.Text = datos.Item1.datos_servicio.duracion + Environment.NewLine + Environment.NewLine;
                    popUpFinalizacionAgendamiento.valorPagarDetalle.Text = "$" + gb.ParsearDinero(total) + Environment.NewLine + Environment.NewLine;
                    popUpFinalizacionAgendamiento.codigoServicioDetalle.Text = datos.Item1.datos_servicio.codigo + Environment.NewLine + Environment.NewLine;
                    // The popup animation finishes before the overlay is hidden below.
                    await AnimacionPopUpIn();
                    break;

                // Shows the server's message. The form stays as it is so the user can change it
                // and try again.
                case "402":
                    await DisplayAlert("Notificación", datos.Item2.mensaje, "Aceptar");
                    break;
            }


            // Reached after every code, including ones not handled above, so the overlay never
            // stays up after a response.
            isLoading = false;
            gb.CargandoGeneral(loading, false, this, true);
        }

        /// <summary>
        /// Reformats every money field as it changes. The sender must be a MyEntry, or the cast
        /// throws. Setting Text here raises TextChanged again, and the nesting stops only once
        /// gb.ParsearDinero returns the text it was given, because an unchanged value raises no new
        /// event.
        /// </summary>
        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((MyEntry)sender).Text = gb.ParsearDinero(e.NewTextValue);
        }

        private async void ListViewBonos_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Clears the selection as soon as it is made, so no row stays highlighted.
        /// </summary>
        private void ListViewBonos_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Awaits CargarCalles first, because the profile's street-type id can only be matched to a
        /// name once calles is filled. It then sets the subtotal, prefills the form and recomputes
        /// the total. It runs on each appearance, so coming back to the page overwrites any edited
        /// address and phone with the profile values.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            await CargarCalles();

            // The subtotal must be set before RecalculoDeValorTotal, which adds to it and
            // subtracts from it.
            textoEntryValorSubTotal.entry.Text = gb.ParsearDinero(valorFinalizadoGlobal);
            CargarPerfilParaAgendamiento();
            RecalculoDeValorTotal();
        }

        /// <summary>
        /// Copies the saved address and phone from App.usuario into the form. The street type is
        /// preselected only when its id is non-empty and not "0". An id missing from calles sets
        /// the selection to null.
        /// </summary>
        void CargarPerfilParaAgendamiento()
        {
            if (!string.IsNullOrEmpty(App.usuario.DIRECCION_TIPOVIA_ID) && !App.usuario.DIRECCION_TIPOVIA_ID.Equals("0"))
            {
                pickerVia.picker.SelectedItem = calles.FirstOrDefault(elemento => elemento.id == App.usuario.DIRECCION_TIPOVIA_ID)?.nombre;
            }
            entryViaPrincipal.entry.Text = App.usuario.DIR_VIAPRINCIPAL;
            entryViaSecundaria.entry.Text = App.usuario.DIR_VIASECUNDARIA;
            entryNumero.entry.Text = App.usuario.DIR_NUMERO;
            editorEspecificacion.Text = App.usuario.DIR_ESPECIFICACION;
            entryContacto.entry.Text = App.usuario.TELEFONO_PRINCIPAL;
        }

        /// <summary>
        /// Loads the street types. A null result hides the overlay and returns. Code 202 replaces
        /// both calles and the picker items, 900 is only written to the console, and any other code
        /// leaves the previous lists unchanged.
        /// </summary>
        async Task CargarCalles()
        {
            Tuple<List<TiposCalles>, Response> datos = await APIServices.TraerTipoVias("tipovia");

            if (datos == null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                return;
            }

            switch (datos.Item2.codigoRespuesta)
            {
                case "202":

                    calles.Clear();
                    pickerVia.picker.Items.Clear();

                    foreach (TiposCalles itemTipoVia in datos.Item1)
                    {
                        calles.Add(itemTipoVia);
                        // Both the calles collection and the picker items are cleared first, so a
                        // reload does not repeat the names in the picker list.
                        pickerVia.picker.Items.Add(itemTipoVia.nombre);
                    }
                    break;

                case "900":
                    Console.WriteLine("Error del servidor: " + datos.Item2.mensaje);
                    break;
            }
        }
    }
}
