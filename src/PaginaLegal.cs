/*
 * Shows the app's legal text, a privacy policy followed by terms and conditions, in a page whose
 * only visible content is a full-screen embedded web view. The constructor first sets a custom
 * centred title label, then runs the build steps in a fixed order. CrearVistas builds the controls
 * and stores them in the two fields. AgregarVistas then reads those fields, pins the web view to
 * every edge of a relative layout and makes that layout the page content. The legal text lives in
 * one HTML string literal inside the class, so it renders from memory. Changing the wording means
 * editing that literal and rebuilding.
 */
using System;
using Xamarin.Forms;

namespace GardeRel
{
/// <summary>
/// Page that hosts the legal document. It holds no data beyond its two view fields, and all of its
/// setup happens in the constructor. So each new instance rebuilds the layout and the web view from
/// scratch and loads the same embedded HTML again.
/// </summary>
public class PaginaLegal : ContentPage
{
    /// <summary>
    /// Root layout of the page. It is null until CrearVistas assigns it. AgregarVistas then adds
    /// the web view to it as its only child and installs it as the page Content.
    /// </summary>
    RelativeLayout viewLegal;
    /// <summary>
    /// Web view that renders the embedded policy markup. CrearVistas creates it and AgregarVistas
    /// positions it, so it must be non-null before AgregarVistas runs.
    /// </summary>
    WebView contenidoPoliticas;

    /// <summary>
    /// Builds the whole page in the constructor: header first, then the controls, then their
    /// placement. The three helper calls depend on that order, because the placement step reads
    /// fields that only the creation step fills in.
    /// </summary>
    public PaginaLegal()
    {
        // Sets the page's plain Title as well as a custom title view. Code that reads Title still
        // gets a sensible value, while a hosting NavigationPage shows the custom view in the bar.
        // The two texts are separate literals, so a wording change has to be made in both places
        // to keep them matching.
        Title = "Término y condiciones";
        // Replaces the navigation bar's default title with a label wrapped in a ContentView. Font
        // family, colour and size come from the gb members. The margin depends on the platform:
        // Thickness is left, top, right, bottom, so Android gets only a right margin of
        // LayoutTools._w(56). Every other platform also gets a top margin of LayoutTools._h(12).
        // Because the text is centred inside the label, the right margin moves the visual centre
        // leftward by half that amount. SetTitleView only affects display when the page is shown
        // inside a NavigationPage.
        NavigationPage.SetTitleView(this,new ContentView{
            Content = new Label{
                Text="Término y condiciones",
                FontFamily = gb.boldFont,
                                TextColor = gb.colorPrimario,
                                FontSize = gb.font_20,
                                HorizontalTextAlignment = TextAlignment.Center,
                Margin = Device.RuntimePlatform == "Android" ? new Thickness(0,0,LayoutTools._w(56),0):new Thickness(0,LayoutTools._h(12),LayoutTools._w(56),0),
            },
        });
        // Creates the web view, its HTML source and the root layout, and stores them in the
        // fields. Nothing is attached to the page yet at this point.
        CrearVistas();
        // Must run after CrearVistas. It reads viewLegal and contenidoPoliticas, and calling it
        // first would dereference null fields and throw a NullReferenceException.
        AgregarVistas();
        AgregarEventosControles();
    }

    /// <summary>
    /// Builds the controls without placing them. It wraps the embedded document in an
    /// HtmlWebViewSource, hands that to a new WebView, and creates an empty RelativeLayout for
    /// AgregarVistas to fill.
    /// </summary>
    void CrearVistas()
    {
        // Whole legal document as one verbatim string literal. It is word-processor HTML export
        // markup, with mso- style properties, office XML namespaces, conditional list markers and
        // deeply nested divs. The Spanish text covers security and privacy, data of minors,
        // cookies, security, links, user rights, acceptance, data retention, indemnity,
        // responsibility, and numbered conditions of use from definitions to payment and
        // limitation of liability. Attribute values use single quotes, so the literal needs no
        // escaping. Any double quote added later must be written as two double quotes, or the C#
        // string ends early. The utf-8 charset meta tag tells the web engine how to treat the
        // accented characters.
        string policyhtml = @"<html xmlns:v='urn:schemas-microsoft-com:vml'
xmlns:o='urn:schemas-microsoft-com:office:office'
xmlns:w='urn:schemas-microsoft-com:office:word'
xmlns:m='http://schemas.microsoft.com/office/2004/12/omml'
xmlns='http://www.w3.org/TR/REC-html40'>

<head>
<meta http-equiv=Content-Type content='text/html; charset=utf-8'>
<meta name=ProgId content=Word.Document>
<meta name=Generator content='Microsoft Word 15'>
<meta name=Originator content='Microsoft Word 15'>
<link rel=File-List href='Documento%20html.fld/filelist.xml'>
<link rel=themeData href='Documento%20html.fld/themedata.thmx'>
<link rel=colorSchemeMapping href='Documento%20html.fld/colorschememapping.xml'>
</head>

<body lang=ES-CO link=blue vlink='#954F72' style='tab-interval:35.4pt;
word-wrap:break-word'>

<div class=WordSection1>

<div>

<div>

<div style='margin-top:5.0pt;margin-bottom:5.0pt'>

<div>

<div>

<div>

<div style='margin-right:22.5pt'>

<h1 style='text-align:center;'><b><span
lang=ES-US style='mso-fareast-font-family:'Times New Roman';color:black;
mso-themecolor:text1'>POLÍTICAS Y CONDICIONES</span></b><b><span lang=ES-US
style='font-size:13.0pt;line-height:107%;font-family:'Calibri',sans-serif;
mso-ascii-theme-font:minor-latin;mso-fareast-font-family:'Times New Roman';
mso-hansi-theme-font:minor-latin;mso-bidi-font-family:'Times New Roman';
mso-bidi-theme-font:minor-bidi;color:black;mso-themecolor:text1'><o:p></o:p></span></b></h1>

</div>

</div>

</div>

</div>

</div>

</div>

</div>

<div>

<div>

<div>

<div>

<div>

<div>

<div style='margin-top:5.0pt;margin-bottom:5.0pt'>

<div>

<div>

<h2 style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='color:black;mso-themecolor:text1'><o:p>&nbsp;</o:p></span></b></h2>

<h2 style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='color:black;mso-themecolor:text1'>POLÍTICA DE SEGURIDAD Y
PRIVACIDAD<o:p></o:p></span></b></h2>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Lanvidex SAS </span></b><span lang=ES-US style='border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>&nbsp;</span><span lang=ES-US>se
compromete a respetar el derecho de reserva e intimidad de todos sus usuarios
en la plataforma tecnológica compuesta por página web, aplicación móvil y redes
sociales, <span style='mso-spacerun:yes'> </span>a todos usuarios que ingresen <span
style='mso-spacerun:yes'> </span>datos a la organización LANVIDEX SAS.<span
style='mso-spacerun:yes'>  </span>A continuación se relacionan las políticas,
términos y condiciones en los cuales se registrará, protegerá y gestionará toda
la información recaudada.</span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:13.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A'>&nbsp;<o:p></o:p></span></p>

<h2 style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='color:black;mso-themecolor:text1'>POLÍTICA DE PRIVACIDAD<o:p></o:p></span></b></h2>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi'>Lanvidex
SAS&nbsp;para el <span style='mso-spacerun:yes'> </span>desarrollo de <span
style='mso-spacerun:yes'> </span>su objeto social o actividad, cuenta con la
siguiente información de los usuarios en una base de datos : nombre completo,
número de identificación, teléfono de contacto , dirección, correo electrónico
y toda información necesaria para atender el objeto social del proyecto <span
class=SpellE>IxraNix</span>. El objetivo de la información recaudada será: </span><span
lang=ES-US style='font-size:13.0pt;font-family:'Arial',sans-serif;color:#0A0A0A;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'><o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:13.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A'><o:p>&nbsp;</o:p></span></p>

<p class=MsoListParagraphCxSpFirst style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l11 level1 lfo12;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin'><span
style='mso-list:Ignore'>1.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><span lang=ES-US>Notificaciones a usuarios en
todo lo relacionado al proyecto <span class=SpellE>IxraNix</span>, canales utilizados:
llamadas telefónicas, mensajes de texto, correo electrónico, redes sociales.</span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l11 level1 lfo12;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin'><span
style='mso-list:Ignore'>2.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><span lang=ES-US>Realización de actividades
comerciales, de mercadeo y publicitarias de la compañía y todo tipo de aliados
comerciales. </span></p>

<p class=MsoListParagraphCxSpLast style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l11 level1 lfo12;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin'><span
style='mso-list:Ignore'>3.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><span lang=ES-US>Socialización de toda la
información del proyecto <span class=SpellE>IxraNix</span>, como noticias,
beneficios, promociones y toda información de valor para el usuario.</span></p>

<p class=MsoNormal style='margin-bottom:0cm;text-align:justify;text-justify:
inter-ideograph;line-height:19.5pt;vertical-align:baseline'><span lang=ES-US
style='font-size:13.0pt;font-family:'Arial',sans-serif;mso-fareast-font-family:
'Times New Roman';color:#0A0A0A'><span style='mso-spacerun:yes'> </span></span><span
lang=ES-US style='font-size:13.0pt;font-family:'Arial',sans-serif;color:#0A0A0A'><o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi'>La
información personal de las Profesionales de Belleza y <span
style='mso-spacerun:yes'> </span>usuarios interesados en contactar estos
profesionales serán utilizados por&nbsp;Lanvidex <span
style='mso-spacerun:yes'> </span>S.A.S&nbsp;con el siguiente objetivo:<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:13.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A'><o:p>&nbsp;</o:p></span></p>

<p class=MsoListParagraphCxSpFirst style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l9 level1 lfo11;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin'><span
style='mso-list:Ignore'>1.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><span lang=ES-US>Notificaciones a usuarios en
todo lo relacionado al proyecto <span class=SpellE>IxraNix</span>, canales
utilizados: llamadas telefónicas, mensajes de texto, correo electrónico, redes
sociales.</span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l9 level1 lfo11;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin'><span
style='mso-list:Ignore'>2.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><span lang=ES-US>Realización de actividades
comerciales, de mercadeo y publicitarias de la compañía y todo tipo de aliados
comerciales. </span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l9 level1 lfo11;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin'><span
style='mso-list:Ignore'>3.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><span lang=ES-US>Socialización de toda la
información del proyecto <span class=SpellE>IxraNix</span>, como noticias,
beneficios, promociones y toda información de valor para el usuario.</span></p>

<p class=MsoListParagraphCxSpLast style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l9 level1 lfo11;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin'><span
style='mso-list:Ignore'>4.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><span lang=ES-US>Estudio de antecedentes
judiciales, administrativos y laborales. La información personal no será
utilizada con propósitos diferentes a los aquí manifestados, sin embargo, podrá
ser divulgada por&nbsp;Lanvidex S.A.S&nbsp;cuando así sea requerido por la ley;
una orden judicial; o una autoridad competente en ejercicio de sus funciones.</span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:13.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A'><o:p>&nbsp;</o:p></span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>Lanvidex SAS&nbsp;podrá llevar a cabo el tratamiento de los datos
personales en sus propios servidores o en aquellos provistos por un tercero
especializado en la materia con fundamento en los acuerdos que se realicen por
parte de la entidad para tal objeto.</span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>En caso de que se comparta la información con terceras personas para
el cumplimiento de los fines aquí establecidos, tales como <span class=SpellE>call</span>
y <span class=SpellE>contact</span> centers y empresas dedicadas a la
realización de estudios de mercado, estadísticos o encuestas, estos terceros
estarán igualmente sujetos a las mismas obligaciones de confidencialidad en el
manejo de la información a que está sujeto Lanvidex S.A.S&nbsp;con las
limitaciones legales impuestas por las leyes aplicables sobre la materia en
Colombia.</span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>Si usted no quiere seguir recibiendo notificaciones de <span
class=SpellE>lanvidex</span> S.A.S, podrá retirarse de nuestra lista enviando un
correo electrónico a&nbsp;info@app-belleza.example</span></p>

<h4 style='margin-top:0cm;mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span
lang=ES-US style='font-size:13.5pt;font-family:Helvetica;mso-fareast-font-family:
'Times New Roman';mso-bidi-font-family:Arial;color:#333333'><o:p>&nbsp;</o:p></span></b></h4>

<h4 style='margin-top:0cm;mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span
lang=ES-US style='font-size:13.5pt;font-family:Helvetica;mso-fareast-font-family:
'Times New Roman';mso-bidi-font-family:Arial;color:#333333'><o:p>&nbsp;</o:p></span></b></h4>

<h2><b><span lang=ES-US style='color:black;mso-themecolor:text1'>DATOS DE
MENORES Y SENSIBLES<o:p></o:p></span></b></h2>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Lanvidex SAS&nbsp;</span><span lang=ES-US>en el ejercicio de sus
actividades, intermediación entre profesionales y usuario <span class=SpellE>inetersados</span>
en sus servicios , podrá realizar el tratamiento de datos de menores de edad en
desarrollo de sus actividades. Lanvidex SAS, ante la imposibilidad de realizar
las verificaciones pertinentes, entiende que cada vez que un menor se inscribe
como usuario de los servicios de la entidad y proporciona su información
personal, la actualiza o la modifica, se encuentra acompañado de un adulto
responsable que aprueba su actuación.</span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>Sin embargo<span style='border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>&nbsp;Lanvidex SAS&nbsp;&nbsp;</span>hace
claridad en que el manejo de datos de menores se hará siempre en su beneficio y
en todo caso con respeto por el interés superior de los niños, niñas y
adolescentes y sus derechos fundamentales.</span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Lanvidex SAS&nbsp;</span><span lang=ES-US> en lo posible, no realiza
el tratamiento de datos sensibles, sin embargo, en caso de ser requerido, tiene
establecida la posibilidad para el titular de los datos de no responder a
preguntas o circunstancias que puedan involucrar esta categoría de datos.</span></p>

<h2 style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='color:black;mso-themecolor:text1'>COOKIES</span></b><span
lang=ES-US style='font-size:13.5pt;line-height:107%;font-family:Helvetica;
mso-fareast-font-family:'Times New Roman';color:#333333'><o:p></o:p></span></h2>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>Cuando usted ingresa a la página Web de<span style='border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>l proyecto <span class=SpellE>IxraNix</span>
o de la compaña Lanvidex SAS</span>, se puede guardar alguna información en forma
de «cookie» o archivos similares que se bajan automáticamente a sus
computadores. Las «Cookies» dejan, entre otras cosas, que nuestra página Web y
nuestra publicidad sean modificadas de acuerdo a los gustos e intereses de
nuestros clientes. Las «Cookies» no son dañinas. No son programas que le harán
daño a su computador y su información personal no podrá ser recogida a través
de éstas.</span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>Si usted desea inhabilitar estas «cookies», la mayoría de los
buscadores de Internet le dejarán borrar «cookies» del disco duro de su
computador. También puede prevenir que se queden guardadas o recibir una señal
antes que alguna «cookie» sea guardada. Usted debe leer las instrucciones de su
buscador de Internet o la pantalla de ayuda para aprender más sobre estas
funciones.</span></p>

<h2><b><span lang=ES-US style='color:black;mso-themecolor:text1'>SEGURIDAD<o:p></o:p></span></b></h2>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>La seguridad de su información personal estará bajo todos nuestros
protocolos de seguridad informática , <span style='mso-spacerun:yes'> </span>utilizamos
todos los certificados de seguridad y encriptaciones pertinentes para que<span
style='mso-spacerun:yes'>  </span>sea protegida en el proceso de envió y
almacenamiento. La información de nuestros visitantes es guardada y asegurada
en bases de datos protegidas y de accesos no autorizados.</span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>Hacemos todo lo necesario para<span style='mso-spacerun:yes'> 
</span><span style='mso-spacerun:yes'> </span>proteger su información personal
por todos los medios posibles a nuestro alcance técnico, sin embargo no podemos
garantizar totalmente la seguridad de la información que usted envía. Tan
pronto recibimos su información, hacemos todo lo que está a nuestro alcance para
asegurar su información., mantener a salvo las credenciales de acceso son de su
responsabilidad.</span></p>

<p style='margin:0cm;vertical-align:baseline'><span lang=ES-US
style='font-size:13.0pt;font-family:'Arial',sans-serif;color:#0A0A0A'><o:p>&nbsp;</o:p></span></p>

<h2><b><span lang=ES-US style='color:black;mso-themecolor:text1'>LINKS A OTROS
SITIOS WEB<o:p></o:p></span></b></h2>

<p class=MsoNormal><span lang=ES-US>No podemos certificar que la información
personal que usted envía a cualquier página Web que esté vinculada a la nuestra
esté segura. </span></p>

<p style='margin:0cm;vertical-align:baseline'><span lang=ES-US
style='font-size:13.0pt;font-family:'Arial',sans-serif;color:#0A0A0A'><o:p>&nbsp;</o:p></span></p>

<h4 style='margin-top:0cm;mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span
lang=ES-US style='font-size:13.0pt;color:black;mso-themecolor:text1;font-style:
normal'>DERECHOS Y SU EJERCICIO <o:p></o:p></span></b></h4>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi'>Toda
persona natural que actúe en tal condición y no en razón de ser representante
de una persona jurídica o en su calidad de comerciante en relación con los
actos propios de sus labores cotidianas, tiene derecho a verificar al menos una
vez al mes, corregir, actualizar o solicitar la eliminación de cualquier
información personal solicitada y proveída a&nbsp;Lanvidex S.A.S.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi'><o:p>&nbsp;</o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi'>Si
la información esté siendo objeto de tratamiento por parte de&nbsp;Lanvidex SAS&nbsp;en
razón de existir una relación de tipo legal o contractual entre el titular de
los datos y la entidad, el derecho a solicitar la supresión se verá limitado hasta
la finalización de las relaciones que se mantengan.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi'><o:p>&nbsp;</o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi'>Para
el ejercicio de los derechos aquí establecidos los titulares de la información
podrán contactarse con&nbsp;La Lanvidex SAS&nbsp;a través del área de servicio al
cliente en la siguiente página web de la entidad: www.app-belleza.example y las
solicitudes serán atendidas de acuerdo con los tiempos establecidos para el
efecto en las leyes de protección de datos vigentes en el momento.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi'><o:p>&nbsp;</o:p></span></p>

<h2 style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='mso-fareast-font-family:'Times New Roman';color:black;
mso-themecolor:text1'>ACEPTACIÓN DE TÉRMINOS <o:p></o:p></span></b></h2>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>El uso de<span style='mso-spacerun:yes'>  </span>la plataforma
tecnológica compuesta por página web, aplicación móvil y redes sociales<span
style='mso-spacerun:yes'>  </span>implica que usted está de acuerdo con nuestra
Política de Seguridad y Privacidad.</span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Nos<b> </b></span><span lang=ES-US><span
style='mso-spacerun:yes'> </span>reservamos el derecho de modificar la política
de privacidad de la información de carácter personal en cualquier momento. Para
el efecto realizará la publicación de un aviso en la página de internet con
diez (10) días hábiles de antelación a su entrada en vigencia. El uso de la
página de internet de<span style='border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>&nbsp;Lanvidex SAS, del <span
style='mso-spacerun:yes'> </span>proyecto <span class=SpellE>IxraNix</span></span>
o de la aplicación dispuesta para usuarios y Profesionales de Belleza después
de la fecha de entrada en vigencia de la última modificación, indicará la
aceptación a los cambios realizados.</span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='font-size:13.0pt;line-height:107%;font-family:'Calibri Light',sans-serif;
mso-ascii-theme-font:major-latin;mso-fareast-font-family:'Times New Roman';
mso-hansi-theme-font:major-latin;mso-bidi-font-family:'Times New Roman';
mso-bidi-theme-font:major-bidi;color:black;mso-themecolor:text1'>VIGENCIA DE
DATOS <o:p></o:p></span></b></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='font-family:'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Lanvidex SAS &nbsp;</span><span
lang=ES-US style='font-family:'Arial',sans-serif;color:#0A0A0A'>en razón del
servicio que presta a sus usuarios , conservará los datos de registro de unos y
otros de manera indefinida en sus bases de datos, sin embargo estos serán
suprimidos en cualquier momento en que así sea requerido por el usuario o el
afiliado. En tal caso no se recibirá ningún tipo de información adicional de la
empresa y no habrá posibilidad para la prestación de los servicios por parte de
la compañía a menos que se realice una nueva inscripción.</span><span
lang=ES-US style='mso-fareast-font-family:'Times New Roman''><o:p></o:p></span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='font-size:13.0pt;line-height:107%;font-family:'Calibri Light',sans-serif;
mso-ascii-theme-font:major-latin;mso-fareast-font-family:'Times New Roman';
mso-hansi-theme-font:major-latin;mso-bidi-font-family:'Times New Roman';
mso-bidi-theme-font:major-bidi;color:black;mso-themecolor:text1'>INDEMNIZACIÓN<o:p></o:p></span></b></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='font-family:'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Al aceptar estas Condiciones y
al utilizar la </span><span lang=ES-US>plataforma tecnológica compuesta por
página web, aplicación móvil y redes sociales<span style='mso-spacerun:yes'> 
</span>o </span><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>el Servicio, el usuario acuerda que defenderá, indemnizará y
mantendrá indemne&nbsp;a Lanvidex SAS., sus filiares, licenciatario, directivos,
directores, otros usuarios, trabajadores, abogados y agentes ante cualquier
reclamación, costes, daños, pérdidas, responsabilidades y gastos (incluyendo
honorarios y gastos de abogados) derivados de o en relación con:<o:p></o:p></span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='font-family:'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Su violación o incumplimiento
de cualquier condición de estas Condiciones del Usuario o cualquier ley o
reglamento aplicable, se haga o no referencia al mismo en el presente.<o:p></o:p></span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='font-family:'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Su violación de cualquier
derecho de cualquier tercero, incluyendo el personal que presta el servicio, o<o:p></o:p></span></p>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='font-family:'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Su uso correcto o incorrecto de
la Aplicación o el Servicio.<o:p></o:p></span></p>

<p class=MsoNormal style='margin-bottom:0cm;text-align:justify;text-justify:
inter-ideograph;line-height:19.5pt;vertical-align:baseline'><span lang=ES-US
style='font-size:13.0pt;font-family:'Arial',sans-serif;mso-fareast-font-family:
'Times New Roman';color:#0A0A0A'><o:p>&nbsp;</o:p></span></p>

<h2 style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='mso-fareast-font-family:'Times New Roman';color:black;
mso-themecolor:text1'>RESPONSABILIDAD<o:p></o:p></span></b></h2>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>La información, recomendaciones u otros
servicios prestados en o a través plataforma tecnológica compuesta por página
web, aplicación móvil y redes sociales<span style='mso-spacerun:yes'>  </span>o
el Servicio, el Servicio, <span style='mso-spacerun:yes'> </span>la aplicación
son solo información general y no constituyen un aviso. Lanvidex SAS&nbsp;se
ocupará de mantener el Sitio Web y la Aplicación y sus contenidos de forma
razonablemente correcta y actualizada, pero no podrá garantizar que los
contenidos del Sitio Web y la Aplicación carezcan de errores, defectos, malware
y virus y que el Sitio Web o la Aplicación sean correctos, estén actualizados y
sean precisos.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'><o:p>&nbsp;</o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>Lanvidex SAS&nbsp;no será responsable por ningún
daño derivado del uso o de la incapacidad de usar el Sitio Web o la Aplicación,
incluyendo los daños causados por malware, virus o cualquier Información
incorrecta o incompleta de la Información o el Sitio Web o Aplicación, salvo
que este daño se derive de cualquier conducta dolosa o negligencia grave por
parte de Lanvidex SAS<o:p></o:p></span></p>

<h2 style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='color:black;mso-themecolor:text1'>CONDICIONES DE USO<o:p></o:p></span></b></h2>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>Estas Condiciones del Usuario serán aplicables
a su visita y a su uso del sitio web en www.app-belleza.example (el «Sitio web»), el
Servicio y la Aplicación <span class=SpellE>IxraNix</span>, así como a toda la
información, recomendaciones o servicios prestados en o a través del Sitio web
y la Aplicación.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>Por favor, lea estas Condiciones del Usuario
detenidamente antes de acceder al Sitio web o de descargar la Aplicación. Al
acceder al Sitio web, descargar la Aplicación, instalarla, utilizarla o
utilizar el Servicio, usted acepta estas condiciones de uso y se obliga a
cumplirlas. En caso de que usted no esté de acuerdo con lo aquí consignado, por
favor, no acceda al Sitio web ni descargue la Aplicación ni use el Servicio.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>El Sitio web y la Aplicación son operados por
Lanvidex SAS., sociedad por acciones simplificadas, constituida en Colombia, con
domicilio&nbsp;<span class=SpellE>Calle</span> 00 , 00-00 Valle del Cauca,
inscrita en la Cámara de Comercio de Cali.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'><o:p>&nbsp;</o:p></span></p>

<h2 style='text-align:justify;text-justify:inter-ideograph'><b><span
lang=ES-US style='mso-fareast-font-family:'Times New Roman';color:black;
mso-themecolor:text1'>1. Definiciones<o:p></o:p></span></b></h2>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US>Para los fines de las presentes Condiciones del Usuario, serán de
aplicación las siguientes definiciones:</span></p>

<p class=MsoListParagraphCxSpFirst style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l8 level1 lfo13;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='font-family:'Arial',sans-serif;mso-fareast-font-family:Arial;color:#0A0A0A;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'><span
style='mso-list:Ignore'>1.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><b><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Profesional</span></b><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>:&nbsp;Será el tercero que se dedica profesionalmente a la
prestación de servicios de belleza y que se registre como tal.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l8 level1 lfo13;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='font-family:'Arial',sans-serif;mso-fareast-font-family:Arial;color:#0A0A0A;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'><span
style='mso-list:Ignore'>2.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><b><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Cliente</span></b><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>:&nbsp;Será el usuario final de los servicios prestados por las
Profesionales de Belleza que se registre como tal.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-bottom:0cm;mso-add-space:
auto;text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;
mso-list:l8 level1 lfo13;tab-stops:list 36.0pt;vertical-align:baseline'><![if !supportLists]><span
lang=ES-US style='font-family:'Arial',sans-serif;mso-fareast-font-family:Arial;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'><span style='mso-list:Ignore'>3.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><b><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Usuarios</span></b><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>:&nbsp;Profesionales y Clientes.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-bottom:0cm;mso-add-space:
auto;text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;
mso-list:l8 level1 lfo13;tab-stops:list 36.0pt;vertical-align:baseline'><![if !supportLists]><span
lang=ES-US style='font-family:'Arial',sans-serif;mso-fareast-font-family:Arial;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'><span style='mso-list:Ignore'>4.<span style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp;
</span></span></span><![endif]><b><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Servicio</span></b><span lang=ES-US style='font-family:'Arial',sans-serif;
color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>:&nbsp;Todos los servicios prestados por la Profesional a través
de la plataforma tecnológica compuesta por página web, aplicación móvil y redes
sociales. Lanvidex SAS por medio de este proyecto <span class=SpellE>IxraNix</span>
solo será un intermediario entre el Profesional y el Cliente.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpLast style='margin-top:5.0pt;margin-right:0cm;
margin-bottom:0cm;margin-left:36.0pt;mso-add-space:auto;text-align:justify;
text-justify:inter-ideograph;line-height:19.5pt;vertical-align:baseline'><span
lang=ES-US style='font-size:13.0pt;font-family:'Arial',sans-serif;mso-fareast-font-family:
'Times New Roman';color:#0A0A0A'><o:p>&nbsp;</o:p></span></p>

<h4 style='margin-top:0cm;text-align:justify;text-justify:inter-ideograph;
mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span lang=ES-US
style='font-size:13.0pt;mso-fareast-font-family:'Times New Roman';color:black;
mso-themecolor:text1;font-style:normal'>2. ¿Qué servicios presta&nbsp;<span
class=SpellE>Ixranix</span>?<o:p></o:p></span></b></h4>

<p class=MsoNormal style='text-align:justify;text-justify:inter-ideograph'><span
lang=ES-US style='font-family:'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Lanvidex SAS a través de su
proyecto <span class=SpellE>IxraNix</span> y toda su plataforma tecnológica
compuesta </span><span lang=ES-US>por página web, aplicación móvil y redes
sociales<span style='mso-spacerun:yes'>  </span></span><span lang=ES-US
style='font-family:'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'><span
style='mso-spacerun:yes'> </span>ofrece <span
style='mso-spacerun:yes'> </span>un servicio de intermediación que facilita el
contacto entre terceros que se dedican profesionalmente a la prestación de
servicios de belleza y sus clientes, <span style='mso-spacerun:yes'> </span>los
usuarios finales de estos servicios, entre&nbsp;Lanvidex SAS, su proyecto <span
class=SpellE>IxraNix</span> y las profesionales de belleza no existe relación
laboral ni subordinación o dependencia de ningún tipo. Mediante el
sistema,&nbsp;Lanvidex SAS. permite que el Cliente de las profesionales, se
registre, ubique y contacte rápidamente a un profesional. Lanvidex SAS <span
style='mso-spacerun:yes'> </span>recibe una comisión fija por servicio que<span
style='mso-spacerun:yes'>  </span>las profesionales <span
style='mso-spacerun:yes'> </span>presten usando la plataforma tecnológica <span
class=SpellE>IxraNix</span>.<o:p></o:p></span></p>

<h4 style='margin-top:0cm;text-align:justify;text-justify:inter-ideograph;
mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span lang=ES-US
style='font-size:13.0pt;mso-fareast-font-family:'Times New Roman';color:black;
mso-themecolor:text1;font-style:normal'>3. Contrato entre usuario y&nbsp;Lanvidex
SAS <o:p></o:p></span></b></h4>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>Al utilizar la Aplicación o el Servicio
suscribirá un contrato con&nbsp;Lanvidex SAS(el «Contrato»). Para poder utilizar
la Aplicación o el Servicio, en primer lugar deberá registrarse en&nbsp;<span
class=SpellE>IxraNix</span>.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>El usuario declara tener 18 años o más para
usar el Servicio o la Aplicación. Si reside en una jurisdicción que restringe
el uso del Servicio o la Aplicación por motivos de edad o restringe la
capacidad de suscribir contratos como el presente por motivos de edad, deberá
respetar estos límites de edad y abstenerse de utilizar el Servicio y la
Aplicación.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>El usuario declara que de ser una persona
física, es mayor de edad para formalizar un contrato vinculante o que si se
registra en nombre de una persona jurídica está autorizado para formalizar y
vincular a la misma a estas Condiciones del Usuario y registrarse para el Servicio
y la Aplicación.<o:p></o:p></span></p>

<h4 style='margin-top:0cm;text-align:justify;text-justify:inter-ideograph;
mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span lang=ES-US
style='font-size:13.5pt;font-family:Helvetica;mso-fareast-font-family:'Times New Roman';
mso-bidi-font-family:Arial;color:#333333'><o:p>&nbsp;</o:p></span></b></h4>

<h4 style='margin-top:0cm;text-align:justify;text-justify:inter-ideograph;
mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span lang=ES-US
style='font-size:13.0pt;mso-fareast-font-family:'Times New Roman';color:black;
mso-themecolor:text1;font-style:normal'>4. Registro<o:p></o:p></span></b></h4>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>Para poder utilizar el servicio de
intermediación brindado por&nbsp;La Lanvidex SAS., deberá registrarse como
usuario. Al registrarse, estará obligado a facilitar a&nbsp;Lanvidex SAS. su
información personal, su número de teléfono, los datos de su tarjeta de crédito
y todos los datos adicionales requeridos para llenar el formulario. Tras
terminar adecuadamente el registro,&nbsp;Lanvidex <span class=SpellE>SASle</span>
facilitará una cuenta personal a la que podrá acceder con la contraseña que elija.
El registro se someterá a estas condiciones:<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Arial',sans-serif;color:#0A0A0A;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'><o:p>&nbsp;</o:p></span></p>

<p class=MsoListParagraphCxSpFirst style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l3 level1 lfo14;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'><span style='mso-list:Ignore'>1.<span
style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp; </span></span></span><![endif]><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>El usuario deberá garantizar que la información proporcionada
a&nbsp;Lanvidex SAS. es precisa y completa.&nbsp;Lanvidex SAS. no tiene la
obligación de supervisar o controlar la información, pero tendrá derecho, en
todo momento, a comprobar la información facilitada y a denegar el Servicio o
el uso de la Aplicación o de la página Web, sin explicar sus motivos.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l3 level1 lfo14;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'><span style='mso-list:Ignore'>2.<span
style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp; </span></span></span><![endif]><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Solo las personas que tienen la capacidad legal están autorizados
para hacer uso del Servicio prestado por&nbsp;Lanvidex SAS Las personas que no
cuenten con esta capacidad, entre ellos los menores de edad, deben ser
asistidas por sus representantes legales.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l3 level1 lfo14;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'><span style='mso-list:Ignore'>3.<span
style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp; </span></span></span><![endif]><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>La profesional de belleza acepta que para registrarse deberá pasar
una evaluación con el fin de ser aceptado por&nbsp;Lanvidex SAS quien puede
rehusarse o cancelar la cuenta del usuario en cualquier momento, ya sea por
quejas o por políticas internas.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l3 level1 lfo14;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'><span style='mso-list:Ignore'>4.<span
style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp; </span></span></span><![endif]><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Lanvidex SAS se reserva el derecho de usar cualquier acción legal
posible para identificar a los usuarios, así como requerir, en cualquier
momento, documentación extra que se considere apropiada para verificar la
información personal del usuario.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpMiddle style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l3 level1 lfo14;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'><span style='mso-list:Ignore'>5.<span
style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp; </span></span></span><![endif]><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>Lanvidex SAS<span style='mso-spacerun:yes'>  </span>no se responsabiliza
por cualquier daño como resultado de la pérdida o mal uso de la clave por parte
de terceros. El usuario es el único responsable por ello.<o:p></o:p></span></p>

<p class=MsoListParagraphCxSpLast style='margin-top:5.0pt;mso-add-space:auto;
text-align:justify;text-justify:inter-ideograph;text-indent:-18.0pt;mso-list:
l3 level1 lfo14;tab-stops:list 36.0pt'><![if !supportLists]><span lang=ES-US
style='mso-fareast-font-family:Calibri;mso-fareast-theme-font:minor-latin;
mso-bidi-font-family:Calibri;mso-bidi-theme-font:minor-latin;border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'><span style='mso-list:Ignore'>6.<span
style='font:7.0pt 'Times New Roman''>&nbsp;&nbsp;&nbsp;&nbsp; </span></span></span><![endif]><span
lang=ES-US style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
padding:0cm'>No se puede transferir por ningún motivo, el registro del usuario
a terceras personas.<o:p></o:p></span></p>

<p class=MsoNormal style='margin-top:0cm;margin-right:0cm;margin-bottom:0cm;
margin-left:36.0pt;line-height:19.5pt;vertical-align:baseline'><span
lang=ES-US style='font-size:13.0pt;font-family:'Arial',sans-serif;mso-fareast-font-family:
'Times New Roman';color:#0A0A0A'><o:p>&nbsp;</o:p></span></p>

<h4 style='margin-top:0cm;text-align:justify;text-justify:inter-ideograph;
mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span lang=ES-US
style='font-size:13.0pt;mso-fareast-font-family:'Times New Roman';color:black;
mso-themecolor:text1;font-style:normal'>5. ¿Cómo usar el servicio y la
Aplicación?<o:p></o:p></span></b></h4>

<p class=MsoNormal style='margin-top:5.0pt;text-align:justify;text-justify:
inter-ideograph'><span lang=ES-US style='border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>La Aplicación le permitirá al
Cliente enviar una solicitud de servicio a una Profesional. El receptor de GPS
— que deberá estar instalado en el dispositivo móvil (Smartphone en el que haya
descargado la Aplicación — detectará la ubicación del Cliente y se la enviará
la información de la misma a la Profesional. La Profesional será la única que
podrá decidir aceptar o rechazar cada solicitud de servicio. Si la Profesional acepta
una solicitud, la Aplicación se lo notificará y le ofrecerá al Cliente
información relativa a la Profesional de Belleza , incluyendo su nombre y
tarifa de servicio al Cliente — y la posibilidad de prestar el servicio.<o:p></o:p></span></p>

<h4 style='margin-top:0cm;text-align:justify;text-justify:inter-ideograph;
line-height:12.0pt;vertical-align:baseline'><b><span lang=ES-US
style='mso-fareast-font-family:'Times New Roman';color:black;mso-themecolor:
text1;font-style:normal'>Aplicación de la Profesional:</span></b><b><span
lang=ES-US style='font-size:13.0pt;mso-fareast-font-family:'Times New Roman';
color:black;mso-themecolor:text1;font-style:normal'><o:p></o:p></span></b></h4>

<p class=MsoNormal style='margin-top:5.0pt;text-align:justify;text-justify:
inter-ideograph'><span lang=ES-US style='border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Al iniciar sesión, la
profesional de belleza puede cambiar el estado a activa, lo cual permite que el
dispositivo envíe la ubicación (GPS) para visualizar los servicios en un radio
de 5 kilómetros. También informa a los usuarios de la aplicación del cliente,
la ubicación (GPS) de la profesional al momento de ir en camino a realizar el
servicio.<br>
Al cambiar el estado como no disponible, el servicio de ubicación (GPS) se deja
de utilizar.&nbsp;<o:p></o:p></span></p>

<p class=MsoNormal style='margin-top:5.0pt;text-align:justify;text-justify:
inter-ideograph'><span lang=ES-US style='border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Lanvidex SAS hará cuanto sea
posible razonablemente para ponerle en contacto con una Profesional de belleza
para obtener los servicios, con sujeción a la disponibilidad de las Profesional
de belleza en su ubicación o sus cercanías en el momento de su solicitud de
servicios.<o:p></o:p></span></p>

<p class=MsoNormal style='margin-top:5.0pt;text-align:justify;text-justify:
inter-ideograph'><span lang=ES-US style='border:none windowtext 1.0pt;
mso-border-alt:none windowtext 0cm;padding:0cm'>Al objeto de evitar cualquier
duda:&nbsp;Lanvidex SAS. por sí mismo no presta servicios de belleza, como manicure,
pedicure u otras y no tiene a cargo Profesionales. La Profesional de belleza es
quien decide ofrecer estos servicios, que se pueden solicitar mediante el uso
de la Aplicación o de la página Web.&nbsp;Lanvidex SAS solo actúa como
intermediario entre el Cliente y las Profesionales de belleza, para facilitar
el contacto entre estos. Por lo tanto, la prestación de los servicios por parte
de las Profesionales de Belleza estará sujeta al acuerdo suscrito entre el
Cliente y las profesionales.&nbsp;Lanvidex SAS no será nunca una parte de este
acuerdo.<o:p></o:p></span></p>

<p style='margin:0cm;vertical-align:baseline'><span lang=ES-US
style='font-size:11.0pt;font-family:'Calibri',sans-serif;mso-ascii-theme-font:
minor-latin;mso-hansi-theme-font:minor-latin;mso-bidi-font-family:'Times New Roman';
mso-bidi-theme-font:minor-bidi;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>Solo podrá acceder al servicio utilizando
medios autorizados. Es responsabilidad del usuario asegurarse de que descarga
la Aplicación correcta para su dispositivo.&nbsp;Lanvidex SAS. no será
responsable si no tiene un dispositivo móvil compatible o si descarga la
versión errónea de la Aplicación para su dispositivo móvil.&nbsp;Lanvidex SAS. se
reserva el derecho a finalizar el servicio y el uso de la Aplicación en caso de
que utilice el la Aplicación con un dispositivo incompatible o no autorizado.<o:p></o:p></span></p>

<p style='margin:0cm;vertical-align:baseline'><span lang=ES-US
style='font-size:11.0pt;font-family:'Calibri',sans-serif;mso-ascii-theme-font:
minor-latin;mso-hansi-theme-font:minor-latin;mso-bidi-font-family:'Times New Roman';
mso-bidi-theme-font:minor-bidi;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'><o:p>&nbsp;</o:p></span></p>

<p style='margin:0cm;vertical-align:baseline'><span lang=ES-US
style='font-size:11.0pt;font-family:'Calibri',sans-serif;mso-ascii-theme-font:
minor-latin;mso-hansi-theme-font:minor-latin;mso-bidi-font-family:'Times New Roman';
mso-bidi-theme-font:minor-bidi;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>Al utilizar la Aplicación o la página Web, el
usuario acuerda, asimismo, que:<o:p></o:p></span></p>

<ol style='margin-top:0cm' start=1 type=1>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>Solo utilizará o descargará la aplicación exclusivamente para
     su uso personal y no la revenderá a un tercero.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No autorizará a otros a usar su cuenta.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No cederá ni transferirá de otro modo su cuenta a ninguna otra
     persona o entidad legal.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No utilizará una cuenta que esté sujeta a cualquier derecho
     de una persona que no sea el usuario sin la autorización adecuada.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No utilizará la Aplicación o la página Web con fines
     ilícitos, incluyendo, sin limitación, para enviar o almacenar ningún
     material ilegal o con fines fraudulentos.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No utilizará la Aplicación para causar molestias, trastornos
     o inconvenientes.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No perjudicará el funcionamiento adecuado de la red.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No tratará de dañar la Aplicación de ningún modo.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No copiará ni distribuirá la Aplicación ni ningún contenido
     de&nbsp;Lanvidex SAS. sin el permiso escrito de&nbsp;Lanvidex SAS<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>Guardará de forma segura y confidencial la contraseña de su
     cuenta y cualquier identificación facilitada para permitirle acceder a la
     Aplicación.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>Facilitará a&nbsp;Lanvidex SAS. toda las pruebas de identidad
     que le solicitemos razonablemente.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>Solo utilizará un punto de acceso o cuenta de datos 3G (AP)
     que esté autorizado a usar.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>Es consciente de que al solicitar servicios de belleza por
     SMS (de estar disponible en su jurisdicción), se aplicarán cargos de
     mensajería estándar.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>No utilizará el servicio o la Aplicación con un dispositivo
     incompatible o no autorizado.<o:p></o:p></span></li>
 <li class=MsoNormal style='margin-bottom:0cm;line-height:19.5pt;mso-list:l1 level1 lfo6;
     tab-stops:list 36.0pt;vertical-align:baseline'><span lang=ES-US
     style='border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;
     padding:0cm'>Cumplirá con toda la legislación aplicable de su país de
     residencia y del país, estado o ciudad en el que se encuentre al usar la
     Aplicación o el servicio.<o:p></o:p></span></li>
</ol>

<p style='margin:0cm;vertical-align:baseline'><span lang=ES-US
style='font-size:11.0pt;font-family:'Calibri',sans-serif;mso-ascii-theme-font:
minor-latin;mso-hansi-theme-font:minor-latin;mso-bidi-font-family:'Times New Roman';
mso-bidi-theme-font:minor-bidi;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'><o:p>&nbsp;</o:p></span></p>

<p style='margin:0cm;vertical-align:baseline'><span lang=ES-US
style='font-size:11.0pt;font-family:'Calibri',sans-serif;mso-ascii-theme-font:
minor-latin;mso-hansi-theme-font:minor-latin;mso-bidi-font-family:'Times New Roman';
mso-bidi-theme-font:minor-bidi;border:none windowtext 1.0pt;mso-border-alt:
none windowtext 0cm;padding:0cm'>Lanvidex SAS. se reserva el derecho a terminar
inmediatamente el servicio y el uso de la Aplicación en caso de que incumpla
alguna de las normas anteriores.<o:p></o:p></span></p>

<h4 style='margin-top:0cm;mso-line-height-alt:12.0pt;vertical-align:baseline'><b><span
lang=ES-US style='font-size:13.5pt;font-family:Helvetica;mso-fareast-font-family:
'Times New Roman';mso-bidi-font-family:Arial;color:#333333'><o:p>&nbsp;</o:p></span></b></h4>

<p style='margin:0cm;vertical-align:baseline'><b><span lang=ES-US
style='font-family:'Calibri Light',sans-serif;mso-ascii-theme-font:major-latin;
mso-fareast-font-family:'Times New Roman';mso-hansi-theme-font:major-latin;
mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:major-bidi;
color:black;mso-themecolor:text1'>6. Pago<o:p></o:p></span></b></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'>Lanvidex
SAS. le cobrará al Cliente por los servicios prestados por la profesional en
nombre del mismo. El Cliente acuerda pagar todos los servicios que adquiera de
la profesional y que&nbsp;Lanvidex SAS. podrá cobrar, en la cuenta de la tarjeta
de crédito que facilitó al registrarse para el Servicio, los servicios de belleza
(incluyendo cualquier impuesto o tasas posteriores, según sea de aplicación)
que correspondan o estén asociados a su cuenta. El Cliente será responsable del
pago puntual de todas las tasas y de facilitar a&nbsp;Profesional. una cuenta
de su tarjeta de crédito para el pago de todas las tasas en todo momento. Los
pagos realizados no son reembolsables.<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'>Lanvidex
SAS. utiliza el procesador de pago de un tercero (el «Procesador de Pago») para
vincular su cuenta de la tarjeta de crédito a la Aplicación y al Servicio. El
procesamiento de pagos o créditos, según sea de aplicación, con respecto al uso
que haga de la Aplicación y el Servicio estará sujeto a las condiciones y
políticas de privacidad del Procesador del Pago y el emisor de su tarjeta de
crédito además de a estas Condiciones del Usuario.&nbsp;Lanvidex SAS. no será
responsable de ningún error del Procesador de Pago. En relación con su uso de
los Servicios,&nbsp;Lanvidex SAS. obtendrá determinados datos de la transacción,
que&nbsp;Lanvidex SAS <span style='mso-spacerun:yes'> </span>utilizará únicamente
con arreglo a su Privacidad y a su Aviso de Cookies.<o:p></o:p></span></p>

<p style='margin:0cm;vertical-align:baseline'><b><span lang=ES-US
style='font-family:'Calibri Light',sans-serif;mso-ascii-theme-font:major-latin;
mso-fareast-font-family:'Times New Roman';mso-hansi-theme-font:major-latin;
mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:major-bidi;
color:black;mso-themecolor:text1'><o:p>&nbsp;</o:p></span></b></p>

<p style='margin:0cm;vertical-align:baseline'><b><span lang=ES-US
style='font-family:'Calibri Light',sans-serif;mso-ascii-theme-font:major-latin;
mso-fareast-font-family:'Times New Roman';mso-hansi-theme-font:major-latin;
mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:major-bidi;
color:black;mso-themecolor:text1'>7. Limitación de responsabilidad<o:p></o:p></span></b></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'>Al
aceptar estas Condiciones y al utilizar la Aplicación o el Servicio, el usuario
acuerda que defenderá, indemnizará y mantendrá indemne a&nbsp;Lanvidex SAS., sus
filiares, licenciatario, directivos, directores, otros usuarios, trabajadores,
abogados y agentes ante cualquier reclamación, costes, daños, pérdidas,
responsabilidades y gastos (incluyendo honorarios y gastos de abogados)
derivados de o en relación con:<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'>Su
violación o incumplimiento de cualquier condición de estas Condiciones del
Usuario o cualquier ley o reglamento aplicable, se haga o no referencia al
mismo en el presente;<o:p></o:p></span></p>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'>Su
violación de cualquier derecho de cualquier tercero, incluyendo el personal que
presta el servicio, o<o:p></o:p></span></p>

</div>

</div>

</div>

</div>

</div>

</div>

</div>

</div>

</div>

<p style='margin:0cm;text-align:justify;text-justify:inter-ideograph;
vertical-align:baseline'><span lang=ES-US style='font-size:11.0pt;font-family:
'Calibri',sans-serif;mso-ascii-theme-font:minor-latin;mso-hansi-theme-font:
minor-latin;mso-bidi-font-family:'Times New Roman';mso-bidi-theme-font:minor-bidi;
border:none windowtext 1.0pt;mso-border-alt:none windowtext 0cm;padding:0cm'>Su
uso correcto o incorrecto de la Aplicación o el Servicio.</span></p>

</div>

</body>

</html>
";
        // Wraps the markup string so the WebView renders content supplied in memory instead of
        // loading a URL. Only the Html property is set, and whatever the string holds at this
        // moment is what the page shows.
        HtmlWebViewSource hws = new HtmlWebViewSource{
            Html = policyhtml
        };
                        
        // Root container. It starts empty and receives its only child in AgregarVistas.
        viewLegal = new RelativeLayout();
        // Creates the web view with its source already assigned, so the content is in place by the
        // time AgregarVistas puts the view into the layout and the layout onto the page.
        contenidoPoliticas = new WebView{
            Source = hws,
            
        };
    }

    /// <summary>
    /// Places the web view so it fills the layout, then makes the layout the page's Content. It
    /// relies on CrearVistas having already filled both fields.
    /// </summary>
    void AgregarVistas()
    {
        // RelativeLayout.Children.Add takes the view followed by constraints for x, y, width and
        // height, in that order. Each lambda receives the parent layout p. The lambdas are
        // evaluated during layout rather than once here, so a change in the parent's size, such as
        // a rotation, resizes the web view again. This gives the web view the layout's full size
        // instead of a size it would measure on its own.
        viewLegal.Children.Add(contenidoPoliticas,
                       Constraint.RelativeToParent((p) =>
                       {
                           // Left edge pinned to the layout's left edge.
                           return 0;
                       }),
                       Constraint.RelativeToParent((p) =>
                       {
                           // Top edge pinned to the layout's top edge, so the web view begins
                           // directly below whatever the page puts above its Content.
                           return 0;
                       }),
                       Constraint.RelativeToParent((p) =>
                       {
                           // Width follows the parent exactly. With the left edge at 0, a
                           // 360-unit-wide layout gives a web view spanning 0 to 360, with no side
                           // margin.
                           return p.Width;
                       }),
                       Constraint.RelativeToParent((p) =>
                       {
                           // Height follows the parent exactly. Together with the other three
                           // constraints, a 360 by 640 layout gives the web view the bounds (0, 0,
                           // 360, 640), and any scrolling of the long document happens inside the
                           // web view.
                           return p.Height;
                       }));
        // Installs the layout as the page content. Until this assignment the web view is built but
        // not shown.
        Content = viewLegal;
    }

    void AgregarEventosControles()
    {
        
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
    }
}
}
