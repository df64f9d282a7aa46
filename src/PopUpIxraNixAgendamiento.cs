/*
 * Builds a hidden overlay that shows a booking summary card. The overlay has a translucent
 * backdrop and a white rounded box. Over the box sits a stack holding a title, a divider, a
 * multi-line detail label and one button, with a logo image above the card. Everything is built
 * and wired in the constructor, so nothing appears until a caller sets IsVisible, the title and
 * button texts, and any public detail spans it wants to change. Positions come from RelativeLayout
 * constraints given as fractions of the overlay's own size, so the card follows whatever area the
 * overlay is given.
 */
using System;
using Xamarin.Forms;
namespace GardeRel
{
    public class PopUpIxraNixAgendamiento : RelativeLayout
    {
        public RBoxView boxViewContenedor;
        public RBoxView separador;
        public StackLayout contenedorTextos;
        public Label labelTituloPopUp, labelTextoPopUp;
        public Button botonAceptar;
        public Image Icono_Logo_IxraNix;

        /// <summary>
        /// The bold caption spans stay private. Only the matching Detalle spans below are public,
        /// so callers can change the values but not the captions.
        /// </summary>
        Span solicitudCargoDe;
        Span fechaServicio;
        Span hora;
        Span duracionServicio;
        Span valorPagar;
        Span codigoServicio;

        /// <summary>
        /// Each detail span's text ends with Environment.NewLine, which is what puts each caption
        /// and value pair on its own line. Text assigned here without a trailing newline makes the
        /// next caption run on the same line.
        /// </summary>
        public Span solicitudCargoDeDetalle;
        public Span fechaServicioDetalle;
        public Span horaDetalle;
        public Span duracionServicioDetalle;
        public Span valorPagarDetalle;
        public Span codigoServicioDetalle;

        public PopUpIxraNixAgendamiento()
        {
            // The backdrop is the shared light label color at 70% alpha, which dims whatever lies
            // behind the overlay.
            BackgroundColor = gb.lightLabels.MultiplyAlpha(0.7);

            // Scale 0.7 shrinks the stack about its center after layout, so it renders at 70% of
            // its constrained size. The card box below uses the same factor, so the two stay
            // aligned.
            contenedorTextos = new StackLayout()
            {
                BackgroundColor = Color.Transparent,
                Scale = 0.7,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            separador = new RBoxView()
            {
                HeightRequest = 1,
                BackgroundColor = gb.colorPrimario
            };

            // The logo starts fully transparent, and nothing in this class raises its opacity, so
            // it only shows if a caller changes Opacity.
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

            // The overlay starts hidden, and a caller has to set IsVisible to true to show it.
            IsVisible = false;

            labelTituloPopUp = new Label
            {
                FontFamily = gb.boldFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_18,
                HorizontalTextAlignment = TextAlignment.Center
            };

            labelTextoPopUp = new Label 
            {
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(LayoutTools._w(32), LayoutTools._h(10), 0, 0),
                WidthRequest = LayoutTools._w(292),
                LineHeight = gb.lineHeight
            };

            // Each of the six rows is a bold caption span followed by a regular-weight value span
            // in the same font size. The value texts set here stay on screen unless a caller
            // replaces them through the public fields.
            solicitudCargoDe = new Span
            {
                Text = "Solicitud a cargo de: ",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14
            };
            solicitudCargoDeDetalle = new Span {
                Text = "Carlos Pérez Gómez " + System.Environment.NewLine,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14
            };
            fechaServicio = new Span
            {
                Text = "Fecha del servicio: ",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14
            };
            fechaServicioDetalle = new Span 
            {
                Text = " 22 Julio 2021 " + System.Environment.NewLine,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14
            };
            hora = new Span
            {
                Text = "Hora: ",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14
            };
            horaDetalle = new Span
            {
                Text = " 9:00pm " + System.Environment.NewLine,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14
            };
            duracionServicio = new Span
            {
                Text = "Duración del servicio: ",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14
            };
            duracionServicioDetalle = new Span
            {
                Text = " 1 hora " + System.Environment.NewLine,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14
            };
            valorPagar = new Span
            {
                Text = "Valor a pagar: ",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14
            };
            valorPagarDetalle = new Span
            {
                Text = " $20.000 " + System.Environment.NewLine,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14
            };
            codigoServicio = new Span
            {
                Text = "Código del servicio: ",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14
            };
            codigoServicioDetalle = new Span
            {
                Text = " 2021 " + System.Environment.NewLine,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14
            };

            // The order of spans is the display order: caption then value for each row. A new row
            // needs both spans created and inserted as a pair at the wanted position.
            var formattedstring = new FormattedString();
            formattedstring.Spans.Add(solicitudCargoDe);
            formattedstring.Spans.Add(solicitudCargoDeDetalle);

            formattedstring.Spans.Add(fechaServicio);
            formattedstring.Spans.Add(fechaServicioDetalle);

            formattedstring.Spans.Add(hora);
            formattedstring.Spans.Add(horaDetalle);

            formattedstring.Spans.Add(duracionServicio);
            formattedstring.Spans.Add(duracionServicioDetalle);

            formattedstring.Spans.Add(valorPagar);
            formattedstring.Spans.Add(valorPagarDetalle);

            formattedstring.Spans.Add(codigoServicio);
            formattedstring.Spans.Add(codigoServicioDetalle);

            // Callers update rows through the detail span fields, which are the same objects held
            // in this FormattedString.
            labelTextoPopUp.FormattedText = formattedstring;

            botonAceptar = new Button
            {
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                BackgroundColor = gb.colorPrimario,
                CornerRadius = 8,
                TextColor = gb.colorBlanco,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };

            // Stack order is top-to-bottom order: title, 1-unit divider, details, then the button.
            contenedorTextos.Children.Add(labelTituloPopUp);
            contenedorTextos.Children.Add(separador);
            contenedorTextos.Children.Add(labelTextoPopUp);
            contenedorTextos.Children.Add(botonAceptar);

            // For a 1000 x 2000 parent the card box sits at x 26, y 450, with size 940 x 1100. The
            // 0.7 scale then shrinks it about its center to about 658 x 770.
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

            // Only x, y and width are constrained, so the stack's height comes from its measured
            // content. For a 1000-wide parent it spans x 70 to 930, inside the card's 26 to 966.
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
            }));

            // The logo is square because both its width and height are 21% of the parent width. An
            // x of 0.39 plus half of 0.21 puts its center at 0.495 of the width. For a 1000 x 2000
            // parent it is 210 x 210 at y 300.
            Children.Add(Icono_Logo_IxraNix, Constraint.RelativeToParent((p) =>
            {
                return p.Width * 0.39;
            }), Constraint.RelativeToParent((p) =>
            {
                return p.Height * 0.15;
            }), Constraint.RelativeToParent((p) =>
            {
                return p.Width * (210.0 / 1000);
            }), Constraint.RelativeToParent((p) =>
            {
                return p.Width * (210.0 / 1000);
            }));

        }
    }
}
