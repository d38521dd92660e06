/*
 * Report areas numbered from noarea = 0, with each later member taking the next value: area01 is
 * 1, area27 is 27, areaHP1 is 28 and areaHP2 is 29. Inserting a member in the middle would shift
 * every later value.
 */
namespace VALLAREX.Cosmo.Interop
{
    // AREAHP1 = home page link
    // AREAHP2 = home page link
    // ottenibile nel finestrino GenericFilter del CosmoWC Editor
    // vedi file RDF2.cpp

	public enum ReportAreas
	{
		noarea=0,
		area01, //Intestazione A
		area02, //Intestazione B
		area03, //Intestazione C
		area04, //Intestazione D
		area05, //Dati Studio
		area06, //Dati Cliente
		area07, //Varie
		area08, //Sede Ufficio Locale INPS
		area09, //Denuncia INPS
		area10, //Soci Cliente
		area11, //Area ECO
		area12, //Scadenze
		area13, //Descrizione Sede INAIL
		area14, //Assicurati INAIL
		area15, //Descrizione Posizioni INAIL
		area16, //Sedi Cliente Aggiuntive
		area17, //Registrazioni Fatture
		area18, //Responsabile Sicurezza
		area19, //Parametri Rischi
		area20, //Rischi
		area21, //Adempimenti Sicurezza
		area22, //Addetti Emergenze
		area23, //Addetti Emergenze Integrativi
		area24, //Medici
		area25, //Note
		area26, //gestione Riferimenti
		area27, //gestione UNI_EA
		areaHP1, //home page area 
		areaHP2,  //home page area
	}
}
