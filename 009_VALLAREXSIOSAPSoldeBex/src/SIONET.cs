/*
 * Dispatches calls from a COBOL program, which arrive as an array of byte-array parameters with
 * the function code in element 0. The code is mapped to a case of Costanti.SOLDEBEX, which builds
 * an OperationMessage naming an operation such as Start, Open, Accept, Close, ReadScreen or
 * WriteScreen and runs it through OperationManager. Results go back into the same array: most
 * cases write a 4-byte status into element 1, and some replace data elements or the trailing
 * end-call element. Between calls, the instance keeps the last format name, the rendering target
 * passed to SIOParseEx and the logging stopwatches. The constructor must run first, because it
 * initialises OperationManager and decides once whether logging is active.
 */
namespace VALLAREX.SIO.SAP.SoldeBex
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Data;
    using System.IO;
    using System.Diagnostics;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Runtime.Remoting;

    using VALLAREX.SIO.Client.Libraries.Utilities;
    using VALLAREX.SIO.Client.Libraries.Log;

    using VALLAREX.SIO.Client.Layout;
    using VALLAREX.SIO.Client.Operation;


    /// <summary>
    /// AutoDual makes COM generate a dual class interface, so COM clients can call every public
    /// member, including Initialize and the public _formatName field, and not only the ISIONET
    /// methods.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SIONET : ISIONET
    {
        /// <summary>
        /// Starts as 12 spaces. Open, Accept, Close and the JALDAREL open overwrite it with parameter
        /// element 2, so it holds the format of the most recent such call.
        /// </summary>
        public string _formatName = new String(' ', 12); 
        /// <summary>
        /// Set only by SIOParseEx and never cleared here, so a target passed once is kept for all
        /// later calls; only the SIO_CONN case reads it.
        /// </summary>
        private Client.Libraries.Windows.Forms.ISIOControl _targetRendering = null;
               
        /// <summary>
        /// Measures the time spent inside one SIOParse call; it is reset at entry and stopped just
        /// before the timing is logged.
        /// </summary>
        protected Stopwatch _watch = new Stopwatch();
        /// <summary>
        /// Measures the time between calls: it is stopped at entry to SIOParse and restarted at the
        /// end of a successful logged call.
        /// </summary>
        protected Stopwatch _watchOut = new Stopwatch();
        /// <summary>
        /// Sequence number for logged calls; it starts at 1 and grows only when logging is on and
        /// the call completes without an exception.
        /// </summary>
        protected int _operationCounter = 1;
                
        public SIONET()
        {
            // OperationManager has to be ready before the first SIOParse call, since every case
            // except SIO_OPEN and SIO_VALUTA sends it a message.
            OperationManager.Initialize();

            // Se effettivamente il file c:\log.txt esiste viene impostato il flag di Log su true e viene chiamato il metodo
            // che inizializza il Log che è un Singletone       
            if (File.Exists("C:\\log.txt"))
            {
                // The log flag is a static setting, so every instance in the process sees the
                // value set by the most recently built one.
                Client.Libraries.Utilities.SIOParameter.ScriviLog = true;            
            }
            else
            {
                Client.Libraries.Utilities.SIOParameter.ScriviLog = false;                
            }                       
            
            // SIOLog is initialised only when the flag is set, and every later use of SIOLog in
            // SIOParse checks the same flag.
            if (Client.Libraries.Utilities.SIOParameter.ScriviLog == true)
                Client.Libraries.Log.SIOLog.Initialize();
            
        }


        /// <summary>
        /// Imposta lo stato del SIO
        /// </summary>
        /// <param name="pCallerID">Identificativo del chiamante</param>
        public void Initialize(int pCallerID)
        {
            // CallerID is a static member of SIOParameter, so it is shared by all SIONET instances
            // in the process rather than kept per instance.
            Client.Libraries.Utilities.SIOParameter.CallerID = pCallerID;
        }


        /// <summary>
        /// Variant of SIOParse that first records a rendering target; the target stays stored after
        /// the call and is used by any later SIO_CONN call.
        /// </summary>
        public int SIOParseEx(
            [MarshalAs(UnmanagedType.SafeArray)]ref Array pParametri,
            VALLAREX.SIO.Client.Libraries.Windows.Forms.ISIOControl pTargetRendering)
        {
            // Must be assigned before delegating, because SIOParse reads the field only in the
            // SIO_CONN case.
            _targetRendering = pTargetRendering;
            return SIOParse(ref pParametri);
        }


      
        /// <summary>
        /// Metodo di comunicazione COBOL - Remoting
        /// </summary>
        /// <param name="pParametri">Parametri passati dal COBOL</param>
        /// <returns>0 se completato con successo</returns>
        public int SIOParse([MarshalAs(UnmanagedType.SafeArray)]ref Array pParametri)
        {             
            // Numeric function code decoded from element 0; it chooses the switch case below.
            int pFunc = 0;
            string pNameFunc = string.Empty;
            int rc = 0;
            // The enum type is used to turn the function code into a readable name for the log and
            // for LastCobolCall.
            Type enumSIO = typeof(Costanti.SOLDEBEX);
            VALLAREX.SIO.Client.Operation.OperationMessage operationMessage;
            IOperationResult operationResult; 
            // Used only by the SIO_OPEN_TERM_JALDAREL case, which creates and closes it within the
            // same call.
            Stream layoutStream = null; 

            // Timing is done only when logging is on, so calls without logging pay no stopwatch
            // cost.
            if (Client.Libraries.Utilities.SIOParameter.ScriviLog == true)
            {
                _watch.Reset();
                _watch.Start();
                // Stopping here ends the waiting interval that began when the previous logged call
                // finished.
                _watchOut.Stop();                                                
            }
                         
            // Decoding, dispatch and the write-back all sit inside this try, so a bad cast, a
            // missing element or any failure in an operation ends with return code 9 rather than
            // an exception reaching the COBOL caller.
            try
            {                
                // Scratch buffer shared by the JALDAREL open case, which reads the layout bytes,
                // and the SIO_WVID case, which reads the video image.
                byte[] tmpByteArray;
                
                //Ritrovamento dell'identificativo della funzione
                pFunc = Utils.BAToInt((byte[])pParametri.GetValue(0), false);
                // Enum.GetNames returns the names ordered by value, and the values run without
                // gaps from 73 to 91, so the index is the code minus 73: code 82 gives index 9,
                // which is "SIO_OPEN".
                if (Client.Libraries.Utilities.SIOParameter.ScriviLog == true)
                {
                    //Ritrovamento della stringa identificativa della funzione
                    pNameFunc = System.Enum.GetNames(enumSIO).GetValue(
                         Utils.BAToInt((byte[])pParametri.GetValue(0), false) - (int)Costanti.SOLDEBEX.SIO_GENERIC_FUNCTIONS).ToString();
                }
                
                // Ogni operazione del SIO torna OCCCORSO(0) in caso di successo
                rc = 0; 
                
                // Creo l'oggetto messaggio con il quale mandare il comando al gestore delle operazioni
                operationMessage = new VALLAREX.SIO.Client.Operation.OperationMessage();

                // Logs the parameters before any case changes them, so the log shows the caller's
                // original input.
                if (Client.Libraries.Utilities.SIOParameter.ScriviLog == true)
                {
                    SIOLog.WriteSoldeBexParameter(pFunc,
                                                     pNameFunc,
                                                     pParametri, "PARAMETRI ORIGINALI ");
                }

                //Ritrovamento della stringa identificativa della funzione
                pNameFunc = System.Enum.GetNames(enumSIO).GetValue(
                     Utils.BAToInt((byte[])pParametri.GetValue(0), false) - (int)Costanti.SOLDEBEX.SIO_GENERIC_FUNCTIONS).ToString();

                //--------- SETTATURA DI UNA VARIABILE STATICA CHE TERRA' CONTO DI QUALE ERA L'ULTIMA CHIAMATA PER CASISTICA -------
                //--------- HOTLINE - ERRORI                                                                   -------
                Client.Libraries.Utilities.SIOParameter.LastCobolCall = VALLAREX.SIO.Client.Libraries.Utilities.Utils.WriteSoldeBexParameter(
                    pFunc,
                    pNameFunc,
                    pParametri, "PARAMETRI");

                // The unconditional name lookup just before this has already thrown for any code
                // outside 73..91, so such calls end in the catch with code 9. In-range codes
                // without a case (for example SIO_PKEY or RTS_SYST) reach default and return 0
                // with the array unchanged.
                switch ( (Costanti.SOLDEBEX)pFunc )
                {
                    //*************
                    case Costanti.SOLDEBEX.SIO_OPEN_TERM_JALDAREL :
                        this._formatName = Utils.BAToString((byte[])pParametri.GetValue(Costanti.PAROP_FORM));
                        
                        // Recupero dello stream del formato da aprire
                        tmpByteArray = (byte[])pParametri.GetValue(Costanti.PAROP_STREAM);                        
                        // The layout bytes from element 3 are copied into a fresh MemoryStream;
                        // after Write its position sits at the end of the copied data, and it is
                        // passed on in that state.
                        layoutStream = new MemoryStream();
                        layoutStream.Write(tmpByteArray, 0, tmpByteArray.Length);
                        layoutStream.Flush();

                        // Parsing the open operation
                        operationMessage.ClearParameters();
                        // The Open operation receives the format name as its id, the fixed project
                        // "SISPAC.Formati", an empty version and the layout stream.
                        operationMessage.Name = "Open";
                        operationMessage.AddParameter("pId",       this._formatName);
                        operationMessage.AddParameter("pProject",  "SISPAC.Formati");
                        operationMessage.AddParameter("pVersion",  "");
                        operationMessage.AddParameter("pLayoutStream", layoutStream);

                        // The result is ignored: this case reports status 0 unless ExecuteCommand
                        // throws.
                        OperationManager.ExecuteCommand(operationMessage);
                                                
                        // The stream is closed as soon as ExecuteCommand returns, so the Open
                        // operation must finish reading it during the call.
                        layoutStream.Close();
                        
                        // Element 1 is the status slot: IntToBA encodes rc in DIM_STATUS (4)
                        // bytes.
                        pParametri.SetValue(Utils.IntToBA(rc, Costanti.DIM_STATUS), 1);
                        break;
                    //*************    
                    case Costanti.SOLDEBEX.SIO_VALUTA:
                        // The last element is the end-call area; Parse loads it into SIOEndCall's
                        // static state before InitValuta uses it. This case writes nothing back
                        // into the array, not even a status.
                        VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall.Parse((byte[])pParametri.GetValue(pParametri.Length - 1));
                        VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall.InitValuta();                        
                        break;                        
                    //*************    
                    case Costanti.SOLDEBEX.SIO_CONN:
                        // CONN reads the terminal code, job name, header, default message and help
                        // key from elements 2, 3, 4, 5 and 10, so the caller must pass at least 11
                        // elements or the call fails with code 9.
                        String _codTerm = VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToString((byte[])pParametri.GetValue(Costanti.PARCO_TERM));
                        String _lavoro = VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToString((byte[])pParametri.GetValue(Costanti.PARCO_LAVORO));
                        String _intest = VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToString((byte[])pParametri.GetValue(Costanti.PARCO_INTEST));
                        String _msg = VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToString((byte[])pParametri.GetValue(Costanti.PARCO_MESSAG));
                        String _tastoHelp = VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToString((byte[])pParametri.GetValue(Costanti.PARCO_KEYHELP));
						// The framework id in element 1 is read with BAToStringRaw, unlike the
						// other CONN values, which go through BAToString.
						string _idFramework = VALLAREX.SIO.Client.Libraries.Utilities.Utils.BAToStringRaw((byte[])pParametri.GetValue(Costanti.PARCO_FRAMEWORK));
                                                
                        // Parsing the Start operation
                        operationMessage.ClearParameters();
                        // Start opens the session with the values read above and the same fixed
                        // project and empty version as the other operations.
                        operationMessage.Name = "Start";
                        operationMessage.AddParameter("pProject", "SISPAC.Formati");
                        operationMessage.AddParameter("pVersion", "");
                        operationMessage.AddParameter("pCodTerm", _codTerm);
                        operationMessage.AddParameter("pLavoro", _lavoro);
                        operationMessage.AddParameter("pIntes", _intest);
                        operationMessage.AddParameter("pMessag", _msg);
                        operationMessage.AddParameter("pNomeTastoHelp", _tastoHelp);
                        operationMessage.AddParameter("pFramework", _idFramework);                        
                      
                        // If SIOParseEx supplied a rendering target earlier, Start is run against
                        // it; otherwise OperationManager uses its default.
                        if(_targetRendering != null)
                            OperationManager.ExecuteCommand(operationMessage, _targetRendering);
                        else
                            OperationManager.ExecuteCommand(operationMessage);
                                                
                        pParametri.SetValue(Utils.IntToBA(rc, Costanti.DIM_STATUS), 1);
                        break;                    
                    //*************
                    case Costanti.SOLDEBEX.SIO_OPEN:
                        // Plain SIO_OPEN only records the format name and reports success; it
                        // sends no operation, whereas the JALDAREL open actually loads a layout.
                        this._formatName = Utils.BAToString((byte[])pParametri.GetValue(Costanti.PAROP_FORM));
                        pParametri.SetValue(Utils.IntToBA(rc, Costanti.DIM_STATUS), 1);
                        break;
                    //*************
                    case Costanti.SOLDEBEX.SIO_DISP:
                        // The end-call area is parsed before Display runs, so the operation sees
                        // SIOEndCall state that matches this call.
                        VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall.Parse((byte[])pParametri.GetValue(pParametri.Length - 1));

                        // Parsing the Display operation
                        operationMessage.ClearParameters();
                        operationMessage.Name = "Display";
                        operationMessage.AddParameter("pProject", "SISPAC.Formati");
                        operationMessage.AddParameter("pVersion", "");
                        // The whole parameter array is handed over, so Display reads whatever
                        // elements it needs directly. This case writes no status, and its result
                        // is not read.
                        operationMessage.AddParameter("pParameter", pParametri);
                        operationResult = OperationManager.ExecuteCommand(operationMessage);
                        break;
                    //*************    
                    case Costanti.SOLDEBEX.SIO_ACCE:
                        this._formatName = Utils.BAToString((byte[])pParametri.GetValue(Costanti.PARAC_FORM));
                        // The accepted format name is also published in a static setting, where
                        // other components can read it during the Accept operation.
                        VALLAREX.SIO.Client.Libraries.Utilities.SIOParameter.SIOAcceptFormat = _formatName;

						// A format name that begins with "NON SOSPENSIVA" selects the non-blocking
						// path: Accept gets only the id, and neither the status slot nor the
						// end-call element is written.
						if(this._formatName.StartsWith(Costanti.SIO_NON_SOSPENSIVA))
						{
							// Parsing the Accept operation
							operationMessage.ClearParameters();
							operationMessage.Name = "Accept";
							operationMessage.AddParameter("pId", this._formatName);
							operationMessage.AddParameter("pProject", "SISPAC.Formati");
							operationMessage.AddParameter("pVersion", "");

							operationResult = OperationManager.ExecuteCommand(operationMessage);
							
							string returnValue = (string)operationResult.Result;
							Byte[] myReturnValueBA = new byte[1] ;
							// Convert.ToByte parses the result as a decimal number from 0 to 255
							// ("7" becomes byte 7) and stores it as a one-byte array in element 4;
							// a non-numeric or out-of-range result throws and the call returns 9.
							myReturnValueBA[0] = System.Convert.ToByte(returnValue);
							pParametri.SetValue(myReturnValueBA, Costanti.PARAC_CAMPO_DI_GRUPPO);
						}
						else
						{
							// Blocking accept: element 3 names the field, element 1 holds the
							// function key, and the optional element 4 holds the group field.
							string _fieldName = Utils.BAToString((byte[])pParametri.GetValue(Costanti.PARAC_CAMPO));
							string _inputValue = "";
							byte[] _inputKey = (byte[])pParametri.GetValue(Costanti.PARAC_KEY);
							byte[] _groupField = null;
							// With fewer than 5 elements, _groupField stays null and _inputValue
							// stays empty; the Accept operation receives both values as they are.
							if(pParametri.Length >= 5)
							{
								_groupField = (byte[])pParametri.GetValue(Costanti.PARAC_CAMPO_DI_GRUPPO);
								_inputValue = Utils.BAToString(_groupField);
							}
							// Parsed before Accept runs, because the operation and the write-back
							// at the end of this case both work on SIOEndCall's static state.
							VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall.Parse((byte[])pParametri.GetValue(pParametri.Length - 1));		
		
                            // Parsing the Accept operation
                            operationMessage.ClearParameters();
                            operationMessage.Name = "Accept";
                            operationMessage.AddParameter("pId", this._formatName);
                            operationMessage.AddParameter("pProject", "SISPAC.Formati");
                            operationMessage.AddParameter("pVersion", "");
                            operationMessage.AddParameter("pParameter", pParametri);
                            operationMessage.AddParameter("pInputKey", _inputKey);
                            operationMessage.AddParameter("pFieldName", _fieldName);
                            operationMessage.AddParameter("pInputValue", _inputValue);
                            operationMessage.AddParameter("pGroupField", _groupField);
                            // The result is expected to be an ArrayList: [0] is the field value
                            // string and [1] the SispacField; entries [2] to [6], when present,
                            // describe the next control for the end-call message.
                            operationResult = OperationManager.ExecuteCommand(operationMessage);
		     
		                    int returnCode = (int)operationResult.ResultCode;
                            ArrayList returnArgs = (ArrayList)operationResult.Result;
                            byte[] fieldValue = Utils.StringToBA((string)returnArgs[0]);
                            SispacField field = (SispacField)returnArgs[1];
                            string fieldType = field.Tipo.ToString();
                            
                            // The operation's own result code becomes the status in element 1,
                            // while the method's rc stays 0.
                            pParametri.SetValue(Utils.IntToBA(returnCode, Costanti.DIM_STATUS), 1);
                            // Fields of the accpocor input kind return a value string carrying a
                            // prefix that is parsed below; all other fields are converted with
                            // AcceptToCobolFormat.
                            if(field.IsInputAccpocor())
                            {
                                String value = Utils.BAToString(fieldValue);
                                String groupValue = string.Empty;
                                String includePrompt = "";
                                bool contRight = false;
                                // Only values starting with "accpocor" are reworked; otherwise
                                // elements 3 and 4 keep what the caller sent, and only the status
                                // and end-call area change.
                                if(value.StartsWith("accpocor"))
                                {
                                    // Strips the 8-character "accpocor" prefix.
                                    value = value.Substring(8);
                                    // invLength starts as the length of the caller's element 3
                                    // buffer; the returned value is padded to that length.
                                    int invLength = ((byte[])pParametri.GetValue(Costanti.PARAC_CAMPO)).Length;

                                    bool inlineGroup = false;
                                    // "?value?group" form: for example "accpocor?2?AB" yields
                                    // value "2" and groupValue "AB"; "accpocor?2?" or "accpocor?2"
                                    // leave groupValue empty.
                                    if(value.StartsWith("?"))
                                    {
                                        value = value.Substring(1);
                                        char[] separa = {'?'};
                                        string[] retorno = value.Split(separa);
                                        value = retorno[0];
                                        if(retorno.Length > 1)
                                            groupValue = retorno[1];
                                        else
                                            groupValue = string.Empty;
                                        // Se la stringa di accept è finisce con '?' (esempio "2?") si è in guided mode (match per modifica del campodi gruppo mentre
                                        // si modifica il campo generico).
                                        inlineGroup = true;
                                    }
                                    else if(value.StartsWith("#"))
                                    {
                                        // beffatura del quinto segmento del campo di input !!
                                        value = value.Substring(1);
                                        // "#prompt#value" form: the characters up to the next '#'
                                        // go into includePrompt, so "accpocor#AB#XY" gives prompt
                                        // "AB" and value "XY". If there is no closing '#',
                                        // Substring throws once value is empty, and the call
                                        // returns 9.
                                        String first = value.Substring(0, 1);
                                        while(!first.Equals("#"))
                                        {
                                            includePrompt += first;
                                            value = value.Substring(1);
                                            first = value.Substring(0, 1);
                                        }
                                        value = value.Substring(1);
                                        contRight = true;
                                    }
                                    // The pad count is the difference from the element 3 buffer
                                    // length: a 10-byte buffer and value "XY" add 8 spaces, giving
                                    // 10 characters.
                                    invLength = Math.Abs(invLength - value.Length); // For win xp + vs2003
                                    for(int i=0; i < invLength; i++)
                                    value += " ";

                                    // restituisco solo la parte di dati ad accept
                                    fieldValue = Utils.StringToBA(value);
                                    // Inline group: with an empty group value, the last byte of
                                    // the padded field value becomes 0. The group value is then
                                    // padded to the length of element 4 and stored there.
                                    if(inlineGroup)
                                    {
                                        // Se si tratta di un campo in line di lunghezza 1 per wilma è EIO senza accettazione
                                        // gli spazi finali non devono essere messi a null
                                        if(groupValue == string.Empty)
                                            fieldValue[fieldValue.Length - 1] = 0;

                                        // Se il campo di input ha un tipo del campo di gruppo allora aggiungo per intero la stringa che 
                                        // punta al campo di gruppo paddandolo alla lunghezza del campo di gruppo !!
                                        invLength = ((byte[])pParametri.GetValue(Costanti.PARAC_CAMPO_DI_GRUPPO)).Length;
                                        // Right-pads with spaces: "AB" with a 5-byte element 4
                                        // becomes "AB   "; longer group values are stored
                                        // unchanged.
                                        if(groupValue.Length < invLength)
                                        {
                                            string toAdd = new String(' ', invLength-groupValue.Length);
                                            groupValue = groupValue + toAdd;
                                        }
                                        pParametri.SetValue(Utils.StringToBA(groupValue), Costanti.PARAC_CAMPO_DI_GRUPPO);
                                    }

                                    // Ritorno solo una parte di stringa con caratteri presi dal campo di input !!
                                    pParametri.SetValue(fieldValue,Costanti.PARAC_CAMPO);

									// Per wilma viene controllato che la lunghezza di pParametri[4] = 1 per effettuare il cambio a spazio
									// in modo tale che if SI:''; non fallisca!
									invLength = ((byte[])pParametri.GetValue(Costanti.PARAC_CAMPO_DI_GRUPPO)).Length;
                                    // invLength is now the length of element 4; the branches below
                                    // may overwrite what the inline-group step just stored there.
                                    if(contRight == true)
                                    {
										// Per wilma cambio a spazio solo l'ultimo carattere della stringa
										invLength -= includePrompt.Length;

										// The prompt text is padded to the element 4 length, so a
										// 5-byte buffer and prompt "AB" give "AB   "; a prompt
										// longer than the buffer leaves element 4 as it was.
										if(invLength >= 0)
										{
											for(int i=0; i < invLength; i++)
												includePrompt += " ";
											pParametri.SetValue(Utils.StringToBA(includePrompt), Costanti.PARAC_CAMPO_DI_GRUPPO);
										}
									}
									else if (contRight == false)
									{
										// A one-byte element 4 and a single non-blank character in
										// the value copy that character into element 4, even after
										// an inline group value was written.
										if(invLength == 1 && value.Trim().Length==1)
										{
											pParametri.SetValue(Utils.StringToBA(value.Trim()), Costanti.PARAC_CAMPO_DI_GRUPPO);
										}
                                        // Se tutti quanti (SP, WILMA, EIO) abbiamo un campo con valore iniziale non valorizzato
                                        // una copia di accept non devono valorizzare il campo per default. 
                                        // Gli spazi che in realtà occorrerebbe in eio li metto io.
										else if (groupValue == string.Empty)
										{
											// When no group value came back, element 4 is reset to
											// spaces of its own length; sendBack starts with one
											// space, so a zero-length buffer still receives one
											// space.
											string sendBack = " ";
											for(int i=0; i<invLength-1; i++) sendBack += " ";
											pParametri.SetValue(Utils.StringToBA(sendBack), Costanti.PARAC_CAMPO_DI_GRUPPO);
										}
									}										
                                }
                            }
                            else

                            {
                                // Non-accpocor fields: the value is converted to its COBOL
                                // representation and then fitted to the length of the caller's
                                // element 4 buffer.
                                int dimBADefault = ((byte[])pParametri.GetValue(Costanti.PARAC_CAMPO_DI_GRUPPO)).Length;
                                fieldValue = VALLAREX.SIO.Client.Layout.SIOConversion.AcceptToCobolFormat(field, fieldValue);
                                if(fieldValue.Length <= dimBADefault) 
                                {
                                    if(fieldValue.Length < dimBADefault)
                                    {
                                        // For NuoveFunz "3" or "4", a shorter value is rebuilt as
                                        // 4 zero-padded digits followed by spaces up to the buffer
                                        // length: "12" with a 6-byte buffer gives "0012  ". Other
                                        // shorter values are stored as they are.
                                        if(field.NuoveFunz.Equals("3") || field.NuoveFunz.Equals("4"))
                                        {
                                            // DIM-DEC PIC 9999
                                            int intPart = 4;
                                            string dimDec = Utils.BAToString(fieldValue);
                                            int dimString = fieldValue.Length;
                                            for(int i=0; i<intPart-dimString; i++)
                                                dimDec = "0" + dimDec;

                                            dimString = dimBADefault-intPart;
                                            for(int i=0; i<dimString; i++)
                                                dimDec+=" ";

                                            fieldValue = Utils.StringToBA(dimDec, dimBADefault);
                                        }
                                    }
                                    // A value that fits is stored in element 4 as is; it may be
                                    // shorter than the caller's buffer.
                                    pParametri.SetValue(fieldValue, Costanti.PARAC_CAMPO_DI_GRUPPO);
                                }
                                else 
                                {
                                    // Se il formato è xml non esco con errore
                                    if(Utils.IsXmlLayout(_formatName))
                                    {
                                        // For XML layouts an oversized value is cut to the buffer
                                        // length: 8 bytes with a 6-byte buffer keep the first 6.
                                        byte[] tmpArray = new byte[dimBADefault];
                                        for(int i=0; i<dimBADefault; i++)
                                            tmpArray[i] = fieldValue[i];
                                        pParametri.SetValue(tmpArray, Costanti.PARAC_CAMPO_DI_GRUPPO);
                                    }
                                    else
                                    {
                                        // For other layouts an oversized value loses only its
                                        // final byte, so 8 bytes become 7 whatever the buffer
                                        // length is.
                                        byte fill = fieldValue[fieldValue.Length-1];
                                        byte[] tmpArray = new byte[fieldValue.Length-1];
                                        for(int i=0; i<tmpArray.Length; i++)
                                            tmpArray[i] = fieldValue[i];
                                        pParametri.SetValue(tmpArray, Costanti.PARAC_CAMPO_DI_GRUPPO);
                                    }

                                }
                                
                                // More than two result entries carry the next control's data,
                                // which is formatted into the end-call message; entry [3] must
                                // then exist, or the call fails with code 9.
                                if(returnArgs.Count>2)
                                {
                                    string aus1 = (string)returnArgs[2];
                                    string aus2 = (string)returnArgs[3];
                                    string nextForm = "";
                                    string nextField = "";
                                    string nextType;
                                    // nextType is optional: a missing entry or a non-string entry
                                    // [4] falls back to "", which selects the default marker
                                    // below.
                                    try
                                    {
                                        nextType = (string)returnArgs[4];
                                    }
                                    catch
                                    {
                                        nextType = "";
                                    }

                                    // aus1 and aus2 are right-padded with spaces to the length of
                                    // element 3; values that are already longer stay unchanged.
                                    int lungB = ((byte[])pParametri.GetValue(Costanti.PARAC_CAMPO)).Length;
                                    int aus1Len = aus1.Length;
                                    for(int i = 0; i < lungB-aus1Len; i++)
                                        aus1 += " ";
                                                                        
                                    int aus2Len = aus2.Length;
                                    for(int i = 0; i < lungB-aus2Len; i++)
                                        aus2 += " ";

                                    // Entries [5] and [6] must be boxed ints, which are
                                    // zero-padded to 4 digits (7 becomes "0007"). If [6] fails
                                    // after [5] succeeds, nextForm keeps its unpadded text and
                                    // nextField stays "".
                                    try
                                    {
                                        nextForm = ((int)returnArgs[5]).ToString();
                                        nextField = ((int)returnArgs[6]).ToString();
                                        if(nextForm.Length < 4)
                                        {
                                            int lentmp = nextForm.Length;
                                            for(int i = 0; i < 4 - lentmp; i++)
                                                nextForm = "0" + nextForm;
                                        }
                                        if(nextField.Length < 4)
                                        {
                                            int lentmp = nextField.Length;
                                            for(int i = 0; i < 4 - lentmp; i++)
                                                nextField = "0" + nextField;
                                        }
                                    }
                                    catch{}
                                    // Pads the message to 78 characters. Each marker is 18
                                    // characters long, so with a 10-byte element 3 and two 4-digit
                                    // ids, leftLen = 78 - (18 + 10 + 10 + 4 + 4) = 32. A negative
                                    // total makes the string constructor throw, and the call
                                    // returns 9.
                                    int leftLen = 78 - ( "<<#$#00000000#$#>>".Length + aus2.Length + aus1.Length + nextForm.Length + nextField.Length );
                                    string left = new string(' ', leftLen); ;             
                                    string retMessage = string.Empty;
                                    // The marker is chosen by the next control's type name;
                                    // unknown names and an empty type use the all-zero marker.
                                    switch (nextType)
                                    {
                                        case "VALLAREXButton":
                                            retMessage = "<<#$#00010000#$#>>";
                                            break;
                                        case "VALLAREXTabControl":
                                            retMessage = "<<#$#00020000#$#>>";
                                            break;
                                        case "VALLAREXDataGrid":
                                        case "VALLAREXDataGridView":
                                            retMessage = "<<#$#00030000#$#>>";
                                            break;
                                        case "VALLAREXLinkLabel":
                                            retMessage = "<<#$#00040000#$#>>";
                                            break;
                                        default :
                                            retMessage = "<<#$#00000000#$#>>";
                                            break;
                                    }

                                    // Message layout: marker, aus2, aus1, next form id, next field
                                    // id, then padding.
                                    retMessage = retMessage + aus2 + aus1 + nextForm + nextField + left;                                    
                                    // Stored in static SIOEndCall state; it reaches the caller
                                    // only through the WriteSioEndCall write-back after this
                                    // branch.
                                    VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall.Messaggio = VALLAREX.SIO.Client.Libraries.Utilities.Utils.StringToBA(retMessage);
                                }
                            }
                            // On the blocking path the end-call area is always rebuilt from
                            // SIOEndCall state and placed in the last element, carrying any
                            // message set above.
                            pParametri.SetValue(VALLAREX.SIO.Client.Libraries.Utilities.SIOEndCall.WriteSioEndCall((byte[])pParametri.GetValue(pParametri.Length-1)), pParametri.Length-1);
						}							
                        break;
                    //*************
                    case Costanti.SOLDEBEX.SIO_CLOS :
                        // Close takes the format name from element 2 and overwrites _formatName
                        // with it; the status is written whatever the operation returned.
                        this._formatName = Utils.BAToString((byte[])pParametri.GetValue(Costanti.PARCL_FORM));                        

                        // Parsing the close operation
                        operationMessage.ClearParameters();
                        operationMessage.Name = "Close";
                        operationMessage.AddParameter("pProject", "SISPAC.Formati");
                        operationMessage.AddParameter("pVersion", "");
                        operationMessage.AddParameter("pId", this._formatName);
                        operationResult = OperationManager.ExecuteCommand(operationMessage);                        
                                                
                        pParametri.SetValue(Utils.IntToBA(rc, Costanti.DIM_STATUS), 1);						
                        break;                        

                    //*************
                    case Costanti.SOLDEBEX.SIO_RVID:

                        // Parsing the readScreen operation
                        operationMessage.ClearParameters();
                        // ReadScreen takes no parameters, and its result must be a byte array.
                        operationMessage.Name = "ReadScreen";
                        operationResult = OperationManager.ExecuteCommand(operationMessage);
                        
                        byte[] temp = (byte[])operationResult.Result;
                        // The result is copied into a new 3900-byte buffer, and any unused tail
                        // stays zero; a result longer than 3900 bytes makes Array.Copy throw, and
                        // the call returns 9.
                        byte[] _scrnVarMap = new byte[3900];

                        Array.Copy(temp, _scrnVarMap, temp.Length);
                                                
                        // Element 2 is replaced by the new array; the caller's original buffer is
                        // not written into.
                        pParametri.SetValue(_scrnVarMap, Costanti.PARRV_VCOBOL);
                        pParametri.SetValue(Utils.IntToBA(rc, Costanti.DIM_STATUS), 1);
                        break;
                    //*************
                    case Costanti.SOLDEBEX.SIO_WVID:
                        // Element 3 carries the video image; only its first 3840 bytes, taken by
                        // BASub, are passed to WriteScreen.
                        tmpByteArray = (byte[])pParametri.GetValue(Costanti.PARWV_VCOBOL);

                        // Parsing the writeScreen operation
                        operationMessage.ClearParameters();
                        operationMessage.Name = "WriteScreen";
                        operationMessage.AddParameter("pVideoImage",Utils.BASub(tmpByteArray, 0, 3840));
                        operationResult = OperationManager.ExecuteCommand(operationMessage);
                                                
                        pParametri.SetValue(Utils.IntToBA(rc, Costanti.DIM_STATUS), 1);                        
                        break;
                    //*************
                    case Costanti.SOLDEBEX.SIO_SCON:                        
                        
                        // Parsing the End operation
                        operationMessage.ClearParameters();
                        // End closes the session; this case writes no status into the array.
                        operationMessage.Name = "End";
                        operationMessage.AddParameter("pProject", "SISPAC.Formati");
                        operationMessage.AddParameter("pVersion", "");
                        operationResult = OperationManager.ExecuteCommand(operationMessage);
                                                
                        break;

                    //*************
                    case Costanti.SOLDEBEX.SIO_GENERIC_FUNCTIONS :                        
                        
                        // Parsing the GenericFunctions operation
                        operationMessage.ClearParameters();
                        // The whole array goes to GenericFunctions; afterwards elements 1 and 2
                        // are read as decimal numbers to decide whether results must be copied
                        // back.
                        operationMessage.Name = "GenericFunctions";
                        operationMessage.AddParameter("pParameter", pParametri);
                        operationResult = OperationManager.ExecuteCommand(operationMessage);

                        try
                        {
                            int myRequestedType = int.Parse(Utils.BAToString((byte[])pParametri.GetValue(1)));
                            int myRequestedOperation = int.Parse(Utils.BAToString((byte[])pParametri.GetValue(2)));

                            // Only the type 60 with operation 61 pair copies results: ArrayList
                            // entry [0] (an int) goes as 4 bytes into element 3, and entry [1] (a
                            // string) goes into element 4 at its own length.
                            if ( myRequestedType == 60 && myRequestedOperation == 61 && operationResult != null &&
                                operationResult.Result != null)
                            {
                                ArrayList results = (ArrayList)operationResult.Result;
                                byte[] myRetValueBA = Utils.IntToBA((int)results[0],4);
                                byte[] myRetLavVldaBA = Utils.StringToBA((string)results[1],((string)results[1]).Length);
                                pParametri.SetValue(myRetValueBA,3);
                                pParametri.SetValue(myRetLavVldaBA,4);
                            }
                        }
                        catch{}
                        // Any parse or cast failure in this block is swallowed, so
                        // GenericFunctions still returns 0 and the array is left as the operation
                        // left it.
                        break;
                    //*************
                    default : break;
                }

                // Reached only when no exception occurred; it logs the call number, the time spent
                // inside the call and the time spent waiting since the previous call.
                if(Client.Libraries.Utilities.SIOParameter.ScriviLog == true)                
                {
                    _watch.Stop();                    
                    SIOLog.WriteMessage("Numero operazione: " + _operationCounter++);
                    SIOLog.WriteElapsedTime("Tempo esecuzione chiamata sul client: ", 0, _watch.ElapsedMilliseconds);
                    SIOLog.WriteElapsedTime("Tempo in attesa: ", 0, _watchOut.ElapsedMilliseconds);
                    // Calls taking more than 10 ms are marked in the log with blank lines around
                    // the marker, so they stand out.
                    if (_watch.ElapsedMilliseconds > 10)
                    {
                        SIOLog.WriteMessage("");
                        SIOLog.WriteMessage("");
                        SIOLog.WriteMessage("------------------------------> OPERAZIONE PESANTE");
                        SIOLog.WriteMessage("");
                        SIOLog.WriteMessage("");
                    }
                    // Restarts the waiting timer; after an exception this step is skipped, so the
                    // wait before the next call is not measured.
                    _watchOut.Reset();
                    _watchOut.Start();
                }
            }
            catch (Exception ex)
            {                
                // Every exception is handed to ExceptionDispatcher and reported to the caller only
                // as return code 9.
                VALLAREX.ExceptionHandlers.ExceptionDispatcher.Handle(ex);
                rc = 9; // error
            }

            // Returns 0 or 9; Accept's own result code reaches the caller only through the status
            // in element 1.
            return rc;
        }
        
    }
}
