/*
 * Hidden overlay that dims the screen and shows a white rounded card holding a scrolling list of
 * photos, a logo and a close button. The constructor builds the list and the card, then places
 * each child by fractions of the layout's own size, so everything scales with the screen. Rows
 * come from listaFotos, which the list is bound to.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace GardeRel
{
    public class PopUpImagenes : RelativeLayout
    {
        /// <summary>
        /// White rounded card behind the list; its size and position are set in the constructor.
        /// </summary>
        public RBoxView boxViewContenedor;

        /// <summary>
        /// Componente separador.
        /// </summary>
        public RBoxView separador;

        //Lista de fotos mostradas
        public ObservableCollection<LogicaFotosEstilistas> listaFotos = new ObservableCollection<LogicaFotosEstilistas>();

        /// <summary>
        /// Componente ListView para las fotos.
        /// </summary>
        public ListView listaImagenes;

        /// <summary>
        /// Componente de texto tituloPopUp.
        /// </summary>
        public Label labelTituloPopUp = new Label()
        {
            FontFamily = gb.boldFont,
            FontSize = gb.font_18,
            HorizontalTextAlignment = TextAlignment.Center

        };

        /// <summary>
        /// Componente de texto textoPopUp.
        /// </summary>
        public Label labelTextoPopUp = new Label()
        {
            FontFamily = gb.regularFont,
            FontSize = gb.font_14,
            VerticalOptions = LayoutOptions.StartAndExpand,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Margin = new Thickness(LayoutTools._w(32), LayoutTools._h(30), 0, 0),
            WidthRequest = LayoutTools._w(292)
        };

        /// <summary>
        /// Componente botonCerrar.
        /// </summary>
        public Button botonCerrar = new Button
        {
            FontFamily = gb.boldFont,
            FontSize = gb.font_14,
            BackgroundColor = gb.colorPrimario,
            CornerRadius = 8,
            TextColor = gb.colorBlanco,
            WidthRequest = LayoutTools._w(110),
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Opacity = 0
        };

        /// <summary>
        /// Icono logo_IxraNix dentro del pop up.
        /// </summary>
        public Image Icono_Logo_IxraNix = new Image
        {
            Source = Imagenes.Icono_Logo_IxraNix,
            Opacity = 0
        };

        //PopUp
        public PopUpImagenes()
        {
            // Keeps 70% of the colour's alpha, so the screen behind stays partly visible.
            BackgroundColor = gb.lightLabels.MultiplyAlpha(0.7);

            // Because listaFotos is an ObservableCollection, adding or removing items updates the
            // rows without resetting ItemsSource.
            listaImagenes = new ListView()
            {
                RowHeight = 100,
                ItemsSource = listaFotos,
                SeparatorVisibility = SeparatorVisibility.None,
                BackgroundColor = Color.Transparent,

                ItemTemplate = new DataTemplate(typeof(EstiloCeldaFotosEstilistas))
            };

            separador = new RBoxView()
            {
                HeightRequest = 1,
                BackgroundColor = gb.colorPrimario
            };

            // Scale 0.7 draws the card at 70% of its laid-out box, shrunk toward its centre.
            boxViewContenedor = new RBoxView()
            {
                BackgroundColor = gb.colorBlanco,
                BorderRadius = 15,
                Scale = 0.7
            };


            // Starts hidden, and the logo and button start at opacity 0, so callers must change
            // both to show them.
            IsVisible = false;

            // For a 400 by 800 parent the card box is x 10.4, y 180, width 376, height 440.
            Children.Add(boxViewContenedor, Constraint.RelativeToParent(p => p.Width * 0.026), Constraint.RelativeToParent(p => p.Height * 0.225), Constraint.RelativeToParent(p => p.Width * 0.94), Constraint.RelativeToParent(p => p.Height * 0.55));
            // Same parent gives x 28, y 240, width 344, height 272, inside the card.
            Children.Add(listaImagenes, Constraint.RelativeToParent(p => p.Width * 0.07), Constraint.RelativeToParent(p => p.Height * 0.30), Constraint.RelativeToParent(p => p.Width * 0.86), Constraint.RelativeToParent(p => p.Height * 0.34));
            // Height also uses parent width, so the logo stays square; at 400 wide it is 84 by 84,
            // starting above the card's top.
            Children.Add(Icono_Logo_IxraNix, Constraint.RelativeToParent(p => p.Width * 0.39), Constraint.RelativeToParent(p => p.Height * 0.17), Constraint.RelativeToParent(p => p.Width * 0.21), Constraint.RelativeToParent(p => p.Width * 0.21));
          
            // Only position is constrained; the size comes from WidthRequest 110 and the button's
            // own height.
            Children.Add(botonCerrar, Constraint.RelativeToParent(p => p.Width * 0.34), Constraint.RelativeToParent(p => p.Height * 0.66));


        }
    }
}
