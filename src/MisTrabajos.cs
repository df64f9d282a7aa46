/*
 * Builds a tappable card that stacks a title, a circular cached image and a text label, and on tap
 * asks the enclosing page to load and show photos for that card. The id sent to the page is read
 * back from the title label's StyleId, so whoever fills the card must store the id there. The
 * handler acts only when the ancestor exactly five levels up is a PaginaAcercaBarberia; in any
 * other nesting a tap does nothing.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace GardeRel
{
    public class MisTrabajos : StackLayout
    {
        public Label titulo;
        public Label texto;
        public CachedImage imagen;
        /// <summary>
        /// Added to the card's own recognizers, so a tap anywhere on the stack raises the handler,
        /// not only a tap on one child.
        /// </summary>
        TapGestureRecognizer gestoMisTrabajos;

        public MisTrabajos()
        {
            gestoMisTrabajos = new TapGestureRecognizer();
            GestureRecognizers.Add(gestoMisTrabajos);
            titulo = new Label
            {
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                BackgroundColor = Color.Transparent,
                MaxLines =2,
                HorizontalTextAlignment = TextAlignment.Center,
            };            
            imagen = new CachedImage
            {
                LoadingPlaceholder = Imagenes.avatar_sin_imagen,
                Aspect = Aspect.AspectFit,
                WidthRequest = LayoutTools._w(82),
                RetryCount = 0,
                RetryDelay = 250,
                Transformations = new List<FFImageLoading.Work.ITransformation> {
                            new FFImageLoading.Transformations.CircleTransformation()}
            };
            texto = new Label
            {
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                BackgroundColor = Color.Transparent,
                MaxLines =4,
                HorizontalTextAlignment = TextAlignment.Center,
                WidthRequest = LayoutTools._w(92),
                LineHeight = gb.lineHeight
            };
            gestoMisTrabajos.Tapped += GestoMisTrabajos_Tapped;
            // The order of adding sets the vertical order: title on top, then image, then text.
            Children.Add(titulo);
            Children.Add(imagen);
            Children.Add(texto);
        }

        private async void GestoMisTrabajos_Tapped(object sender, EventArgs e)
        {
            if (Parent.Parent.Parent.Parent.Parent is PaginaAcercaBarberia)
            {
                string idServicio = this.titulo.StyleId;
                PaginaAcercaBarberia paginaActual = Parent.Parent.Parent.Parent.Parent as PaginaAcercaBarberia;
                await paginaActual.CargarImagenesPeluquerosPorIdServicio(idServicio); 
                // The count is read only after the load has been awaited. One or more photos opens
                // the popup, and zero shows the alert instead.
                if ((paginaActual.popUpImagenes.listaFotos.Count > 0))
                {
                    await paginaActual.AnimacionPopUpIn();
                }
                else
                {
                    await paginaActual.DisplayAlert("Notificación", "Actualmente no existen fotos para el trabajo seleccionado", "Aceptar");

                }
            }
        }       
    }
}
