using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using VALLAREX.Configuration;
using VALLAREX.Windows.Common;
using VALLAREX.SIO.Client.Libraries.Windows.Forms;

namespace VALLAREX.SIO.Client.Libraries.Utilities
{
	/// <summary>
	/// Stato globale del client SIO: percorsi, flag, dati del client, colori, font e preferenze.
	/// Start e GenericFunctions valorizzano i dati di sessione; Initialize legge e Store salva le
	/// preferenze dell'utente (sezione "Preferenze" del prodotto, file di configurazione per utente).
	/// </summary>
	public class SIOParameter
	{
		/// <summary>Desktop: il nome che le operazioni danno a Form, il client in una finestra sua.</summary>
		public enum RenderingType { Form, MdiChild, ExternalControl, SIOFONT, Desktop = Form }
		/// <summary>Stato della guida operativa: Opened e i suoi sinonimi valgono "attiva".</summary>
		public enum GuideState { Closed = 0, Opened = 1, Enabled = Opened, Active = Opened, OPENED = Opened }

		private const string PREF_SECTION = "Preferenze";

		public static readonly Color DEFAULT_NORMAL_FORECOLOR = Color.Black;
		public static readonly Color DEFAULT_NORMAL_BACKCOLOR = Color.FromArgb(236, 233, 216);
		public static readonly Color DEFAULT_REVERSE_FORECOLOR = Color.White;
		public static readonly Color DEFAULT_REVERSE_BACKCOLOR = Color.FromArgb(49, 106, 197);
		public static readonly Color DEFAULT_HIGHLIGHT_FORECOLOR = Color.Navy;
		public static readonly Color DEFAULT_HIGHLIGHT_BACKCOLOR = Color.FromArgb(255, 255, 225);
		public static readonly Color DEFAULT_MAINFORM_BACKCOLOR = Color.FromArgb(236, 233, 216);
		public static readonly Color DEFAULT_ACTIVEACCEPT_BACKCOLOR = Color.FromArgb(255, 255, 192);

		// dati di sessione
		public static string Framework = string.Empty;
		public static string ProductName = string.Empty;
		public static bool IsGraphic = true;
		public static bool SoldeBexLight = false;
		public static string PathLocale = string.Empty;
		public static string PathApplicativo = string.Empty;
		public static string PathShare = string.Empty;
		public static string PathImg = string.Empty;
		public static string PathBOffice = string.Empty;
		public static string NomeSistema = string.Empty;
		public static string CmdAttEmulatore = string.Empty;
		public static int CallerID = 0;
		public static bool ScriviLog = false;
		public static string LastCobolCall = string.Empty;
		public static string SIOAcceptFormat = string.Empty;
		public static string FRM_MENUXML = string.Empty;
		public static string Sessione = string.Empty;
		public static bool ShowMainForm = false;
		public static bool ForzaSisappli = false;
		public static bool TestColonne = false;
		public static bool TestVariazione = false;

		// dati del client (GenericFunctions fn 40)
		public static string ClientProduct = string.Empty;
		public static string ClientVersion = string.Empty;
		public static string ClientApplication = string.Empty;
		public static string ClientAzienda = string.Empty;
		public static string ClientTerminale = string.Empty;
		public static string ClientDataOra = string.Empty;
		public static string ClientTrademark = string.Empty;
		public static string ClientOperatore = string.Empty;
		public static string ClientConfigurazione = string.Empty;
		public static string ClientPathConfigurazione = string.Empty;

		// concentratore e funzioni accessorie
		public static bool Concentratore = false;
		public static bool ConcentratoreLimbo = false;
		public static bool MyHomePage = false;
		public static bool Mail = false;
		public static bool Preferiti = false;
		public static bool AnnoFiscale = false;
		public static bool ArricchimentoAnagrafico = false;
		public static string PreferitiFileName = string.Empty;

		// guida operativa
		public static GuideState StatoGuidaOperativa = GuideState.Closed;
		public static string ApplicativoGuidaOperativa = string.Empty;
		public static string QuadroGuidaOperativa = string.Empty;
		public static string InfoGuidaOpe = string.Empty;

		// sisappli.xml e menu xml
		public static string Informazioni = string.Empty;
		public static string Prodotti = string.Empty;
		public static Image ImgLogo = null;
		public static Image ImgSfonfo = null;
		public static SIOutlookbar MenuXmlSectionBar = null;
		public static int MenuXmlNumButtons = -1;

		// resa grafica
		public static RenderingType ActualRenderingType = RenderingType.Form;
		public static Font ActualRenderingFont = new Font("Courier New", 10f);
		public static VisualStyle SIORenderingStyle = VisualStyle.IDE;
		public static int GridFontSize = 0;
		public static bool ChromeLike = false;
		public static bool ModalitaNostalgia = false;
		public static bool LockedWindow = false;
		public static Point MainFormPosition = new Point(0, 0);
		public static Size MainFormSize = new Size(800, 600);
		public static bool ShowToolBar = true;
		public static bool ShowStateBar = true;
		public static bool EnableDebug = false;
		public static bool EnableFontCorrection = true;
		public static bool EnableGridDetail = false;
		public static bool EnableGridDrawing = false;
		public static bool EnableInvalidateAreaDrawing = false;
		public static bool EnableSIOLabelBorder = true;
		public static bool EnableSIOLabelCorrection = true;
		public static int SispacHelpStartX = 0;
		public static int SispacHelpStartY = 0;
		public static int Telecontrol2000ToolbarHeight = 40;
		public static int Telecontrol2000StatebarHeight = 22;
		public static int Telecontrol2000MinimunHeight = 400;

		// colori
		public static Color SIOLabelNormalForeColor = DEFAULT_NORMAL_FORECOLOR;
		public static Color SIOLabelNormalBackColor = DEFAULT_NORMAL_BACKCOLOR;
		public static Color SIOLabelReverseForeColor = DEFAULT_REVERSE_FORECOLOR;
		public static Color SIOLabelReverseBackColor = DEFAULT_REVERSE_BACKCOLOR;
		public static Color SIOLabelHighlightForeColor = DEFAULT_HIGHLIGHT_FORECOLOR;
		public static Color SIOLabelHighlightBackColor = DEFAULT_HIGHLIGHT_BACKCOLOR;
		public static Color SIOMainformBackColor = DEFAULT_MAINFORM_BACKCOLOR;
		public static Color SIOActiveAcceptBackColor = DEFAULT_ACTIVEACCEPT_BACKCOLOR;
		public static Color Color1 = DEFAULT_NORMAL_FORECOLOR;
		public static Color Color2 = DEFAULT_NORMAL_BACKCOLOR;

		/// <summary>Cartella dei dati dell'installazione del framework (client grafico).</summary>
		public static string FrameworkPath
		{
			get { return PathApplicativo; }
		}

		/// <summary>
		/// Legge le preferenze salvate da Store; una voce assente lascia il valore attuale.
		/// </summary>
		public static void Initialize()
		{
			MainFormPosition = new Point(GetInt("MainFormLeft", MainFormPosition.X), GetInt("MainFormTop", MainFormPosition.Y));
			MainFormSize = new Size(GetInt("MainFormWidth", MainFormSize.Width), GetInt("MainFormHeight", MainFormSize.Height));
			string family = GetString("FontName", ActualRenderingFont.FontFamily.Name);
			float size = float.Parse(GetString("FontSize", ActualRenderingFont.Size.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
			if (family != ActualRenderingFont.FontFamily.Name || size != ActualRenderingFont.Size)
				ActualRenderingFont = new Font(family, size, ActualRenderingFont.Style);
			GridFontSize = GetInt("GridFontSize", GridFontSize);
			ShowToolBar = GetBool("ShowToolBar", ShowToolBar);
			ShowStateBar = GetBool("ShowStateBar", ShowStateBar);
			LockedWindow = GetBool("LockedWindow", LockedWindow);
			ModalitaNostalgia = GetBool("ModalitaNostalgia", ModalitaNostalgia);
			ChromeLike = GetBool("ChromeLike", ChromeLike);
			EnableDebug = GetBool("EnableDebug", EnableDebug);
			SIOLabelNormalForeColor = GetColor("NormalForeColor", SIOLabelNormalForeColor);
			SIOLabelNormalBackColor = GetColor("NormalBackColor", SIOLabelNormalBackColor);
			SIOLabelReverseForeColor = GetColor("ReverseForeColor", SIOLabelReverseForeColor);
			SIOLabelReverseBackColor = GetColor("ReverseBackColor", SIOLabelReverseBackColor);
			SIOLabelHighlightForeColor = GetColor("HighlightForeColor", SIOLabelHighlightForeColor);
			SIOLabelHighlightBackColor = GetColor("HighlightBackColor", SIOLabelHighlightBackColor);
			SIOMainformBackColor = GetColor("MainformBackColor", SIOMainformBackColor);
			Color1 = GetColor("Color1", Color1);
			Color2 = GetColor("Color2", Color2);
		}

		/// <summary>Salva le preferenze correnti nel file di configurazione dell'utente.</summary>
		public static void Store()
		{
			Set("MainFormLeft", MainFormPosition.X);
			Set("MainFormTop", MainFormPosition.Y);
			Set("MainFormWidth", MainFormSize.Width);
			Set("MainFormHeight", MainFormSize.Height);
			Set("FontName", ActualRenderingFont.FontFamily.Name);
			Set("FontSize", ActualRenderingFont.Size.ToString(CultureInfo.InvariantCulture));
			Set("GridFontSize", GridFontSize);
			Set("ShowToolBar", ShowToolBar);
			Set("ShowStateBar", ShowStateBar);
			Set("LockedWindow", LockedWindow);
			Set("ModalitaNostalgia", ModalitaNostalgia);
			Set("ChromeLike", ChromeLike);
			Set("EnableDebug", EnableDebug);
			Set("NormalForeColor", SIOLabelNormalForeColor.ToArgb());
			Set("NormalBackColor", SIOLabelNormalBackColor.ToArgb());
			Set("ReverseForeColor", SIOLabelReverseForeColor.ToArgb());
			Set("ReverseBackColor", SIOLabelReverseBackColor.ToArgb());
			Set("HighlightForeColor", SIOLabelHighlightForeColor.ToArgb());
			Set("HighlightBackColor", SIOLabelHighlightBackColor.ToArgb());
			Set("MainformBackColor", SIOMainformBackColor.ToArgb());
			Set("Color1", Color1.ToArgb());
			Set("Color2", Color2.ToArgb());
		}

		/// <summary>Cartella temporanea del client grafico (DIR_TEMP_CLI_GRAF, altrimenti %TEMP%).</summary>
		public static string GetWsiotempPath()
		{
			string dir = Environment.GetEnvironmentVariable("DIR_TEMP_CLI_GRAF");
			if (dir == null || dir.Trim().Length == 0)
				dir = Path.GetTempPath();
			return dir;
		}

		/// <summary>
		/// Marchio mostrato nei titoli dopo il prodotto del client: la linea di prodotto del framework
		/// (Start), vuoto se non nota; il separatore lo mette chi lo mostra.
		/// </summary>
		public static string GetBrand()
		{
			if (ProductName == null || ProductName.Trim().Length == 0)
				return string.Empty;
			return ProductName.Trim();
		}

		/// <summary>Vero per i prodotti della linea Jaldarel (BPOINT, BPSTUDIO, STI) che usano la sua icona.</summary>
		public static bool JaldarelIcon()
		{
			return Framework == "8884" || Framework == "8893" || Framework == "8894";
		}

		/// <summary>I preferiti sono salvati per studio e operatore nella cartella locale.</summary>
		public static void SetPreferitiFileName2()
		{
			PreferitiFileName = Path.Combine(PathLocale, "preferiti_" + ClientTrademark.Trim() + "_" + ClientOperatore.Trim() + ".xml");
		}

		private static string GetString(string pKey, string pDefault)
		{
			string value = pDefault;
			if (!VALLAREXConfigStorage.GetParameter(ProductName, PREF_SECTION, pKey, "default", pDefault, VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, ref value) || value == null)
				return pDefault;
			return value;
		}

		private static int GetInt(string pKey, int pDefault)
		{
			int result;
			return int.TryParse(GetString(pKey, pDefault.ToString()), out result) ? result : pDefault;
		}

		private static bool GetBool(string pKey, bool pDefault)
		{
			bool result;
			return bool.TryParse(GetString(pKey, pDefault.ToString()), out result) ? result : pDefault;
		}

		private static Color GetColor(string pKey, Color pDefault)
		{
			return Color.FromArgb(GetInt(pKey, pDefault.ToArgb()));
		}

		private static void Set(string pKey, object pValue)
		{
			VALLAREXConfigStorage.SetParameter(ProductName, PREF_SECTION, pKey, "default", VALLAREXConfigStorage.PARAMETER_TYPE.CLIENT, pValue);
		}
	}
}
