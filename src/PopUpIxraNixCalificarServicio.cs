/*
 * Builds a hidden overlay for rating a service, with a translucent backdrop and a white rounded
 * card. On the card a stack holds a title, a divider, a prompt label, a row of five tappable star
 * images, a free-text editor and a cancel/accept button row, with a logo above the card. The
 * constructor builds and positions everything. Taps on any star go through one shared handler that
 * clears all stars and then fills stars one up to the tapped one. The chosen rating is kept only
 * as the star images' sources, and ResetearEstrellas is public so a caller can clear it.
 */
using System;
using Xamarin.Forms;
namespace GardeRel
{
    public class PopUpIxraNixCalificarServicio : RelativeLayout
    {
        public RBoxView boxViewContenedor;
        public RBoxView separador;
        public StackLayout contenedorTextos, stackHorizontal;
        public Label labelTituloPopUp;
        public Label labelMotivo;
        public Button botonCancelar, botonAceptar;
        public Image Icono_Logo_IxraNix;
        public Editor observacionAdicional;
        public StackLayout contenedorEstrellas;
        public Image estrellaUno, estrellaDos, estrellaTres, estrellaCuatro, estrellaCinco;
        /// <summary>
        /// One recognizer instance is shared by all five stars, and the handler tells them apart
        /// through the sender.
        /// </summary>
        TapGestureRecognizer tapEstrella;
        public PopUpIxraNixCalificarServicio()
        {
            // The backdrop is the light label color at 70% alpha, which dims the content behind
            // the overlay.
            BackgroundColor = gb.lightLabels.MultiplyAlpha(0.7);

            // Scale 0.7 shrinks the stack about its center after layout, matching the card box's
            // scale so the content stays inside the card.
            contenedorTextos = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Scale = 0.7,
            };

            tapEstrella = new TapGestureRecognizer();
            // This is the button row. Equal side padding keeps both buttons in from the card
            // edges.
            stackHorizontal = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(LayoutTools._w(43), LayoutTools._h(25), LayoutTools._w(43), 0),
                BackgroundColor = Color.Transparent,
            };

            contenedorEstrellas = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0,LayoutTools._h(10),0,0),
            };

            separador = new RBoxView()
            {
                HeightRequest = 1,
                BackgroundColor = gb.colorPrimario
            };

            // The logo starts fully transparent, and nothing in this class changes its opacity.
            Icono_Logo_IxraNix = new Image()
            {
                Source = Imagenes.Icono_Logo_IxraNix,
                Opacity = 0
            };

            boxViewContenedor = new RBoxView()
            {
                BackgroundColor = gb.colorBlanco,
                BorderRadius = 15,
                Scale = 0.7,
            };

            // The overlay starts hidden, and a caller has to set IsVisible to show it.
            IsVisible = false;

            labelTituloPopUp = new Label
            {
                FontFamily = gb.boldFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_18,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = gb.lineHeight
            };
            labelMotivo = new Label()
            {
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = gb.colorNegro,
                Margin = new Thickness(0, LayoutTools._h(10), 0, 0),
            };

            // Input is capped at 255 characters. The editor starts at its requested height and,
            // with AutoSize set to TextChanges, grows as text is typed. Spell check and text
            // prediction are turned off.
            observacionAdicional = new Editor()
            {
                Placeholder = "Observación adicional",
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                Keyboard = Keyboard.Chat,
                IsSpellCheckEnabled = false,
                IsTextPredictionEnabled = false,
                MaxLength = 255,
                HeightRequest = LayoutTools._h(80),
                AutoSize = EditorAutoSizeOption.TextChanges,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            // No button text is set here, so callers provide it. StartAndExpand gives the cancel
            // button the row's spare width, which pushes the accept button to the right end.
            botonCancelar = new Button
            {
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                BackgroundColor = gb.colorPrimario,
                CornerRadius = 8,
                TextColor = gb.colorBlanco,
                HorizontalOptions = LayoutOptions.StartAndExpand,
            };

            botonAceptar = new Button
            {
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                BackgroundColor = gb.colorSecundario,
                CornerRadius = 8,
                TextColor = gb.colorBlanco,
            };

            // Only on iOS do both buttons get explicit 110 by 34 sizes through LayoutTools. Other
            // platforms keep the buttons' measured size.
            if (Device.RuntimePlatform == "iOS") {
                botonAceptar.WidthRequest = LayoutTools._w(110);
                botonAceptar.HeightRequest = LayoutTools._h(34);
                botonCancelar.WidthRequest = LayoutTools._w(110);
                botonCancelar.HeightRequest = LayoutTools._h(34);
            }

            // AutomationId holds each star's rank as the string "1" to "5". The tap handler
            // switches on these ids, so they must stay in step with its cases.
            estrellaUno = new Image { AutomationId = "1", WidthRequest = LayoutTools._w(27), HeightRequest = LayoutTools._h(27), Source = Imagenes.IconoEstrellaVacia };
            estrellaDos = new Image { AutomationId = "2", WidthRequest = LayoutTools._w(27), HeightRequest = LayoutTools._h(27), Source = Imagenes.IconoEstrellaVacia };
            estrellaTres = new Image { AutomationId = "3", WidthRequest = LayoutTools._w(27), HeightRequest = LayoutTools._h(27), Source = Imagenes.IconoEstrellaVacia };
            estrellaCuatro = new Image { AutomationId = "4", WidthRequest = LayoutTools._w(27), HeightRequest = LayoutTools._h(27), Source = Imagenes.IconoEstrellaVacia };
            estrellaCinco = new Image { AutomationId = "5", WidthRequest = LayoutTools._w(27), HeightRequest = LayoutTools._h(27), Source = Imagenes.IconoEstrellaVacia };

            // Subscribing once covers all five stars because they share this recognizer.
            tapEstrella.Tapped += TapEstrella_Tapped;
            estrellaUno.GestureRecognizers.Add(tapEstrella);
            estrellaDos.GestureRecognizers.Add(tapEstrella);
            estrellaTres.GestureRecognizers.Add(tapEstrella);
            estrellaCuatro.GestureRecognizers.Add(tapEstrella);
            estrellaCinco.GestureRecognizers.Add(tapEstrella);     

            // Child order is the left-to-right display order and matches the ranks.
            contenedorEstrellas.Children.Add(estrellaUno);
            contenedorEstrellas.Children.Add(estrellaDos);
            contenedorEstrellas.Children.Add(estrellaTres);
            contenedorEstrellas.Children.Add(estrellaCuatro);
            contenedorEstrellas.Children.Add(estrellaCinco);

            stackHorizontal.Children.Add(botonCancelar);
            stackHorizontal.Children.Add(botonAceptar);

            // Stack order is top to bottom: title, divider, prompt, stars, editor, then buttons.
            contenedorTextos.Children.Add(labelTituloPopUp);
            contenedorTextos.Children.Add(separador);
            contenedorTextos.Children.Add(labelMotivo);
            contenedorTextos.Children.Add(contenedorEstrellas);
            contenedorTextos.Children.Add(observacionAdicional);
            contenedorTextos.Children.Add(stackHorizontal);

            // For a 1000 x 2000 parent the card sits at x 26, y 450, with size 940 x 1100, before
            // the 0.7 scale shrinks it about its center.
            Children.Add(boxViewContenedor,
            Constraint.RelativeToParent((p) =>
            {
                return p.Width * 0.026;
            }),
            Constraint.RelativeToParent((p) =>
            {
                return p.Height * 0.225;
            }),
            Constraint.RelativeToParent((p) =>
            {
                return p.Width * 0.94;
            }),
            Constraint.RelativeToParent((p) =>
            {
                return p.Height * 0.55;
            })
            );

            // Unlike the x, y and width, the height here is also fixed, at 45% of the parent
            // height. For a 2000-tall parent that spans y 600 to 1500, inside the card's 450 to
            // 1550 band.
            Children.Add(contenedorTextos,
            Constraint.RelativeToParent((p) =>
            {
                return p.Width * (70.0 / 1000);
            }),
            Constraint.RelativeToParent((p) =>
            {
                return p.Height * 0.3;
            }),
            Constraint.RelativeToParent((p) =>
            {
                return p.Width * (860.0 / 1000);
            }),
            Constraint.RelativeToParent((p) =>
            {
                return p.Height * 0.45;
            }));

            // Both size constraints use 21% of the parent width, which keeps the logo square and
            // roughly centered. For a 1000 x 2000 parent it is 210 x 210 at y 340.
            Children.Add(Icono_Logo_IxraNix, Constraint.RelativeToParent((p) =>
            {
                return p.Width * 0.39;
            }), Constraint.RelativeToParent((p) =>
            {
                return p.Height * 0.17;
            }), Constraint.RelativeToParent((p) =>
            {
                return p.Width * (210.0 / 1000);
            }), Constraint.RelativeToParent((p) =>
            {
                return p.Width * (210.0 / 1000);
            }));
        }

        /// <summary>
        /// The sender is cast to Image, which holds because the recognizer is attached only to the
        /// star images. Resetting first means that picking a lower rating after a higher one clears
        /// the stars above it. For example, tapping star 3 after star 5 leaves stars 1 to 3 full
        /// and stars 4 and 5 empty.
        /// </summary>
        private void TapEstrella_Tapped(object sender, EventArgs e)
        {
            Image estrellaSeleccionada = (Image)sender;
            ResetearEstrellas();

            switch (estrellaSeleccionada.AutomationId)
            {
                case "1":
                    estrellaUno.Source = Imagenes.IconoEstrellaLlena;
                    break;
                case "2":
                    estrellaUno.Source = Imagenes.IconoEstrellaLlena;
                    estrellaDos.Source = Imagenes.IconoEstrellaLlena;
                    break;
                case "3":
                    estrellaUno.Source = Imagenes.IconoEstrellaLlena;
                    estrellaDos.Source = Imagenes.IconoEstrellaLlena;
                    estrellaTres.Source = Imagenes.IconoEstrellaLlena;
                    break;
                case "4":
                    estrellaUno.Source = Imagenes.IconoEstrellaLlena;
                    estrellaDos.Source = Imagenes.IconoEstrellaLlena;
                    estrellaTres.Source = Imagenes.IconoEstrellaLlena;
                    estrellaCuatro.Source = Imagenes.IconoEstrellaLlena;
                    break;
                case "5":
                    estrellaUno.Source = Imagenes.IconoEstrellaLlena;
                    estrellaDos.Source = Imagenes.IconoEstrellaLlena;
                    estrellaTres.Source = Imagenes.IconoEstrellaLlena;
                    estrellaCuatro.Source = Imagenes.IconoEstrellaLlena;
                    estrellaCinco.Source = Imagenes.IconoEstrellaLlena;
                    break;
                // An id outside "1" to "5" leaves all five stars empty after the reset.
                default:

                    break;
            }
        }

        /// <summary>
        /// This puts every star back to the empty icon. The tap handler calls it before filling
        /// stars, and because it is public a caller can also clear the rating.
        /// </summary>
        public void ResetearEstrellas() {
            estrellaUno.Source = Imagenes.IconoEstrellaVacia;
            estrellaDos.Source = Imagenes.IconoEstrellaVacia;
            estrellaTres.Source = Imagenes.IconoEstrellaVacia;
            estrellaCuatro.Source = Imagenes.IconoEstrellaVacia;
            estrellaCinco.Source = Imagenes.IconoEstrellaVacia;
        }
    }
}
