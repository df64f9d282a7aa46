/*
 * Shows up to three photos in one list row as circular cached images in left, center and right
 * slots. Each image is square and a fifth of the row's width. When the binding context changes,
 * all three images are cleared. Only the slots whose L, C or R entry is non-null then get the
 * placeholder and that entry's foto. Tapping any photo looks four parents up and, if that is a
 * PaginaAcercaBarberia, passes the tapped image to its AbrirImagenGrande.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GardeRel
{
    public class EstiloCeldaFotosEstilistas:ViewCell
    {
        TapGestureRecognizer tapImageLeft, tapImageRight, tapImageCenter;
        RelativeLayout vistaCeldaPrincipal;

        public CachedImage imageLeft { get; set; }
        public CachedImage imageCenter { get; set; }
        
        public CachedImage imageRight { get; set; }
        public EstiloCeldaFotosEstilistas()
        {
            vistaCeldaPrincipal = new RelativeLayout();
            tapImageLeft = new TapGestureRecognizer();
            tapImageRight = new TapGestureRecognizer();
            tapImageCenter = new TapGestureRecognizer();

            // All three images share the same settings: a 30-day cache, downsampling to view size,
            // no retries and a circle transformation.
            imageLeft = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsOpaque = true,
                CacheDuration = TimeSpan.FromDays(30),
                DownsampleToViewSize = true,
                RetryCount = 0,
                RetryDelay = 250,
                BitmapOptimizations = false,
                LoadingPlaceholder = Imagenes.Icono_Logo_IxraNix,
                Transformations = new List<FFImageLoading.Work.ITransformation> { new CircleTransformation() }
            };

            imageCenter = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsOpaque = true,
                CacheDuration = TimeSpan.FromDays(30),
                DownsampleToViewSize = true,
                RetryCount = 0,
                RetryDelay = 250,
                BitmapOptimizations = false,
                LoadingPlaceholder = Imagenes.Icono_Logo_IxraNix,
                Transformations = new List<FFImageLoading.Work.ITransformation> { new CircleTransformation() }
            };

            imageRight = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsOpaque = true,
                CacheDuration = TimeSpan.FromDays(30),
                DownsampleToViewSize = true,
                RetryCount = 0,
                RetryDelay = 250,
                BitmapOptimizations = false,
                LoadingPlaceholder = Imagenes.Icono_Logo_IxraNix,
                Transformations = new List<FFImageLoading.Work.ITransformation> { new CircleTransformation() }
            };
			
            // One handler serves all three recognizers, and the sender tells it which image was
            // tapped.
            imageLeft.GestureRecognizers.Add(tapImageLeft);
            imageCenter.GestureRecognizers.Add(tapImageCenter);
            imageRight.GestureRecognizers.Add(tapImageRight);
			tapImageLeft.Tapped += TapImage_Tapped;
            tapImageCenter.Tapped += TapImage_Tapped;
            tapImageRight.Tapped += TapImage_Tapped;

			// Images sit at 0.1, 0.4 and 0.68 of the row width, with width and height both 0.2 of
			// the width. In a row 375 wide, that gives 75-by-75 squares at x 37.5, 150 and 255.
			vistaCeldaPrincipal.Children.Add(imageLeft,
		    Constraint.RelativeToParent((parent) =>
		        { 
					return parent.Width * 0.1;
		        }),
     
		     Constraint.RelativeToParent((parent) =>
		        {
					return parent.Height * 0.136;
		        }),
		     Constraint.RelativeToParent((parent) =>
		            {
						// The width constraint also sets DownsampleWidth, so the decoded bitmap
						// follows the width computed at each layout pass.
						imageLeft.DownsampleWidth = parent.Width * 0.2;
						return parent.Width * 0.2;
		            }),
		     Constraint.RelativeToParent((parent) =>
		          {
					return parent.Width * 0.2;
		          }));

			        vistaCeldaPrincipal.Children.Add(imageCenter,
			         Constraint.RelativeToParent((parent) =>
								{
							return parent.Width * 0.4;
								}),

							 Constraint.RelativeToParent((parent) =>
								{
							return parent.Height * 0.136;
								}),
							 Constraint.RelativeToParent((parent) =>
							{
							imageCenter.DownsampleWidth = parent.Width * 0.2;
							return parent.Width * 0.2;
							}),
							 Constraint.RelativeToParent((parent) =>
							  {
							return parent.Width * 0.2;
							  })
			        );

			        vistaCeldaPrincipal.Children.Add(imageRight,
			         Constraint.RelativeToParent((parent) =>
																{
							return parent.Width * 0.68;
																}),

							 Constraint.RelativeToParent((parent) =>
																{
							return parent.Height * 0.136;
																}),
							 Constraint.RelativeToParent((parent) =>
																			{
							imageRight.DownsampleWidth = parent.Width * 0.2;
							return parent.Width * 0.2;
																			}),
							 Constraint.RelativeToParent((parent) =>
																				{
							return parent.Width * 0.2;
																				})
			        );
            
			View = vistaCeldaPrincipal;
			View.GestureRecognizers.Add(new TapGestureRecognizer());
        }

        /// <summary>
        /// Nothing happens unless the fourth ancestor is a PaginaAcercaBarberia.
        /// </summary>
        private void TapImage_Tapped(object sender, EventArgs e)
        {
			CachedImage imagenSeleccionada = sender as CachedImage;

			if (Parent.Parent.Parent.Parent is PaginaAcercaBarberia)
			{
				(Parent.Parent.Parent.Parent as PaginaAcercaBarberia).AbrirImagenGrande(imagenSeleccionada);
			}
        }

        /// <summary>
        /// Clearing every slot first means a slot whose entry is null shows nothing, rather than
        /// whatever it showed before.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
			imageLeft.Source = null;
			imageCenter.Source = null;
			imageRight.Source = null;

			// Placeholders are cleared too, so empty slots show no logo; they are set again only
			// for slots that get a photo.
			imageLeft.LoadingPlaceholder = null;
			imageCenter.LoadingPlaceholder = null;
			imageRight.LoadingPlaceholder = null;

			LogicaFotosEstilistas logicaFotosEstilistas = BindingContext as LogicaFotosEstilistas;

			// A context that is null or not a LogicaFotosEstilistas leaves all three slots empty.
			if (logicaFotosEstilistas == null) return;

			// R fills imageRight, C fills imageCenter and L fills imageLeft.
			if (logicaFotosEstilistas.R != null)
			{
				imageRight.LoadingPlaceholder = Imagenes.Icono_Logo_IxraNix;
				imageRight.Source = logicaFotosEstilistas.R.foto;
			}
			if (logicaFotosEstilistas.C != null)
			{
				imageCenter.LoadingPlaceholder = Imagenes.Icono_Logo_IxraNix; 
				imageCenter.Source = logicaFotosEstilistas.C.foto;
			}
			if (logicaFotosEstilistas.L != null)
			{
				imageLeft.LoadingPlaceholder = Imagenes.Icono_Logo_IxraNix;
				imageLeft.Source = logicaFotosEstilistas.L.foto;
			}
        }
    }
}
