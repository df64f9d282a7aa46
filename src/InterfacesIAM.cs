/*
 * Three pop-up overlays are built entirely in code as RelativeLayout subclasses: a
 * schedule-availability card, a sliding password-change panel and a generic message card. Each
 * starts hidden and places its children with proportional constraints or LayoutTools helpers. The
 * availability and message pop-ups expose their views as public fields, so the owning page fills
 * in texts, items and visibility. The password pop-up keeps its views private and runs its own
 * slide-in and slide-out animations. Its submit and close handlers act only when its grandparent
 * is an Ajustes page, whose dialogs and loading view they use.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GardeRel
{
    /// <summary>
    /// A translucent backdrop with a rounded white card holding a title, a short description, an
    /// empty-state label, the schedule list and a button row. It starts invisible and fully
    /// transparent, so the owner must set both IsVisible and Opacity to show it.
    /// </summary>
    public class PopUpDisponibilidadAgendamiento : RelativeLayout
    {
        public RBoxView boxViewContenedor, separador;
        public StackLayout contenedorGeneral, stackBotones;
        public Label labelTituloPopUp, descripcionCorta, noDatos;


        public Button botonCerrar, botonProfesional;


        /// <summary>
        /// The list view uses this same instance as its ItemsSource, so adding or removing items
        /// updates the rows without reassigning the source.
        /// </summary>
        public ObservableCollection<DatosHorarios> listaHorarios = new ObservableCollection<DatosHorarios>();
        public ListView listView;


        public PopUpDisponibilidadAgendamiento()
        {
            BackgroundColor = gb.lightLabels.MultiplyAlpha(0.7);

            contenedorGeneral = new StackLayout() { BackgroundColor = Color.Transparent };
            stackBotones = new StackLayout() { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.CenterAndExpand };

            separador = new RBoxView() { HeightRequest = 1, BackgroundColor = gb.colorPrimario };
            boxViewContenedor = new RBoxView() { BackgroundColor = gb.colorBlanco, BorderRadius = 15 };

            IsVisible = false;
            Opacity = 0;

            labelTituloPopUp = new Label()
            {
                
                FontFamily = gb.boldFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_18,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = gb.lineHeight
            };

            // Starts hidden, and nothing in this class shows it.
            noDatos = new Label()
            {
                Text = "Actualmente no hay horarios para este profesional",
                FontFamily = gb.boldFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_18,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineHeight = gb.lineHeight,
                IsVisible = false
            };


            descripcionCorta = new Label()
            {
                
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = gb.colorNegro,
            };

            botonCerrar = new Button()
            {
                Text = "Cerrar",
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                BackgroundColor = gb.colorPrimario,
                CornerRadius = 8,
                TextColor = gb.colorBlanco,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End,
            };

            botonProfesional = new Button()
            {
                Text = "Continuar",
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                BackgroundColor = gb.colorPrimario,
                CornerRadius = 8,
                TextColor = gb.colorBlanco,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End,
            };

            // Only iOS gets a fixed button size; on other platforms the buttons keep their default
            // measured size.
            if (Device.RuntimePlatform == "iOS")
            {
                botonCerrar.WidthRequest = LayoutTools._w(110);
                botonCerrar.HeightRequest = LayoutTools._h(34);

                botonProfesional.WidthRequest = LayoutTools._w(110);
                botonProfesional.HeightRequest = LayoutTools._h(34);
            }

            stackBotones.Children.Add(botonProfesional);


            // Each row is built from EstiloCeldaDisponibilidad. Row separators are turned off, so
            // SeparatorColor has no visible effect while SeparatorVisibility is None.
            listView = new ListView
            {
                ItemsSource = listaHorarios,
                ItemTemplate = new DataTemplate(typeof(EstiloCeldaDisponibilidad)),
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = Color.Transparent,
                Footer = "",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SeparatorColor = gb.colorPrimario
            };

            listView.ItemSelected += Listas_ItemSelected;

            contenedorGeneral.Children.Add(labelTituloPopUp);            
            contenedorGeneral.Children.Add(descripcionCorta);
            contenedorGeneral.Children.Add(noDatos);
            contenedorGeneral.Children.Add(listView);
            contenedorGeneral.Children.Add(stackBotones);



            // The card takes 5% margins left and right (0.05 + 0.9 = 0.95) and 9.5% top and bottom
            // (0.095 + 0.81 = 0.905), so it stays centred at any parent size.
            Children.Add(boxViewContenedor,
                Constraint.RelativeToParent((p) =>
                {
                    return p.Width * 0.05;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return p.Height * 0.095;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return p.Width * 0.9;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return p.Height * 0.81;
                }));

            // The content sits inside the card with an even inset: 0.114 − 0.05 = 0.064 of the
            // width on each side, and 0.137 − 0.095 = 0.042 of the height at the top and bottom
            // (0.905 − 0.863).
            Children.Add(contenedorGeneral,
                Constraint.RelativeToParent((p) =>
                {
                    return p.Width * 0.114;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return p.Height * 0.137;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return p.Width * 0.772;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return p.Height * 0.726;
                }));
        }


        /// <summary>
        /// Clearing the selection removes the row highlight and lets the same row be tapped again.
        /// Setting it to null raises ItemSelected once more with a null item, which just clears it
        /// again.
        /// </summary>
        private void Listas_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Desmarcamos el objeto seleccionado
            ((ListView)sender).SelectedItem = null;
        }
    }

    /// <summary>
    /// A password-change panel that drops in from above the screen over a tinted backdrop, with
    /// three password entries, a submit button and a close icon.
    /// </summary>
    public class PopUpEspecialPassword : RelativeLayout
    {
        private RBoxView boxContenedor;
        private StackLayout contenedorEntries;
        private Image icono_cerrar;

        EntryBarber entryPasswordActual;
        EntryBarber entryPasswordNuevo;
        EntryBarber entryPasswordConfirmacion;

        TapGestureRecognizer tapClose;
        /// <summary>
        /// animationActive blocks overlapping slide animations and submits during them. clicks
        /// blocks a second submit while one is still awaiting dialogs or the request, so every exit
        /// path of TapButton_Tapped must reset it.
        /// </summary>
        bool animationActive = false;
        bool clicks = false;

        BotonIxraNix botonIxraNix;

        /// <summary>
        /// CrearVistas must run first, because AgregarVistas adds the views it creates.
        /// </summary>
        public PopUpEspecialPassword()
        {
            CrearVistas();
            AgregarVistas();
        }

        private void CrearVistas()
        {            

            // The box, the entries and the close icon all start shifted up by half the screen
            // height. InChangePassword slides them to an offset of 0, and OutChangePassword sends
            // them back to the same offset.
            boxContenedor = new RBoxView
            {
                BackgroundColor = gb.colorBlanco,
                TranslationY = -(gb.screenHeight * 0.5)
            };

            contenedorEntries = new StackLayout
            {
                Spacing = LayoutTools._h(8),
                TranslationY = -(gb.screenHeight * 0.5)
            };

            tapClose = new TapGestureRecognizer();

            IsVisible = false;
            Opacity = 0;
            BackgroundColor = gb.colorPrimario.MultiplyAlpha(0.6);


            icono_cerrar = new Image
            {
                Source = Imagenes.cerrar_password,
                TranslationY = -(gb.screenHeight * 0.5)
            };
           

            // Return moves focus from the current entry to the new entry and then to the
            // confirmation. The confirmation uses Done and has no Completed handler, so submitting
            // still requires tapping the button.
            entryPasswordActual = new EntryBarber();
            entryPasswordActual.entry.Placeholder = "Contraseña actual";
            entryPasswordActual.entry.IsPassword = true;
            entryPasswordActual.entry.ReturnType = ReturnType.Next;
            entryPasswordActual.entry.Completed += Entry_Completed;

            entryPasswordNuevo = new EntryBarber();
            entryPasswordNuevo.entry.Placeholder = "Nueva contraseña";
            entryPasswordNuevo.entry.IsPassword = true;
            entryPasswordNuevo.entry.ReturnType = ReturnType.Next;
            entryPasswordNuevo.entry.Completed += Entry_Complete_New_Pass;

            entryPasswordConfirmacion = new EntryBarber();
            entryPasswordConfirmacion.entry.Placeholder = "Confirmar contraseña";
            entryPasswordConfirmacion.entry.IsPassword = true;
            entryPasswordConfirmacion.entry.ReturnType = ReturnType.Done;

            botonIxraNix = new BotonIxraNix(true)
            {
                botonIxraNix =
                {
                    WidthRequest = LayoutTools._w(138),
                    HeightRequest = LayoutTools._h(60)
                },
                labelBoton =
                {
                    WidthRequest = LayoutTools._w(138),
                    HeightRequest = LayoutTools._h(60),
                    Text = "Cambiar"
                },
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, LayoutTools._h(5), 0, 0)
            };
            

            botonIxraNix.tapButton.Tapped += TapButton_Tapped;
            tapClose.Tapped += TapClose_Tapped;
            icono_cerrar.GestureRecognizers.Add(tapClose);

        }

        /// <summary>
        /// Validates the three fields in order, stopping at the first empty one or at a mismatch.
        /// Each stop shows an alert, focuses the offending entry and re-enables submitting. Only
        /// then does it send the change request.
        /// </summary>
        async void TapButton_Tapped(object sender, EventArgs e)
        {

            if (animationActive)
            {
                return;
            }            

            if (clicks == true)
            {
                return;
            }

            // The alerts and the loading view come from the Ajustes page two levels up. With any
            // other grandparent the tap is ignored, and clicks is never set.
            if (Parent.Parent is Ajustes == false)
            {
                return;
            }

            Ajustes paginaActual;

            paginaActual = this.Parent.Parent as Ajustes;

            

            // This is set before the first await, so taps that arrive while an alert or the
            // request is pending return early.
            clicks = true;

            var passwordActual = entryPasswordActual.entry.Text;
            var passwordNuevo = entryPasswordNuevo.entry.Text;
            var passwordConfirmacion = entryPasswordConfirmacion.entry.Text;

            if (string.IsNullOrEmpty(passwordActual))
            {
                await paginaActual.DisplayAlert("Notificación", "Por favor completa el campo contraseña actual", "Aceptar");
                entryPasswordActual.entry.Focus();
                clicks = false;
                return;
            }

            if (string.IsNullOrEmpty(passwordNuevo))
            {
                await paginaActual.DisplayAlert("Notificación", "Por favor completa el campo contraseña nueva", "Aceptar");
                entryPasswordNuevo.entry.Focus();
                clicks = false;
                return;
            }

            if (string.IsNullOrEmpty(passwordConfirmacion))
            {
                await paginaActual.DisplayAlert("Notificación", "Por favor completa el campo confirmación de la contraseña", "Aceptar");
                entryPasswordConfirmacion.entry.Focus();
                clicks = false;
                return;
            }

            // string.Equals is an ordinal, case-sensitive comparison, so "Abc" and "abc" are
            // rejected as not matching.
            if (passwordNuevo.Equals(passwordConfirmacion) == false)
            {
                await paginaActual.DisplayAlert("Notificación", "Las contraseña no coinciden, intenta de nuevo", "Aceptar");
                entryPasswordNuevo.entry.Focus();
                clicks = false;
                return;
            }

            // The same CargandoGeneral call is made with true here and with false on both exits
            // below, so every path after this line makes the closing call.
            gb.CargandoGeneral(paginaActual.loading, true, paginaActual, true);

            // The arguments go in this order: the signed-in user's CORREO, then the new password,
            // then the current password.
            var respuesta = await APIServices.CambioDePassword(App.usuario.CORREO, passwordNuevo, passwordActual);

            // A null response ends the attempt with no alert; only the closing CargandoGeneral
            // call is made and submitting is re-enabled.
            if (respuesta == null)
            {
                gb.CargandoGeneral(paginaActual.loading, false, paginaActual, true);
                clicks = false;
                return;
            }

            // "406" shows the server message under "Fallido". "206" shows it under "Exitoso" and
            // then closes the panel. "900" and any other code show nothing.
            switch (respuesta.Item2.codigoRespuesta)
            {
                case "406":
                    await paginaActual.DisplayAlert("Fallido", respuesta.Item2.mensaje, "Aceptar");
                    break;
                case "206":
                    await paginaActual.DisplayAlert("Exitoso", respuesta.Item2.mensaje, "Aceptar");
                    // Reuses the close handler with null arguments because it ignores them; it
                    // slides the panel out and clears the three fields.
                    TapClose_Tapped(null, null);
                    break;
                case "900":
                    break;
            }

            gb.CargandoGeneral(paginaActual.loading, false, paginaActual, true);
            clicks = false;



        }

        /// <summary>
        /// Acts only under an Ajustes grandparent. The fields are cleared after the slide-out
        /// finishes, so the panel reopens empty.
        /// </summary>
        async void TapClose_Tapped(object sender, EventArgs e)
        {
            if (Parent.Parent is Ajustes)
            {
                await OutChangePassword();

                    entryPasswordActual.entry.Text = string.Empty;
                    entryPasswordNuevo.entry.Text = string.Empty;
                    entryPasswordConfirmacion.entry.Text = string.Empty;


            }
        }

        private void Entry_Completed(object sender, EventArgs e)
        {
            entryPasswordNuevo.entry.Focus();
        }

        private void Entry_Complete_New_Pass(object sender, EventArgs e)
        {
            entryPasswordConfirmacion.entry.Focus();
        }



        /// <summary>
        /// Makes the layout visible and fades it in first, then slides the three views down
        /// together. If an animation is already running it does nothing.
        /// </summary>
        public async Task InChangePassword()
        {
            if (animationActive)
            {
                return;
            }

            animationActive = true;

            var time = 400u;

            IsVisible = true;

            await this.FadeTo(1, 200, Easing.Linear);

            // All three translations start before any is awaited, so they run at once. The entries
            // take 50 ms longer and settle just after the box.
            var viewPopUp = boxContenedor.TranslateTo(0, 0, time, Easing.CubicInOut);
            var viewContenedor = contenedorEntries.TranslateTo(0, 0, time + 50, Easing.CubicInOut);
            var viewCerrar = icono_cerrar.TranslateTo(0, 0, time, Easing.CubicInOut);


            await viewPopUp;
            await viewContenedor;
            await viewCerrar;

            animationActive = false;


        }

        /// <summary>
        /// Mirrors InChangePassword in reverse: the views slide up first, then the backdrop fades
        /// out. IsVisible is cleared only after the fade, so the layout stops taking touches once
        /// it is fully transparent.
        /// </summary>
        public async Task OutChangePassword()
        {
            if (animationActive)
            {
                return;
            }

            animationActive = true;

            var time = 400u;

            var viewPopUp = boxContenedor.TranslateTo(0, -(gb.screenHeight * 0.5), time, Easing.CubicInOut);
            var viewContenedor = contenedorEntries.TranslateTo(0, -(gb.screenHeight * 0.5), time + 50, Easing.CubicInOut);
            // The icon's move is awaited directly while the other two keep running. The awaits
            // below then wait for the slower entry stack (450 ms) and the box.
            await icono_cerrar.TranslateTo(0, -(gb.screenHeight * 0.5), time, Easing.CubicInOut);


            await viewContenedor;
            await viewPopUp;



            // Fading only after the slide keeps the backdrop visible while the panel leaves.
            await this.FadeTo(0, 200, Easing.Linear);
            IsVisible = false;

            animationActive = false;


        }

        private void AgregarVistas()
        {
            contenedorEntries.Children.Add(entryPasswordActual);
            contenedorEntries.Children.Add(entryPasswordNuevo);
            contenedorEntries.Children.Add(entryPasswordConfirmacion);
            contenedorEntries.Children.Add(botonIxraNix);

            // The white box spans the full width and the top 48% of the parent's height.
            Children.Add(boxContenedor,
                Constraint.RelativeToParent((p) =>
                {
                    return 0;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return 0;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return p.Width;
                }),

                Constraint.RelativeToParent((p) =>
                {
                    return p.Height * 0.48;
                })
                );

            // The entries' top uses 6% of the screen height, not of the parent. With a null height
            // constraint the stack keeps its own measured height, which grows with the entries and
            // the button.
            Children.Add(contenedorEntries,

                Constraint.RelativeToParent((p) =>
                {
                    return p.Width * 0.08;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return gb.screenHeight * 0.06;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return p.Width * 0.84;
                }),
                null
                );

            // The close icon is a square 6% of the screen height on each side. Its left edge is at
            // 84% of the width, and its top is at 37% of the screen height.
            Children.Add(icono_cerrar,

                Constraint.RelativeToParent((p) =>
                {
                    return p.Width * 0.84;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return gb.screenHeight * 0.37;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return gb.screenHeight * 0.06;
                }),
                Constraint.RelativeToParent((p) =>
                {
                    return gb.screenHeight * 0.06;
                })
                );
        }
    }

    /// <summary>
    /// A message card with a title, a separator, body text and one button, plus a logo placed over
    /// the card's top edge. The owner supplies all texts and the button action through the public
    /// fields.
    /// </summary>
    public class PopUpIxraNix : RelativeLayout
    {
        public RBoxView boxViewContenedor, separador;
        public StackLayout contenedorTextos;
        public Label labelTituloPopUp;
        public Label labelTextoPopUp;
        public Button botonAceptar;

        public Image Icono_Logo_IxraNix;

        public PopUpIxraNix()
        {           

            BackgroundColor = gb.lightLabels.MultiplyAlpha(0.7);


            // The text stack and the card both start at 70% scale, the logo at zero opacity and
            // the whole layout hidden.
            contenedorTextos = new StackLayout() { BackgroundColor = Color.Transparent, Scale = 0.7 };

            separador = new RBoxView() { HeightRequest = 1, BackgroundColor = gb.colorPrimario };


            Icono_Logo_IxraNix = new Image { Source = Imagenes.Icono_Logo_IxraNix, Opacity = 0 };


            boxViewContenedor = new RBoxView() { BackgroundColor = gb.colorBlanco, BorderRadius = 15, Scale = 0.7 };

            IsVisible = false;

            labelTituloPopUp = new Label()
            {               
                FontFamily = gb.boldFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_18,
                HorizontalTextAlignment = TextAlignment.Center
            };

            labelTextoPopUp = new Label()
            {                
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(LayoutTools._w(32), LayoutTools._h(30), 0, 0),
                WidthRequest = LayoutTools._w(292)
            };
            botonAceptar = new Button()
            {               
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                BackgroundColor = gb.colorPrimario,
                CornerRadius = 8,
                TextColor = gb.colorBlanco,
                WidthRequest = LayoutTools._w(110),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            contenedorTextos.Children.Add(labelTituloPopUp);
            contenedorTextos.Children.Add(separador);
            contenedorTextos.Children.Add(labelTextoPopUp);
            contenedorTextos.Children.Add(botonAceptar);


            // On iOS, gb.deviceCarrierSpacing is added to each top and subtracted from each
            // height. So in the values passed to LayoutTools._h the bottom edges stay fixed: the
            // card at 222 + 306 = 528, the text at 265 + 211 = 476 and the logo at 183 + 82 = 265.
            double deviceCarrierSpacing = 0;

            if (Device.RuntimePlatform == "iOS")
            {
                deviceCarrierSpacing = gb.deviceCarrierSpacing;
            }

            // In the values passed to LayoutTools._w the card spans 10 to 365, centred on 187.5.
            LayoutTools.addChild(this, boxViewContenedor, LayoutTools._w(10), LayoutTools._h(222 + deviceCarrierSpacing), LayoutTools._w(355), LayoutTools._h(306 - deviceCarrierSpacing));

            LayoutTools.addChild(this, contenedorTextos, LayoutTools._w(10), LayoutTools._h(265 + deviceCarrierSpacing), LayoutTools._w(355), LayoutTools._h(211 - deviceCarrierSpacing));

            // The logo spans 146.5 to 228.5 horizontally, also centred on 187.5. Vertically it
            // spans 183 to 265 against the card's top of 222, so it straddles the card's top edge
            // and ends where the text stack begins.
            LayoutTools.addChild(this, Icono_Logo_IxraNix, LayoutTools._w(146.5), LayoutTools._h(183 + deviceCarrierSpacing), LayoutTools._w(82), LayoutTools._h(82 - deviceCarrierSpacing));

        }
    }

}
