/*
 * Draws a 25-unit circle in the secondary color with a bold white number centered in it. A
 * non-empty constructor argument becomes fixed label text. When the argument is null or empty, the
 * label is bound to the bindable Number property instead, so its value can come later or through
 * data binding. CrearVistas must run before AgregarVistas, because the second adds the views the
 * first creates.
 */
using Xamarin.Forms;

namespace GardeRel {
    public class CirculoNumero : RelativeLayout {

        public CirculoNumero(string numero) {
            // This is stored before CrearVistas because that method reads it for the label text
            // and for the binding choice.
            numeroGlobal = numero;
            CrearVistas();
            AgregarVistas();
        }

        public string Number { get => (string)GetValue(NumberProperty); set => SetValue(NumberProperty, value); }
        public static readonly BindableProperty NumberProperty =
            BindableProperty.Create("Number", typeof(string), typeof(CirculoNumero), "", BindingMode.Default, null,
                new BindableProperty.BindingPropertyChangedDelegate(((bindable, oldValue, newValue) => ((CirculoNumero)bindable).Number = (string)newValue)));

        RBoxView bgNumero;
        Label labelNumero;
        string numeroGlobal;

        private void CrearVistas() {
            bgNumero = new RBoxView {
                BackgroundColor = gb.colorSecundario,
                BorderRadius = LayoutTools._w(25) / 2
            };

            labelNumero = new Label {
                Text = numeroGlobal,
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                TextColor = gb.colorBlanco,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };

            this.HorizontalOptions = LayoutOptions.EndAndExpand;
            this.VerticalOptions = LayoutOptions.CenterAndExpand;
            this.BackgroundColor = Color.Transparent;

            // With a fixed number this binding is never made, so later changes to Number do not
            // reach the label.
            if (string.IsNullOrEmpty(numeroGlobal)) {
                labelNumero.BindingContext = this;
                labelNumero.SetBinding(Label.TextProperty, "Number");
            }

        }

        private void AgregarVistas() {
            // The background and the label share the same 25 by 25 box, so the text is centered
            // over the circle.
            LayoutTools.addChild(this, bgNumero, LayoutTools._w(0), LayoutTools._h(0), LayoutTools._w(25), LayoutTools._w(25));
            LayoutTools.addChild(this, labelNumero, LayoutTools._w(0), LayoutTools._h(0), LayoutTools._w(25), LayoutTools._w(25));
        }
    }
}
