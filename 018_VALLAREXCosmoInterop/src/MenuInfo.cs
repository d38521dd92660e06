/*
 * Holds the string names used by the menu data model and loads that model's shape. The TAB_, COL_
 * and FK_ constants name tables, columns and relations, and GetMenuDataSet builds an empty DataSet
 * whose schema is read from an XSD embedded in this assembly. Code that reads such a DataSet can
 * use these constants instead of literal strings. A constant only matches if the schema uses the
 * same name.
 */
using System;
using System.IO;
using System.Data;

using System.ServiceModel;
using VALLAREX.Utils ;
using VALLAREX.Utils.Trace ;
using System.Xml.Serialization;
using System.Reflection;

namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// Recupero delle informazioni del menu dla servizio
	/// </summary>
	public class MenuInfo
	{

#region constants
		/// <summary>
		/// Table names. Some share a value with a column constant; for example, TAB_PROJECT and
		/// COL_PROJECT are both "project", so only the prefix tells whether a table or a column is
		/// meant.
		/// </summary>
		public const string TAB_PANE  ="pane";
		public const string TAB_MENUITEM="menuitem";
		public const string TAB_SUBMENU="submenu";
		public const string TAB_SUBMENUITEM="submenuitem";
		public const string TAB_OPERATION="operation";
		public const string TAB_COBOLOPERATION="coboloperation";
		public const string TAB_CODEOPERATION="codeoperation";
		public const string TAB_DOCOPERATION="docoperation";
		public const string TAB_DRILLOPERATION="drilloperation";
		public const string TAB_EXEOPERATION="exeoperation";
		public const string TAB_WEBOPERATION="weboperation";
		public const string TAB_OPERATIONPARAM="operationparam";
		public const string TAB_IPSOAEXCHANGE="ipsoaexchange";
		public const string TAB_PROJECT="project";

		/// <summary>
		/// Column names are mostly Italian and differ from the constant names; for example,
		/// COL_NAME is "nome" and COL_TEXT is "testo". Look columns up through these constants
		/// rather than by guessing the name.
		/// </summary>
		public const string COL_ID="id";
		public const string COL_NAME="nome";
		public const string COL_TEXT="testo";
		public const string COL_TEXT_EN="testo_en";
		public const string COL_DESCRIPTION="descrizione";
		public const string COL_DESCRIPTION_EN="descrizione_en";
		public const string COL_ICON="icona";
		public const string COL_VISIBLE="visible";
		public const string COL_CHECKED="checked";
		public const string COL_ENABLED="enabled";
		public const string COL_OPERATION="operationid";
		public const string COL_YEAR="anno";
		public const string COL_IDSERVIZIO="idservizio";
		public const string COL_IDAPPLICATIVO="idapplicativo";
		public const string COL_IDPAC="idpac";
        public const string COL_automaticpac = "automaticpac";
        public const string COL_operationsubtype = "operationsubtype";
        public const string COL_IDDEFAULTSERVIZIO="iddefaultservizio";
		public const string COL_IDDEFAULTAPPLICATIVO="iddefaultapplicativo";
		public const string COL_PANEID="paneid";
		public const string COL_SUBMENUID="submenuid";
		public const string COL_NR="nr";
		public const string COL_PARENTID="parentid";
		public const string COL_PARENTNR="parentnr";
		public const string COL_SX="sx";
		public const string COL_DX="dx";
		public const string COL_TIPO="tipo";
		public const string COL_PROJECT="project";
		public const string COL_PATH="path";
		public const string COL_PATHNAME="pathname";
		public const string COL_URL="url";
		public const string COL_URI="uri";
		public const string COL_NAVTYPE="navtype";
		public const string COL_SUBTYPE="subtype";
		public const string COL_LABEL="label";
		public const string COL_PARAM="param";
		public const string COL_LPARAM="lparam";
		public const string COL_BINARIO="binario";
		public const string COL_MODULO="modulo";
		public const string COL_APPLICATIVO="applicativo";
		public const string COL_PARAMS="params";
		public const string COL_CHIAVE="chiave";
		public const string COL_RAGGRUPPAMENTO="raggruppamento";
		public const string COL_TAB="tab";

		/// <summary>
		/// Relation names, all starting with fk_ and naming two tables; for example, FK_MENUPANE is
		/// built from menuitem and pane.
		/// </summary>
		public const string FK_MENUPANE="fk_menuitem_pane";
		public const string FK_MENUITEMPARENT="fk_menuitem_parent";
		public const string FK_MENUITEMOPERATION="fk_menuitem_operation";
		public const string FK_PANEOPERATION="fk_pane_operation";
		public const string FK_SUBMENUITEMSUBMENU="fk_submenuitem_submenu";
		public const string FK_SUBMENUITEMPARENT="fk_submenuitem_parent";
		public const string FK_SUBMENUITEMOPERATION="fk_submenuitem_operation";
		public const string FK_COBOLOPERATION="fk_coboloperation_operation";
		public const string FK_CODEOPERATION="fk_codeoperation_operation";
		public const string FK_DOCOPERATION="fk_docoperation_operation";
		public const string FK_DRILLOPERATION="fk_drilloperation_operation";
		public const string FK_EXEOPERATION="fk_exeoperation_operation";
		public const string FK_WEBOPERATION="fk_weboperation_operation";
		public const string FK_OPERATIONPARAM="fk_operationparam_operation";
		public const string FK_DRILLOPERATIONSUBMENU="fk_drilloperation_submenu";
#endregion

		/// <summary>
		/// Recupera una forma della tabella delle operazioni
		/// </summary>
		public static DataSet GetMenuDataSet()
		{
			// Each call reads the schema again and returns a new DataSet, so callers never share
			// one instance.
			using(TraceContext ctx = new TraceContext())
			{
				try
				{
					DataSet o;
				
					// The name must match the embedded file's manifest resource name exactly;
					// renaming the file or its namespace makes the stream null.
					using (Stream str
						       = Assembly.GetExecutingAssembly().GetManifestResourceStream("VALLAREX.Cosmo.Interop.schema.menuds.xsd"))
					{
						if(str==null)
						{
							// A missing resource is turned into an exception here instead of
							// passing a null stream to ReadXmlSchema.
							throw new Exception("Assembly.GetExecutingAssembly().GetManifestResourceStream('VALLAREX.Cosmo.Interop.schema.menuds.xsd') returned null");
						}
						o =new DataSet();
						// Only the schema is loaded: tables, columns and constraints exist but
						// hold no rows.
						o.ReadXmlSchema(str);
					}
					return o;
				}
				catch(Exception e)
				{
					// Failures are traced and then rethrown unchanged, so the caller still
					// receives the original exception.
					ctx.TraceError(e);
					throw;
				}
			}
		}
	}
}
