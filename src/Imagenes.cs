/*
 * Gives one shared image object per bundled picture through static get-only properties, each
 * created with ImageSource.FromFile on first use of the class. Pages, menu entries and card models
 * take these same instances rather than building their own, so a file rename only has to be made
 * here. A property name does not always match the file it loads, and the file name passed in
 * decides what is displayed. Resolving the file name against bundled resources is left to each
 * platform's image handling.
 */
using Xamarin.Forms;

namespace GardeRel
{
    public static class Imagenes
    {
        //Home Icon
        public static ImageSource Icono_GardeRel_Blanco { get; } = ImageSource.FromFile("garderel_morado.png");
        
        //SplashPage
        public static ImageSource Icono_IxraNix_Morado { get; } = ImageSource.FromFile("garderel_blanco.png");
        
        //LoginPage
        public static ImageSource Boton_IxraNix_Verde { get; } = ImageSource.FromFile("boton_garderel.png");

        //Registro
        public static ImageSource Icono_Barberos { get; } = ImageSource.FromFile("barberos.png");
        public static ImageSource Icono_Negocio { get; } = ImageSource.FromFile("negocio.png");
        public static ImageSource Icono_Atras { get; } = ImageSource.FromFile("atras.png");
        /// <summary>
        /// Fallback picture used by TarjetasBonosData.avatar_bono when a voucher has no cover
        /// photo.
        /// </summary>
        public static ImageSource Icono_Logo_IxraNix { get; } = ImageSource.FromFile("logoIxraNix.png");
        /// <summary>
        /// Full and empty star pair that fills the five star slots of a business card according to
        /// its rating.
        /// </summary>
        public static ImageSource IconoEstrellaLlena { get; } = ImageSource.FromFile("estrellaLlena.png");
        public static ImageSource IconoEstrellaVacia { get; } = ImageSource.FromFile("estrellaVacia.png");
        /// <summary>
        /// Default value of TarjetasBarberias.ImagenTarjeta, so every new card starts with this
        /// image until another is assigned.
        /// </summary>
        public static ImageSource IconoTarjetaCortadaDerecha { get; } = ImageSource.FromFile("tarjetaCortadaDerecha.png");
        public static ImageSource IconoTarjetaCortadaIzquierda { get; } = ImageSource.FromFile("tarjetaCortadaIzquierda.png");
        public static ImageSource IconoReloj { get; } = ImageSource.FromFile("reloj.png");
        public static ImageSource IconoTiempo { get; } = ImageSource.FromFile("tiempo.png");
        public static ImageSource IconoMiPerfil { get; } = ImageSource.FromFile("miperfil.png");
        public static ImageSource IconoMisServicios { get; } = ImageSource.FromFile("misservicios.png");
        public static ImageSource IconoBarberias { get; } = ImageSource.FromFile("barberias.png");
        public static ImageSource IconoBonos { get; } = ImageSource.FromFile("bonos.png");
        public static ImageSource IconoServicioAlCliente { get; } = ImageSource.FromFile("servicioalcliente.png");
        public static ImageSource IconoSiguiente { get; } = ImageSource.FromFile("siguiente.png");
        public static ImageSource IconoTelefonoNacional { get; } = ImageSource.FromFile("telefono_nacional.png");
        public static ImageSource IconoWhatsApp { get; } = ImageSource.FromFile("whatsapp.png");
        public static ImageSource IconoCorreo { get; } = ImageSource.FromFile("correo.png");
        public static ImageSource IconoSelector { get; } = ImageSource.FromFile("selector.png");
        public static ImageSource Icono_Cerrar { get; } = ImageSource.FromFile("Icono_Cerrar.png");
        public static ImageSource Icono_Cancelar_Categoria { get; } = ImageSource.FromFile("cancelar_categoria.png");
        public static ImageSource Icono_No_Datos { get; } = ImageSource.FromFile("Icono_No_Datos.png");
        public static ImageSource Icono_Plus { get; } = ImageSource.FromFile("IconoPlus.png");
        public static ImageSource Icono_Menos { get; } = ImageSource.FromFile("IconoMenos.png");
        public static ImageSource Icono_Calendario { get; } = ImageSource.FromFile("Icono_Calendario.png");
        public static ImageSource Icono_MisServicios { get; } = ImageSource.FromFile("Icono_MisServicios.png");
        public static ImageSource icono_settings { get; } = ImageSource.FromFile("icono_settings.png");
        public static ImageSource icono_ir { get; } = ImageSource.FromFile("icono_ir.png");
        public static ImageSource cerrar_password { get; } = ImageSource.FromFile("cerrar_password.png");
        public static ImageSource icono_puntos_go { get; } = ImageSource.FromFile("icono_puntos_go.png");
        public static ImageSource avatar_sin_imagen { get; } = ImageSource.FromFile("avatar_sin_imagen.png");
        public static ImageSource IconoProfesionales { get; } = ImageSource.FromFile("IconoProfesionales.png");
        public static ImageSource IconoMenu { get; } = ImageSource.FromFile("menus.png");

    }
}
