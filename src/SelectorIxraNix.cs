/*
 * Builds a rounded, pill-shaped bar from a shadow outline, a white rounded box, a one-line
 * centered label and a small image, stacked in a RelativeLayout. Sizes are scaled through the
 * statically imported _w and _h helpers. Taps on the bar go to tapFiltros, and taps on the image
 * go to tapClearFiltro.
 */
using Xamarin.Forms;
using static GardeRel.gb;
using static GardeRel.LayoutTools;

namespace GardeRel
{
    public class SelectorIxraNix : RelativeLayout
    {
        public Label text;
        public BoxView boxView;
        public RBoxView sombraBoton;
        public Image iconoText;
        public TapGestureRecognizer tapFiltros, tapClearFiltro;

        /// <summary>
        /// Extra shadow size, read only while the constructor runs. With 10, the shadow is sized
        /// 327 by 47 and shifted left and up by 5, so it sticks out evenly around the 317 by 37
        /// box.
        /// </summary>
        public int shadows = 10;

        public SelectorIxraNix()
        {

            tapFiltros = new TapGestureRecognizer();
            tapClearFiltro = new TapGestureRecognizer();

            text = new Label
            {
                FontFamily = boldFont,
                FontSize = font_12,
                WidthRequest = _w(263),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.StartAndExpand,
                MaxLines = 1,
            };

            iconoText = new Image()
            {
                WidthRequest = _w(22),
                HeightRequest = _h(22),
            };


            boxView = new BoxView()
            {
                BackgroundColor = gb.colorBlanco,
                CornerRadius = _h(37) / 2,
                HeightRequest = _h(37),
                WidthRequest = _w(317),
            };


            //sombra
            sombraBoton = new RBoxView
            {
                HasShadow = true,
                BackgroundColor = Color.Transparent,
                StrokeThickness = (int)(shadows / 2),
                StrokeColor = Color.Transparent,
                BorderRadius = (int)(_h(37) / 2),
                WidthRequest = _w(317 + shadows),
                HeightRequest = _h(37 + shadows),
                TranslationX = -_w(shadows / 2),
                TranslationY = -_h(shadows / 2),
            };




            GestureRecognizers.Add(tapFiltros);

            iconoText.GestureRecognizers.Add(tapClearFiltro);


            //all barra
            Children.Add(sombraBoton, Constraint.RelativeToParent((p) => { return 0; }), Constraint.RelativeToParent((p) => { return 0; }));
            // Children added later draw on top, so the box covers the shadow and only its offset
            // edge shows.
            Children.Add(boxView, Constraint.RelativeToParent((p) => { return 0; }), Constraint.RelativeToParent((p) => { return 0; }));

            Children.Add(text, Constraint.RelativeToParent((p) => { return 0; }), Constraint.RelativeToParent((p) => {
                return _h(10);
            }));

            Children.Add(iconoText, Constraint.RelativeToParent((p) =>
            {
                return _w(78);
            }), Constraint.RelativeToParent((p) =>
            {

                return _h(7.25);


            }));

        }


    }
}
