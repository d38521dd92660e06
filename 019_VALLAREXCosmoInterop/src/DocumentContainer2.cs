using System;
using System.Collections;
using System.Runtime.Serialization;

namespace VALLAREX.Cosmo.Interop
{
   /// <summary>
   /// La stuttura di appoggio per il reperimenio del container documentale
   /// </summary>
   [Serializable]
	public class DocumentContainer : IDocumentContainer
	{
      #region campi dati
      protected int _anno;
      protected int _nr = -1;
      protected string _idStudio;
      protected DocumentContainerTypeEnum _containerType = DocumentContainerTypeEnum.undefined;

      protected NullablePositiveNotZeroInt _contractId = new NullablePositiveNotZeroInt();
      protected NullablePositiveNotZeroInt _idPraticaModello = new NullablePositiveNotZeroInt();
      protected NullablePositiveNotZeroInt _idAttivita = new NullablePositiveNotZeroInt();
      protected NullablePositiveNotZeroInt _idLavoro = new NullablePositiveNotZeroInt();
      protected NullablePositiveNotZeroInt _idSospeso = new NullablePositiveNotZeroInt();
      #endregion

      public DocumentContainer()
         : base()
      {
      }

      /// <summary>
      /// Inizializzazione modello da Cosmo (container per il caricamento dei template globali)
      /// </summary>
      /// <param name="pIdModello"></param>
      /// <param name="pIdAttivita"></param>
      /// <param name="pIdLavoro"></param>
      protected void InitModelloVallarex(int? pIdModello, int? pIdAttivita, int? pIdLavoro)
      {
         // Inizializzazione container
         Clear();

         // Tipo container
         _containerType = DocumentContainerTypeEnum.modelloVallarex;

         // inizializzazione della struttura
         InitStruct(null, pIdModello, pIdAttivita, pIdLavoro);
      }
      
      /// <summary>
      /// Inizializzazione modello capitolato da Cosmo (container per la gestione del capitolato editabile)
      /// </summary>
      /// <param name="pIdModello"></param>
      /// <param name="pIdAttivita"></param>
      /// <param name="pIdLavoro"></param>
      protected void InitTemplateContract(int? pIdModello, int? pIdAttivita, int? pIdLavoro)
      {
         // Inizializzazione container
         Clear();

         // Tipo container
         _containerType = DocumentContainerTypeEnum.modelloVallarex;

         // inizializzazione della struttura
         InitStruct(null, pIdModello, pIdAttivita, pIdLavoro);
      }

      /// <summary>
      /// Inizializzazione modello da Studio (container per il caricamento dei template dello studio)
      /// </summary>
      /// <param name="pIdStudio"></param>
      /// <param name="pIdModello"></param>
      /// <param name="pIdAttivita"></param>
      /// <param name="pIdLavoro"></param>
      protected void InitModelloStudio(string pIdStudio, int? pIdModello, int? pIdAttivita, int? pIdLavoro)
      {
         // Inizializzazione container
         Clear();

         // Tipo container
         _containerType = DocumentContainerTypeEnum.modello;

         // inizializzazione della struttura
         InitStruct(pIdStudio, pIdModello, pIdAttivita, pIdLavoro);
      }

      /// <summary>
      /// Inizializzazione pratica
      /// </summary>
      /// <param name="pIdStudio"></param>
      /// <param name="pIdModello"></param>
      /// <param name="pIdAttivita"></param>
      /// <param name="pIdLavoro"></param>
      protected void InitPratica(string pIdStudio, int? pIdModello, int? pIdAttivita, int? pIdLavoro)
      {
         // Inizializzazione container
         Clear();

         // Tipo container
         _containerType = DocumentContainerTypeEnum.pratica;

         // inizializzazione della struttura
         InitStruct(pIdStudio, pIdModello, pIdAttivita, pIdLavoro);
      }

      /// <summary>
      /// Inizializzazione pratica
      /// </summary>
      /// <param name="pIdStudio"></param>
      /// <param name="pIdModello"></param>
      /// <param name="pIdAttivita"></param>
      /// <param name="pIdLavoro"></param>
      protected void InitPraticaEx(string pIdStudio, int? pIdModello, int? pIdAttivita, int? pIdLavoro, int? pAnno, int? pNr)
      {
         // Inizializzazione container
         Clear();

         // Tipo container
         _containerType = DocumentContainerTypeEnum.pratica;

         // inizializzazione della struttura
         InitStruct(pIdStudio, pIdModello, pIdAttivita, pIdLavoro);

         // inizializzazione anno nr
         InitAnnoNr(pAnno, pNr);

      }

      /// <summary>
      /// Aggiunge l'anno e il numero ad una struttura che già li supporta come attributi
      /// </summary>
      /// <param name="pAnno"></param>
      /// <param name="pNr"></param>
      public void FillAnno(int pAnno, int pNr)
      {
         // Year and number are applied only to practice and contract containers; for any other
         // type the call does nothing.
         if (_containerType == DocumentContainerTypeEnum.pratica ||
            _containerType == DocumentContainerTypeEnum.contratto)
         {
            // inizializzazione anno nr
            InitAnnoNr(pAnno, pNr);
         }
      }
      
      /// <summary>
      /// Inizializzazione anagrafica contratto
      /// </summary>
      /// <param name="pIdStudio">l'identificativo dello studio</param>
      /// <param name="pIdContratto">l'identificativo del contratto</param>
      /// <param name="pAnno">l'anno del contratto</param>
      /// <param name="pNr">il numero del contratto</param>
      protected void InitContratto(string pIdStudio, int? pIdContratto, int? pAnno, int? pNr)
      {
         // Inizializzazione container
         Clear();

         // Tipo container
         _containerType = DocumentContainerTypeEnum.contratto;

         // inizializzazione della struttura
         InitContratto(pIdStudio, pIdContratto);

         // inizializzazione anno nr
         InitAnnoNr(pAnno, pNr);

      } // InitContratto

      /// <summary>
      /// Only the studio and the pending-item id are set; every other id stays null after Clear().
      /// </summary>
      protected void InitSospeso(string pIdStudio, int? pIdSospeso)
      {
         // Inizializzazione container
         Clear();

         // Tipo container
         _containerType = DocumentContainerTypeEnum.pendingitem;

         _idStudio = pIdStudio;

         if (pIdSospeso.HasValue)
         {
            _idSospeso.Set(pIdSospeso.Value);
         }


      } // InitSospeso



      /// <summary>
      /// The ids nest: the activity id is stored only when the template id is present, and the work
      /// id only when the activity id is present too. For example, (null, 3, 4) leaves all three
      /// ids unset.
      /// </summary>
      private void InitStruct(string pIdStudio, int? pIdModello, int? pIdAttivita, int? pIdLavoro)
      {
         // inizializzazione studio
         _idStudio = pIdStudio;

         // verifica ID modello
         if (pIdModello != null)
         {
            _idPraticaModello.Set(pIdModello);

            // verifica ID attività
            if (pIdAttivita != null)
            {
               _idAttivita.Set(pIdAttivita);

               // verifica ID lavoro
               if (pIdLavoro != null)
               {
                  _idLavoro.Set(pIdLavoro);
               }
            }

         }

      }
      /// <summary>
      /// Sets only the studio and the contract id; year and number are filled afterwards by
      /// InitAnnoNr in the caller.
      /// </summary>
      private void InitContratto(string pIdStudio, int? pIdContratto)
      {
         // inizializzazione studio
         _idStudio = pIdStudio;

         // verifica ID contratto
         if (pIdContratto != null)
         {
            _contractId.Set(pIdContratto.Value);

         }


      } // InitContratto

      /// <summary>
      /// Inizializza anno e numero
      /// </summary>
      /// <param name="pAnno">l'anno</param>
      /// <param name="pNr">il numero</param>
      private void InitAnnoNr(int? pAnno, int? pNr)
      {
         // The number is stored only when a year is also given; with pAnno null a supplied pNr is
         // dropped and both stay at their Clear values.
         if (pAnno != null)
         {
            _anno = pAnno.Value;
            if (pNr != null)
            {
               _nr = pNr.Value;
            }
         }

      } // InitAnnoNr

      /// <summary>
      /// Resets every field to the "not set" state before an Init method fills it in. Year and
      /// number become -1, which the int properties Anno and Nr return when no value was supplied.
      /// </summary>
      protected void Clear()
      {
         _containerType = DocumentContainerTypeEnum.undefined;
         // The field initializer leaves _anno at 0, so a container built without any Init call
         // reports year 0 rather than -1.
         _anno = -1;
         _nr = -1;
         _idStudio = null;
         _idSospeso.Set(null);
         _contractId.Set(null);
         _idPraticaModello.Set(null);
         _idAttivita.Set(null);
         _idLavoro.Set(null);

      }

      public void InitFromContainer(IDocumentContainer pSource)
      {
         // A null source leaves this instance unchanged instead of resetting it.
         if (pSource != null)
         {
            // Only the fields that belong to the source's type are copied in the cases above;
            // fields of other types are left as they were in this instance.
            _containerType = pSource.ContainerType;
            _idStudio = pSource.IdStudio;

            switch(pSource.ContainerType)
            {
               // For a contract the template, activity, work and pending-item ids of this instance
               // are not touched by this case.
               case DocumentContainerTypeEnum.contratto:
                  _anno = pSource.Anno;
                  _nr = pSource.Nr;
                  _contractId.Set(pSource.ContractId);
                  break;
               case DocumentContainerTypeEnum.modelloVallarex:
               case DocumentContainerTypeEnum.modello:
                  _idAttivita.Set(pSource.AttivitaId);
                  _idLavoro.Set(pSource.LavoroId);
                  _idPraticaModello.Set(pSource.PraticaModelloId);
                  break;
               case DocumentContainerTypeEnum.pratica:
                  _anno = pSource.Anno;
                  _nr = pSource.Nr;
                  _idAttivita.Set(pSource.AttivitaId);
                  _idLavoro.Set(pSource.LavoroId);
                  _idPraticaModello.Set(pSource.PraticaModelloId);
                  break;
               case DocumentContainerTypeEnum.pendingitem:
                  // Pending items copy only the pending-item id, so year, number and the template
                  // and contract ids keep whatever this instance held before; nothing here calls
                  // Clear() first.
                  _idSospeso.Set(pSource.IdSospeso);
                  break;
               // Any type not listed, including undefined, copies every id plus year and number,
               // so a partially filled source reproduces all of its state.
               default:
                  _anno = pSource.Anno;
                  _nr = pSource.Nr;
                  _contractId.Set(pSource.ContractId);
                  _idAttivita.Set(pSource.AttivitaId);
                  _idLavoro.Set(pSource.LavoroId);
                  _idPraticaModello.Set(pSource.PraticaModelloId);
                  _idSospeso.Set(pSource.IdSospeso);
                  break;
            }
         
         }
      }

      #region proprietà
      public DocumentContainerTypeEnum ContainerType
      {
         get
         {
            return _containerType;
         }
      }
      public int Anno
      {
         get
         {
            return _anno;
         }
      }
      public int Nr
      {
         get
         {
            return _nr;
         }
      }
      public string IdStudio
      {
         get
         {
            return _idStudio;
         }
      }
      public int? ContractId
      {
         get
         {
            return _contractId.Get();
         }
      }

      public int? IdSospeso
      {

         get
         {
            return _idSospeso.Get();
         }
      }
      public int? PraticaModelloId
      {
         get
         {
            return _idPraticaModello.Get();
         }
      }
      public int? AttivitaId
      {
         get
         {
            return _idAttivita.Get();
         }
      }
      public int? LavoroId
      {
         get
         {
            return _idLavoro.Get();
         }
      }
      // fix 000909 aggiunte per problemi col WebService Cosmo - ritornano -1 in caso di nulls !
      public int IdPraticaModello
      {
         get
         {
            if (_idPraticaModello.HasValue)
               return _idPraticaModello.Get().Value;
            else 
               return -1;
         }
      }
      public int IdAttivita
      {
         get
         {
            if (_idAttivita.HasValue)
               return _idAttivita.Get().Value;
            else 
               return -1;
         }
      }
      public int IdLavoro
      {
         get
         {
            if (_idLavoro.HasValue)
               return _idLavoro.Get().Value;
            else 
               return -1;
         }
      }
      #endregion


      /// <summary>
      /// Two set values are equal when they match. If either is null the result is true only when
      /// both are null and pEqualIfBothNull is true. For example 5 and null gives false, and null
      /// and null gives the value of pEqualIfBothNull.
      /// </summary>
      private static bool Check4Int(int? pFirstVal, int? pSecondVal, bool pEqualIfBothNull)
      {
         bool lRet = false;
         // se entrambi i valori int sono attivi, devono coincidere, altrimenti se non sono entrambi attivi, si deve
         // verificare se i null devono essere interpretati come uguali
         if (pFirstVal != null && pSecondVal != null)
         {
            lRet = pFirstVal.Value == pSecondVal.Value;
         }
         else
         {
            lRet = pEqualIfBothNull && (pFirstVal == null && pSecondVal == null);
         }

         return lRet;
      }

      public bool CompareContainer(IDocumentContainer pDocumentContainer, bool pEqualIfBothNull)
      {
         return CompareContainer(this, pDocumentContainer, pEqualIfBothNull);
      } // CompareContainer

      /// <summary>
      /// Static comparison shared by the instance overload. Neither argument is checked for null,
      /// so a null argument throws a NullReferenceException.
      /// </summary>
      public static bool CompareContainer(IDocumentContainer pDocumentContainer1, IDocumentContainer pDocumentContainer2, bool pEqualIfBothNull)
      {
         bool lRet = false;
         // Containers of different types are never equal, even when their ids coincide.
         if (pDocumentContainer1.ContainerType == pDocumentContainer2.ContainerType)
         {
            // Types not listed below, undefined among them, leave the result false, so two
            // undefined containers never compare equal.
            switch (pDocumentContainer1.ContainerType)
            {
               case DocumentContainerTypeEnum.contratto:
                  lRet = Check4Int(pDocumentContainer1.ContractId, pDocumentContainer2.ContractId, pEqualIfBothNull);
                  break;
               case DocumentContainerTypeEnum.modelloVallarex:
               case DocumentContainerTypeEnum.modello:
               case DocumentContainerTypeEnum.pratica:

                  // entrambi i dati specifici devono coincidere
                  if (pDocumentContainer1.PraticaModelloId != null && pDocumentContainer2.PraticaModelloId != null &&
                     pDocumentContainer1.AttivitaId != null && pDocumentContainer2.AttivitaId != null &&
                     pDocumentContainer1.LavoroId != null && pDocumentContainer2.LavoroId != null)
                  {
                     // This branch is reached only when all six ids are set, so a passed false
                     // never matters here; all three pairs must match for equality.
                     lRet = Check4Int(pDocumentContainer1.PraticaModelloId.Value, pDocumentContainer2.PraticaModelloId.Value, false) &&
                        Check4Int(pDocumentContainer1.AttivitaId.Value, pDocumentContainer2.AttivitaId.Value, false) &&
                        Check4Int(pDocumentContainer1.LavoroId.Value, pDocumentContainer2.LavoroId.Value, false);
                  }
                  else
                  {
                     // With one id missing on either side the result stays false unless
                     // pEqualIfBothNull is set and all six ids are null. A mix such as template id
                     // set and activity null never compares equal, not even to an identical
                     // container.
                     if (pEqualIfBothNull)
                     {
                        // Solo se anche tutti i valori specifici sono nulli è uguale
                        lRet = (pDocumentContainer1.PraticaModelloId == null && pDocumentContainer2.PraticaModelloId == null &&
                           pDocumentContainer1.AttivitaId == null && pDocumentContainer2.AttivitaId == null &&
                           pDocumentContainer1.LavoroId == null && pDocumentContainer2.LavoroId == null);
                     }
                  }
                  break;
               // Pending items compare only by pending-item id; the studio id is ignored here, as
               // it is for every other type.
               case DocumentContainerTypeEnum.pendingitem:
                  // basta solo l'id del sospeso !
                  lRet = Check4Int(pDocumentContainer1.IdSospeso, pDocumentContainer2.IdSospeso, pEqualIfBothNull);
                  break;

            }
         }

         return lRet;


      }

      /// <summary>
      /// MemberwiseClone would make the clone share the id wrappers with this instance, so each
      /// wrapper is rebuilt from the current value; otherwise a Set on the clone would change the
      /// original.
      /// </summary>
      public DocumentContainer Clone()
      {
         DocumentContainer lClone = (DocumentContainer)MemberwiseClone();
         lClone._contractId = new NullablePositiveNotZeroInt();
         lClone._contractId.Set(ContractId);
         lClone._idPraticaModello = new NullablePositiveNotZeroInt();
         lClone._idPraticaModello.Set(PraticaModelloId);
         lClone._idAttivita = new NullablePositiveNotZeroInt();
         lClone._idAttivita.Set(AttivitaId);
         lClone._idLavoro = new NullablePositiveNotZeroInt();
         lClone._idLavoro.Set(LavoroId);
         lClone._idSospeso = new NullablePositiveNotZeroInt();
         lClone._idSospeso.Set(IdSospeso);
         return lClone;
      }

   }

   /// <summary>
   /// La stuttura del container documentale per il modello
   /// </summary>
   /// <remarks>solo per compatibilità con i vecchi programmi</remarks>
   [Serializable]
	public class DocumentContainerModello : DocumentContainer
	{

      /// <summary>
      /// A null or empty studio id selects the global-template container, and any other value the
      /// studio-template container.
      /// </summary>
      public DocumentContainerModello(string pIdStudio, int? pIdModello, int? pIdAttivita, int? pIdLavoro)
         : base()
      {
         if (string.IsNullOrEmpty(pIdStudio))
         {
            InitModelloVallarex(pIdModello, pIdAttivita, pIdLavoro); 
         }
         else
         {
            InitModelloStudio(pIdStudio, pIdModello, pIdAttivita, pIdLavoro); 
         }
		}
   }

   /// <summary>
   /// La struttura del container documentale per i modelli di NorraTo
   /// </summary>
   [Serializable]
   public class DocumentContainerModelloVallarex : DocumentContainer
   {
      public DocumentContainerModelloVallarex(int? pIdModello, int? pIdAttivita, int? pIdLavoro)
         : base()
      {
         InitModelloVallarex(pIdModello, pIdAttivita, pIdLavoro);

      }

   } 

   /// <summary>
   /// La struttura del container documentale per i modelli dello studio
   /// </summary>
   [Serializable]
   public class DocumentContainerModelloStudio : DocumentContainer
   {
      public DocumentContainerModelloStudio(string pIdStudio, int? pIdModello, int? pIdAttivita, int? pIdLavoro)
         : base()
      {
         InitModelloStudio(pIdStudio, pIdModello, pIdAttivita, pIdLavoro);
      }
   }

   /// <summary>
   /// La struttura del container documentale per le pratiche
   /// </summary>
   [Serializable]
   public class DocumentContainerPratica : DocumentContainer
   {
      public DocumentContainerPratica(string pIdStudio, int? pIdPratica, int? pIdAttivita, int? pIdLavoro)
         : base()
      {
         InitPratica(pIdStudio, pIdPratica, pIdAttivita, pIdLavoro);
      }
   }

   /// <summary>
   /// La struttura del container documentale per le pratiche inizializzato anche corretto su anno-nr
   /// </summary>
   [Serializable]
   public class DocumentContainerPraticaEx : DocumentContainer
   {
      public DocumentContainerPraticaEx(string pIdStudio, int? pIdPratica, int? pIdAttivita, int? pIdLavoro, int? pAnno, int? pNr)
         : base()
      {
         InitPraticaEx(pIdStudio, pIdPratica, pIdAttivita, pIdLavoro, pAnno, pNr);
      }
   }

   /// <summary>
   /// La struttura del container documentale per il contratto
   /// </summary>
   [Serializable]
   public class DocumentContainerContratto : DocumentContainer
   {
      public DocumentContainerContratto(string pIdStudio, int? pIdContratto, int? pAnno, int? pNr)
         : base()
      {
         InitContratto(pIdStudio, pIdContratto, pAnno, pNr);
      }
   } // DocumentContainerContratto

   /// <summary>
   /// La struttura del container documentale per i sospesi
   /// </summary>
   [Serializable]
   public class DocumentContainerPendigItem : DocumentContainer
   {
      public DocumentContainerPendigItem(string pIdStudio, int? pIdSospeso)
         : base()
      {
         InitSospeso(pIdStudio, pIdSospeso);
      }

   } // DocumentContainerPendigItem


   /// <summary>
   /// Classe di appoggio per l'estrazione dei dati di una mail merge
   /// </summary>
   [Serializable]
   public class MailMergeDataQuery
   {
      // non è solo uno statement di Mail Merge ma altre funzionalità potrebbero chiedere l'estrazione dei dati
      /// <summary>
      /// indica che bisogna includere le informazioni dell'emittente fattura
      /// </summary>
      public bool QueryInvoiceIssuer = false;
      /// <summary>
      /// indica che bisogna includere le informazioni del cliente
      /// </summary>
      public bool QueryCustomer = false;
      /// <summary>
      /// indica che bisogna includere le informazioni della pratica
      /// </summary>
      public bool QueryPractice = false;
      /// <summary>
      /// indica che bisogna includere le informazioni di contratto
      /// </summary>
      public bool QueryContract = false;
      /// <summary>
      /// l'id-pratica da includere (NULL se non si vuole includere la pratica)
      /// </summary>
      private NullableInt _practiceId = new NullableInt();
      /// <summary>
      /// l'id-pratica da includere (NULL se non si vuole includere la pratica)
      /// </summary>
      public int? PracticeId
      {
         get
         {
            return _practiceId.Get();
         }
         set
         {
            _practiceId.Set(value);
         }
      }

      private NullableInt _contractId = new NullableInt();
      public int? ContractId
      {
         get { return _contractId.Get(); }
         set { _contractId.Set(value); }
      }
      private string _invoiceIssuer;
      /// <summary>
      /// l'emittente fattura
      /// </summary>
      public string InvoiceIssuer
      {
         get
         {
            return _invoiceIssuer;
         }
         set
         {
            _invoiceIssuer = value;
         }
      }
      /// <summary>
      /// il cliente
      /// </summary>
      private string _customer;
      public string Customer
      {
         get
         {
            return _customer;
         }
         set
         {
            _customer = value;
         }
      }

   } // MailMergeDataQuery

   /// <summary>
   /// Attributi del mail merge Cosmo
   /// </summary>
   [Serializable]
   public class MailMergeData
   {


      #region costanti e definizioni

      public const string SECTION_INVOICEISSUERS = "InvoiceIssuers";
      public const string SECTION_CUSTOMER = "Customer";
      public const string SECTION_PRACTICE = "Practice";

      public const int ERR_INVOICEISSUER_IDNOTPROVIDED = -101;
      public const int ERR_CUSTOMER_IDNOTPROVIDED = -102;
      public const int ERR_PRACTICE_IDNOTPROVIDED = -103;

      /// <summary>
      /// il codice di errore
      /// </summary>
      [Serializable]
      public class SectionError
      {
         public enum ErrorTypeEnum
         {
            exception = 0,
            data = 1
         }
         public SectionError(string pSectionKey, Exception pEx) : this(pSectionKey, pEx, null)
         {
            
         }
         /// <summary>
         /// Always typed as exception even when pEx is null; the message is taken from pEx only
         /// when one is given.
         /// </summary>
         public SectionError(string pSectionKey, Exception pEx, int? pResultCode)
         {
            _sectionKey = pSectionKey;
            _resultType = ErrorTypeEnum.exception;
            _exception = pEx;
            if (pEx != null)
            {
               _message = pEx.Message;
            }
            _resultCode.Set(pResultCode);
         }
         /// <summary>
         /// Data error without an exception: Exception and Message stay null.
         /// </summary>
         public SectionError(string pSectionKey,  int pResultCode)
         {
            _sectionKey = pSectionKey;
            _resultType = ErrorTypeEnum.data;
            _resultCode.Set(pResultCode);
         }
         private string _sectionKey;
         public string SectionKey
         {
            get
            {
               return _sectionKey;
            }
            set
            {
               _sectionKey = value;
            }
         }
         private ErrorTypeEnum _resultType;
         public ErrorTypeEnum ResultType
         {
            get
            {
               return _resultType;
            }
            set
            {
               _resultType = value;
            }
         }
       
         private Exception _exception;

         public Exception Exception
         {
            get
            {
               return _exception;
            }
            set
            {
               _exception = value;
            }
         }
         private NullableInt _resultCode = new NullableInt();
         public int? ResultCode
         {
            get
            {
               return _resultCode.Get();
            }
            set
            {
               _resultCode.Set(value);
            }
         }

         /// <summary>
         /// il messaggio di errore
         /// </summary>
         private string _message;
         public string Message
         {
            get
            {
               return _message;
            }
            set
            {
               _message = value;
            }
         }
        
      }

      #endregion
      #region strutture dati specifiche

      [Serializable]
      public class MailMergeClassDataBase
      {
         private SectionError _error;
         public SectionError Error
         {
            get
            {
               return _error;
            }
            set
            {
               _error = value;
            }
         }
      } // MailMergeClassDataBase

      [Serializable]
      public class Practice : MailMergeClassDataBase, IMailMergeClassData
      {
         public string Numero;
         public string Anno;
         public string DataInizio;
         public Hashtable Descrizione;
         public string ResponsabilePratica;
         public string TitolareCostiRicavi;

         public Hashtable DescrizioneModelloStandard;
         
      }   // Practice
      [Serializable]
      public class Contract : MailMergeClassDataBase, IMailMergeClassData
      {
         public string Nr;
         public string Year;
         public Hashtable Description;
         public string InvoiceIssuer;
         public string RevenueOwnerId;
         public string RevenueOwnerSurname;
         public string RevenueOwnerName;
      }   // Contract
      [Serializable]
      public class MailMergeClassIICustomer : MailMergeClassDataBase, IMailMergeClassData
      {

         public string Denominazione;
         public string CodiceFiscale;
         public string PartitaIVA;

         public string Indirizzo;
         public string NCivico;
         public string Localita;
         public string Cap;
         public string Provincia;

         public string Telefono;
         public string Telefax;

         public string IndirizzoEmail;
         public string Mobile;

      }
      [Serializable]
      public class InvoiceIssuer : MailMergeClassIICustomer
      {
      } // InvoiceIssuer
      [Serializable]
      public class Customer : MailMergeClassIICustomer
      {
      } // Customer

      [Serializable]
      public class PrivacyTitolare : MailMergeClassDataBase, IMailMergeClassData
      {
         public string Cognome;
         public string Nome;
         public string IndirizzoCompleto;
         public string Localita;
         public string Provincia;
      }
      [Serializable]
      public class PrivacyResponsabile : MailMergeClassDataBase, IMailMergeClassData
      {
         public string Cognome;
         public string Nome;
         /// <summary>
         /// This field hides the Error property inherited from MailMergeClassDataBase, so code that
         /// uses this class directly and code that goes through the base type or
         /// IMailMergeClassData read different values.
         /// </summary>
         public SectionError Error;
      }

      /// <summary>
      /// Classe base per estendere il mail merge
      /// </summary>
      public interface IMailMergeClassData
      {

         SectionError Error { get; set; }
         


      }


      #endregion

      #region campi dati della struttura
      MailMergeData.InvoiceIssuer _invoiceIssuerData;
      MailMergeData.Customer _customerData;
      MailMergeData.Practice _practice;
      MailMergeData.Contract _contract;
      #endregion

      #region costruttore
      public MailMergeData()
      {
      }
      #endregion

      #region proprietà
      public MailMergeData.InvoiceIssuer DataInvoiceIssuer
      {
         get
         {
            return _invoiceIssuerData;
         }
         set
         {
            _invoiceIssuerData = value;
         }
      }
      public MailMergeData.Customer DataCustomer
      {
         get
         {
            return _customerData;
         }
         set
         {
            _customerData = value;
         }
      }
      public MailMergeData.Practice DataPractice
      {
         get
         {
            return _practice;
         }
         set
         {
            _practice = value;
         }
      }
      public MailMergeData.Contract DataContract
      {
         get
         {
            return _contract;
         }
         set
         {
            _contract = value;
         }
      }
      #endregion

      #region metodi di utility
      /// <summary>
      /// Only the customer, invoice-issuer and practice errors are collected; a contract error is
      /// never included. All three sections must be non-null, otherwise this getter throws a
      /// NullReferenceException.
      /// </summary>
      public ArrayList SectionErrors
      {
         get
         {
            ArrayList lRet = new ArrayList();
            if (DataCustomer.Error != null)
            {
               lRet.Add(DataCustomer.Error);
            }
            if (DataInvoiceIssuer.Error != null)
            {
               lRet.Add(DataInvoiceIssuer.Error);
            }
            if (DataPractice.Error != null)
            {
               lRet.Add(DataPractice.Error);
            }
            return lRet;
         } // getter
      }

      #endregion

   } // MailMergeData


   [Serializable]
   public class ContractInfoQry
   {
      /// <summary>
      /// When true, the query also asks for the customer's master data, if any is available.
      /// </summary>
      public bool GetCustomerAnag; // se valorizzato a true richiede anche i dati dell'anagrafica del cliente (se disponibile)
      private NullableInt _id = new NullableInt();
      private NullableInt _year = new NullableInt();
      private NullableInt _nr = new NullableInt();
      public string CustomerId;
      public ContractInfoQry()
      {

      }
      /// <summary>
      /// Builds a query by contract id only; year and number stay null.
      /// </summary>
      public ContractInfoQry(int pId)
      {
         this.Id = pId;
      }
      public int? Id
      {
         get
         {
            return _id.Get();
         }
         set
         {
            _id.Set(value);
         }
      }
      public int? Year
      {
         get
         {
            return _year.Get();
         }
         set
         {
            _year.Set(value);
         }
      }
      public int? Nr
      {
         get
         {
            return _nr.Get();
         }
         set
         {
            _nr.Set(value);
         }
      }

   } // ContractInfoQry

   /// <summary>
   /// classe esposta su web service per la gestione del ContractInfo
   /// </summary>
   [Serializable]
   public class ContractInfo
   {
      private int _contractId;
      /// <summary>
      /// PROPRIETARIO ANAGRAFICA CONTRATTO
      /// </summary>
      public int ContractId
      {
         get
         {
            return _contractId;
         }
         set
         {
            _contractId = value;
         }
      }
      /// <summary>
      /// PROPRIETARIO ANAGRAFICA CONTRATTO
      /// </summary>
      private AnnoNr _annoNr;
      public AnnoNr YearNr
      {
         get
         {
            return _annoNr;
         }
         set
         {
            _annoNr = value;
         }
      }
      /// <summary>
      /// PROPRIETARIO ANAGRAFICA CONTRATTO
      /// </summary>
      private string _customerid;
      public string CustomerId
      {
         get
         {
            return _customerid;
         }
         set
         {
            _customerid = value;
         }
      }
      /// <summary>
      /// PROPRIETARIO ANAGRAFICA CONTRATTO
      /// </summary>
      public string _customerdesc;
      public string CustomerDesc
      {
         get
         {
            return _customerdesc;
         }
         set
         {
            _customerdesc = value;
         }
      }
      private string _email;
      /// <summary>
      /// PROPRIETARIO ANAGRAFICA CONTRATTO
      /// </summary>
      public string Email
      {
         get
         {
            return _email;
         }
         set
         {
            _email = value;
         }
      }
      /// <summary>
      /// PROPRIETARIO ANAGRAFICA CONTRATTO
      /// </summary>
      public string _description;
      public string Description
      {
         get
         {
            return _description;
         }
         set
         {
            _description = value;
         }
      }

      public ContractInfo()
		{
		}
   }

   /// <summary>
   /// classe helper per l'estrazione dei documenti di contratto
   /// </summary>
   [Serializable]
   public class ContractDocumentInfo
   {
      private int _contractId;
      /// <summary>
      /// PROPRIETARIO ANAGRAFICA CONTRATTO
      /// </summary>
      public int ContractId
      {
         get
         {
            return _contractId;
         }
         set
         {
            _contractId = value;
         }
      } // ContractId
      public string _assignmentletter;
      public string AssignmentLetter
      {
         get
         {
            return _assignmentletter;
         }
         set
         {
            _assignmentletter = value;
         }
      } // AssignmentLetter
   } // ContractDocumentInfo

   /// <summary>
   /// classe di supporto per la gestione della visibilità delle variabili di scomposizione delle proprietà per gruppo di appartenenza
   /// </summary>
   [Serializable]
   public class PropertyAvailability
   {
      private string _name;
      /// <summary>
      /// il nome della variabile sulla quale impostare i permessi
      /// </summary>
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }
      private AvailabilityValueEnum _availability;
      /// <summary>
      /// le condizioni di accesso alla proprietà
      /// </summary>
      public AvailabilityValueEnum Availability
      {
         get
         {
            return _availability;
         }
         set
         {
            _availability = value;
         }
      }
      public enum AvailabilityValueEnum
      {
         complete = 0,
         read = 1,
         no = 2
      }
      public PropertyAvailability()
      {
      }

      public PropertyAvailability(string pName, AvailabilityValueEnum pAvailabilityValue)
      {
         _name = pName;
         _availability = pAvailabilityValue;
      }
   }

   /// <summary>
   /// collezione indicizzata per chiave  PropertyAvailability
   /// </summary>
   [Serializable]
   public class PropertyAvailabilityList : Hashtable
   {
      /// <summary>
      /// indexer
      /// </summary>
      public new PropertyAvailability this[object key]
      {
         // Read-only indexer; a missing key gives null, and a value that is not a
         // PropertyAvailability throws an InvalidCastException on the cast.
         get
         {
            return (PropertyAvailability)base[key];
         }
      }
      /// <summary>
      /// aggiunta di elemento
      /// </summary>
      /// <param name="pKey"></param>
      /// <param name="value"></param>
      public void Add(string pKey, PropertyAvailability value)
      {
         // Hashtable.Add throws an ArgumentException on a duplicate key, and Add also throws on a
         // null key.
         base.Add(pKey, value); 
      }

      /// <summary>
      /// aggiunta di elemento senza istanziare il valore
      /// </summary>
      /// <param name="pKey"></param>
      /// <param name="value"></param>
      public void Add(string pKey,PropertyAvailability.AvailabilityValueEnum value)
      {
         // The key is also stored as the item's name, so the two always match for entries added
         // through this overload.
         base.Add(pKey, new PropertyAvailability(pKey, value));
      }


      /// <summary>
      /// restituisce le condizioni di accesso della proprietà indicata
      /// </summary>
      /// <param name="pName">il nome della proprietà</param>
      /// <param name="pDefault">il valore restituito se la proprietà non è presente</param>
      /// <returns>le condizioni di accesso della proprietà, o il valore di default se non presente</returns>
      public PropertyAvailability.AvailabilityValueEnum GetPropertyValue(string pName, PropertyAvailability.AvailabilityValueEnum pDefault)
      {
         // Check before the lookup, because the indexer returns null for an unknown key and
         // reading Availability on null would throw.
         if (ContainsKey(pName))
            return this[pName].Availability;
         else
            return pDefault;
      }
   }

   #region strutture dati rilassate WebService Cosmo (src su 32)
   // struture di servizio
   [Serializable]
   public abstract class ItemDataAttribute
   {
      #region costanti
      public enum DataTypeEnum
      {
         alpha,
         number
      }
      #endregion

      #region variabili
      private DataTypeEnum _datatype;
      #endregion

      #region proprietà
      public int? DecimalLen
      {
         get { return _decimalLen.Get(); }
         set { _decimalLen.Set(value); }
      }
      public int? IntLen
      {
         get { return _intLen.Get(); }
         set { _intLen.Set(value); }
      }


      // massima lunghezza dell'attributo
      // per un numero 3.2 il MaxLength varrà 6
      private NullableInt _maxlenght = new NullableInt();
      public int? MaxLength
      {
         get { return _maxlenght.Get(); }
         set { _maxlenght.Set(value); }
      }
      #endregion

      #region inizializzazione
      /// <summary>
      /// costruttore
      /// </summary>
      /// <param name="pDataType">il tipo dati</param>
      public ItemDataAttribute(DataTypeEnum pDataType)
      {

         // inizializzazione tipo
         _datatype = pDataType;

      } // ItemDataAttribute
      /// <summary>
      /// la lunghezza massima del numero decimale (per tipi DataTypeEnum.Number)
      /// </summary>
      private  NullableInt _decimalLen = new NullableInt();
      private NullableInt _intLen = new NullableInt();
      #endregion
   }
   [Serializable]
   public abstract class ItemDataAttributeNumeric : ItemDataAttribute
   {
      #region inizializzazione
      /// <summary>
      /// costruttore
      /// </summary>
      public ItemDataAttributeNumeric()
         : base(ItemDataAttribute.DataTypeEnum.number)
      {

      } // ItemDataAttribute
      #endregion
   }
   [Serializable]
   public class ItemDataAttributeAlpha : ItemDataAttribute
   {
      #region inizializzazione
      /// <summary>
      /// costruttore
      /// </summary>
      /// <param name="pMaxLen">la lunghezza massima</param>
      public ItemDataAttributeAlpha(int pMaxLen)
         : base(ItemDataAttribute.DataTypeEnum.alpha)
      {
         // Alpha attributes always start with a maximum length, so MaxLength is never null for
         // them.
         MaxLength = pMaxLen;

      } // ItemDataAttribute
      #endregion
   }
   /// <summary>
   /// Denominazione cliente o fornitore
   /// </summary>
   [Serializable]
   public class DataAttributeMasterDataDenom : ItemDataAttributeAlpha
   {
      public DataAttributeMasterDataDenom()
         : base(60)
      {
      }

   }
   /// <summary>
   /// Nome cliente o fornitore
   /// </summary>
   [Serializable]
   public class DataAttributeMasterDataName : ItemDataAttributeAlpha
   {
      public DataAttributeMasterDataName()
         : base(25)
      {
      }

   }

   /// <summary>
   /// Cognome cliente o fornitore
   /// </summary>
   [Serializable]
   public class DataAttributeMasterDataSurname : ItemDataAttributeAlpha
   {
      /// <summary>
      /// The base constructor already sets MaxLength to the same value, so the assignment below
      /// repeats it.
      /// </summary>
      public DataAttributeMasterDataSurname()
         : base(35)
      {
         MaxLength = 35;
      }

   }

   /// <summary>
   /// codice fiscale cliente o fornitore
   /// </summary>
   [Serializable]
   public class DataAttributeMasterDataSign : ItemDataAttributeAlpha
   {
      public DataAttributeMasterDataSign()
         : base(60)
      {
         MaxLength = 60;
      }
   }

   [Serializable]
   public class DataAttributeInvoiceIssuerRea : ItemDataAttributeAlpha
   {
      public DataAttributeInvoiceIssuerRea()
         : base(10)
      {
         MaxLength = 10;
      }
   }

   [Serializable]
   public class DataAttributeInvoiceissuerCapSoc : ItemDataAttributeNumeric
   {
      /// <summary>
      /// MaxLength is not derived from IntLen and DecimalLen here; it stays null.
      /// </summary>
      public DataAttributeInvoiceissuerCapSoc()
      {
         IntLen = 12;
         DecimalLen = 2;
      }
   }
   [Serializable]
   public class DataAttributeInvoiceissuerMinimoFatturabile : ItemDataAttributeNumeric
   {
      public DataAttributeInvoiceissuerMinimoFatturabile()
      {
         IntLen = 12;
         DecimalLen = 2;
      }
   }

   [Serializable]
   public class DataAttributeAddressEmail : ItemDataAttributeAlpha
   {
      public DataAttributeAddressEmail()
         : base(100)
      {
         MaxLength = 100;
      }
   }

   /// <summary>
   /// DataAttributeAddressPlaceType (del 000810 -27.10.2011) 
   /// </summary>
   [Serializable]
   public class DataAttributeAddressPlaceType : ItemDataAttributeAlpha
   {
      public DataAttributeAddressPlaceType()
         : base(14)
      {
         MaxLength = 14;
      }
   }

   /// <summary>
   /// DataAttributeAddressNumber (st_LANDtblTitolari.tt_IndirizzoCivico 000810 -27.10.2011 in campo ancora in campo a parte) 
   /// </summary>
   [Serializable]
   public class DataAttributeAddressNumber : ItemDataAttributeAlpha
   {
      public DataAttributeAddressNumber()
         : base(15)
      {
         MaxLength = 15;
      }
   }

   [Serializable]
   public class DataAttributeAddressAddress : ItemDataAttributeAlpha
   {
      public DataAttributeAddressAddress()
         : base(100)
      {
         MaxLength = 100;
      }
   }

   /// <summary>
   /// DataAttributeAddressPhoneNumber (00810-st_LANDtblTitolari.tt_Telefono) 
   /// </summary>
   [Serializable]
   public class DataAttributeAddressPhoneNumber : ItemDataAttributeNumeric
   {
      /// <summary>
      /// Numeric attribute that uses only MaxLength; IntLen and DecimalLen stay null.
      /// </summary>
      public DataAttributeAddressPhoneNumber()
      {
         MaxLength = 10;
      }
   }
   /// <summary>
   /// DataAttributeAddressPhoneIntPref (st_LANDtblTitolari.tt_Telefono) 
   /// </summary>
   [Serializable]
   public class DataAttributeAddressPhoneIntPref : ItemDataAttributeNumeric
   {
      public DataAttributeAddressPhoneIntPref()
      {
         MaxLength = 4;
      }
   }

   /// <summary>
   /// DataAttributeAddressPhoneNatPref (st_LANDtblTitolari.tt_Telefono) 
   /// </summary>
   [Serializable]
   public class DataAttributeAddressPhoneNatPref : ItemDataAttributeNumeric
   {
      public DataAttributeAddressPhoneNatPref()
      {
         MaxLength = 4;
      }
   }

   /// <summary>
   /// DataAttributeLocZipCode (000810-SAPE0" & "st_LANDtblTitolari.tt_Cap") 
   /// </summary>
   [Serializable]
   public class DataAttributeLocZipCode : ItemDataAttributeAlpha
   {
      public DataAttributeLocZipCode()
         : base(5)
      {
         MaxLength = 5;
      }
   }
   [Serializable]
   public class DataAttributeLocName : ItemDataAttributeAlpha
   {
      public DataAttributeLocName()
         : base(50)
      {
         MaxLength = 50;
      }
   }
   [Serializable]
   public class DataAttributeProvName : ItemDataAttributeAlpha
   {
      public DataAttributeProvName()
         : base(50)
      {
         MaxLength = 50;
      }
   }


   [Serializable]
   public class DataAttributeProvSigla : ItemDataAttributeAlpha
   {
      public DataAttributeProvSigla()
         : base(2)
      {
         MaxLength = 2;
      }
   }
   [Serializable]
   public class DataAttributeCountryName : ItemDataAttributeAlpha
   {
      public DataAttributeCountryName()
         : base(50)
      {
         MaxLength = 50;
      }
   }
   #endregion

}  // VALLAREX.Cosmo.Interop
