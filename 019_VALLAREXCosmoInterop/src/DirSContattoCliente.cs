/*
 * Defines two contact data holders for a customer. ContattoClienteQry carries only the id, code,
 * contact master-data id and address id. ContattoCliente carries the full record: names, title,
 * category, email, two phone numbers and status. Neither class has any logic beyond the computed
 * display name.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// A reduced subset of ContattoCliente's keys. Nothing here copies values between the two
	/// classes.
	/// </summary>
	[Serializable]
	public class ContattoClienteQry {
		private int _id;
		private string _codice;
		private int _idanagraficacontatto;
		private int _idindirizzo;

		public int Id
		{
			get { return _id; }
			set {_id = value;}
		}

		public int IdAnagraficaContatto
		{
			get { return _idanagraficacontatto; }
			set {_idanagraficacontatto = value;}
		}

		public string Codice
		{
			get { return _codice; }
			set {_codice = value;}
		}
		public int IdIndirizzo
		{
			get { return _idindirizzo; }
			set {_idindirizzo = value;}
		}
	}

	[Serializable]
	public class ContattoCliente
	{
		private int _id;
		private int _idanagrafica;
		private string _codice;
		private int _idanagraficacontatto;
		/// <summary>
		/// The title and category are each kept twice, as an int id and as a text field. These
		/// pairs are stored independently, and nothing here keeps them consistent.
		/// </summary>
		private int _idtitolo;
		private int _idcategoria;
		private string _cognome;
		private string _nome;
		private string _titolo;
		private string _categoria;
		private string _email;
		private StatusEnum _status;
		private string _recapitotel1;
		private string _recapitotel2;
		private int _idindirizzo;
		
		public int Id
		{
			get { return _id; }
			set {_id = value;}
		}

		public int IdAnagrafica 
		{
			get { return _idanagrafica; }
			set {_idanagrafica = value;}
		}

		public int IdAnagraficaContatto
		{
			get { return _idanagraficacontatto; }
			set {_idanagraficacontatto = value;}
		}

		public int IdIndirizzo
		{
			get { return _idindirizzo; }
			set {_idindirizzo = value;}
		}

		public string Codice
		{
			get { return _codice; }
			set {_codice = value;}
		}

		public string Cognome
		{
			get { return _cognome; }
			set {_cognome = value;}
		}

		public string Nome
		{
			get { return _nome; }
			set {_nome = value;}
		}
		/// <summary>
		/// Puts the first name before the surname, joined by one space. C# concatenation treats a
		/// null part as empty, so Nome "X" with a null Cognome gives "X " with a trailing space.
		/// </summary>
		public string Denominazione
		{
			get { return _nome + " " + _cognome; }
		}

		public string Email
		{
			get { return _email; }
			set {_email = value;}
		}

		public string Categoria
		{
			get { return _categoria; }
			set {_categoria = value;}
		}

		public string Titolo
		{
			get { return _titolo; }
			set {_titolo = value;}
		}

		public int IdTitolo
		{
			get { return _idtitolo; }
			set {_idtitolo = value;}
		}

		public int IdCategoria
		{
			get { return _idcategoria; }
			set {_idcategoria = value;}
		}

		public StatusEnum Status 
		{
			get	{return _status;}
			set	{_status = value;}
		}

		public string RecapitoTel1
		{
			get { return _recapitotel1; }
			set {_recapitotel1 = value;}
		}

		public string RecapitoTel2
		{
			get { return _recapitotel2; }
			set {_recapitotel2 = value;}
		}
	}
}
