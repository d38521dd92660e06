/*
 * Defines serializable data classes: upload, customer, address and operator records shaped for
 * XmlSerializer; stream and chunk messages; URL request and response pairs that carry credentials;
 * and preference settings. In the XML-attributed records, value-type members are paired with
 * XmlIgnore'd Specified flags, so XmlSerializer writes or reads them only when the flag is set,
 * while null strings are written as nil elements. The stream messages store dates as tick counts
 * in private Int64 fields and expose them through DateTime properties. Two static factories turn
 * plugin-side settings objects into these types, and the global preferences factory calls the
 * synchronisation one. ToString overrides build one-line summaries and hide password values.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// Holds connection and account values as public fields. The strings start empty rather than
	/// null, so readers can concatenate or compare them without a null check.
	/// </summary>
	[Serializable]
	public class WebDeskSettings
	{
		public string ServiceUrl = "";
		public string UISiteUrl = "";
		public string ManagementUrl = "";


		/// <summary>
		/// The default is kept as a string constant and parsed during field initialisation, so
		/// ClientExecutionTimeoutInSeconds starts at 100. int.Parse would throw at construction
		/// only if the constant were edited to a non-numeric string.
		/// </summary>
		public const string DEFAULT_ClientExecutionTimeoutInSeconds = "100";
		public int ClientExecutionTimeoutInSeconds = int.Parse(DEFAULT_ClientExecutionTimeoutInSeconds);

		/// <summary>
		/// Parsed the same way, giving ChunksizeInKBytes an initial value of 30.
		/// </summary>
		public const string DEFAULT_ChunksizeInKBytes = "30";
		public int ChunksizeInKBytes = int.Parse(DEFAULT_ChunksizeInKBytes);

		public string User = string.Empty;

		/// <summary>
		/// Stored as a plain string in a public field. ToString below leaves it out, and also omits
		/// User, ManagementUrl, StudioWS and CurrentWSOperator.
		/// </summary>
		public string PwdUser = string.Empty;

		public string StudioWS = string.Empty;

		public string CurrentWSOperator = string.Empty;


		/// <summary>
		/// Builds a one-line summary from four members only. For example, with ServiceUrl "a",
		/// UISiteUrl "b" and the numeric defaults, it returns "ServiceUrl=a UISiteUrl=b
		/// ClientExecutionTimeoutInSeconds=100 ChunksizeInKBytes=30".
		/// </summary>
		public override string ToString()
		{
			return "ServiceUrl=" + ServiceUrl +
				" UISiteUrl=" + UISiteUrl +
				" ClientExecutionTimeoutInSeconds=" + ClientExecutionTimeoutInSeconds +
				" ChunksizeInKBytes=" + ChunksizeInKBytes;
		}
	}


	/// <summary>
	/// Upload request shaped for XmlSerializer. Each string property is written as an element with
	/// xsi:nil when null. The short and int members are paired with XmlIgnore'd Specified flags,
	/// which the serializer checks before emitting them.
	/// </summary>
	[Serializable]
	public class WdUploadRequest02 {

		private short annoField;

		/// <summary>
		/// Backing flag for AnnoSpecified. It starts false, so Anno stays out of the serialised XML
		/// until a caller sets the flag, even if Anno itself was assigned.
		/// </summary>
		private bool annoFieldSpecified;

		private string contentTypeField;

		private string descrizioneField;

		private string destinationFileNameField;

		private string gruppoDescrizioneField;

		private string gruppoIdField;

		private string md5HashField;

		private string modelloDescrizioneField;

		private string modelloIdField;

		private int sizeField;

		private bool sizeFieldSpecified;

		private string sottoModelloDescrizioneField;

		private string sottoModelloIdField;

		public short Anno {
			get {
				return this.annoField;
			}
			set {
				this.annoField = value;
			}
		}

		/// <summary>
		/// Follows the XmlSerializer Specified convention: the serializer reads this flag before
		/// writing Anno and sets it to true when the element is present during deserialisation. The
		/// Anno setter does not touch it.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AnnoSpecified {
			get {
				return this.annoFieldSpecified;
			}
			set {
				this.annoFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string ContentType {
			get {
				return this.contentTypeField;
			}
			set {
				this.contentTypeField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Descrizione {
			get {
				return this.descrizioneField;
			}
			set {
				this.descrizioneField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string DestinationFileName {
			get {
				return this.destinationFileNameField;
			}
			set {
				this.destinationFileNameField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string GruppoDescrizione {
			get {
				return this.gruppoDescrizioneField;
			}
			set {
				this.gruppoDescrizioneField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string GruppoId {
			get {
				return this.gruppoIdField;
			}
			set {
				this.gruppoIdField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Md5Hash {
			get {
				return this.md5HashField;
			}
			set {
				this.md5HashField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string ModelloDescrizione {
			get {
				return this.modelloDescrizioneField;
			}
			set {
				this.modelloDescrizioneField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string ModelloId {
			get {
				return this.modelloIdField;
			}
			set {
				this.modelloIdField = value;
			}
		}

		/// <summary>
		/// Size follows the same rule as Anno. Assigning it changes nothing in the XML output
		/// unless SizeSpecified is also set to true.
		/// </summary>
		public int Size {
			get {
				return this.sizeField;
			}
			set {
				this.sizeField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SizeSpecified {
			get {
				return this.sizeFieldSpecified;
			}
			set {
				this.sizeFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string SottoModelloDescrizione {
			get {
				return this.sottoModelloDescrizioneField;
			}
			set {
				this.sottoModelloDescrizioneField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string SottoModelloId {
			get {
				return this.sottoModelloIdField;
			}
			set {
				this.sottoModelloIdField = value;
			}
		}
	}

	/// <summary>
	/// One piece of upload content. Content is written as base64 text, and Offset and Size have
	/// their own Specified flags. A piece with Offset 0 therefore still needs OffsetSpecified set
	/// to true for the zero to be written.
	/// </summary>
	[Serializable]
	public class WdUploadData {

		private byte[] contentField;

		private int offsetField;

		private bool offsetFieldSpecified;

		private string requestIdField;

		private int sizeField;

		private bool sizeFieldSpecified;

		/// <summary>
		/// DataType base64Binary makes XmlSerializer encode the byte array as base64 text. With
		/// IsNullable true, a null array becomes a nil element instead of being dropped.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] Content {
			get {
				return this.contentField;
			}
			set {
				this.contentField = value;
			}
		}

		public int Offset {
			get {
				return this.offsetField;
			}
			set {
				this.offsetField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OffsetSpecified {
			get {
				return this.offsetFieldSpecified;
			}
			set {
				this.offsetFieldSpecified = value;
			}
		}

		/// <summary>
		/// RequestId has no XmlElement attribute, so under default XmlSerializer behaviour a null
		/// value is omitted instead of written as nil.
		/// </summary>
		public string RequestId {
			get {
				return this.requestIdField;
			}
			set {
				this.requestIdField = value;
			}
		}

		public int Size {
			get {
				return this.sizeField;
			}
			set {
				this.sizeField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SizeSpecified {
			get {
				return this.sizeFieldSpecified;
			}
			set {
				this.sizeFieldSpecified = value;
			}
		}
	}

	/// <summary>
	/// Contact entry. The ECType enum is written only when ECTypeSpecified is true, while
	/// CustomEContactTypeDescription and Value are nil-able strings.
	/// </summary>
	[Serializable]
	public class WdEContact {

		private string customEContactTypeDescriptionField;

		private WdEContactType eCTypeField;

		private bool eCTypeFieldSpecified;

		private string valueField;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string CustomEContactTypeDescription {
			get {
				return this.customEContactTypeDescriptionField;
			}
			set {
				this.customEContactTypeDescriptionField = value;
			}
		}

		public WdEContactType ECType {
			get {
				return this.eCTypeField;
			}
			set {
				this.eCTypeField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ECTypeSpecified {
			get {
				return this.eCTypeFieldSpecified;
			}
			set {
				this.eCTypeFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}


	/// <summary>
	/// Address record used inside WdCustomer.Addresses. Its AddressType enum follows the Specified
	/// pattern, and EContacts holds a nested array of WdEContact entries.
	/// </summary>
	[Serializable]
	public class WdAddress {

		private WdAddressType addressTypeField;

		private bool addressTypeFieldSpecified;

		private string cityField;

		private string cityCodeField;

		private string customAdressTypeDescriptionField;

		private WdEContact[] eContactsField;

		private string numberField;

		private string postalCodeField;

		private string provinceField;

		private string streetField;

		private string typologyField;

		private string villageField;

		public WdAddressType AddressType {
			get {
				return this.addressTypeField;
			}
			set {
				this.addressTypeField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AddressTypeSpecified {
			get {
				return this.addressTypeFieldSpecified;
			}
			set {
				this.addressTypeFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string City {
			get {
				return this.cityField;
			}
			set {
				this.cityField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string CityCode {
			get {
				return this.cityCodeField;
			}
			set {
				this.cityCodeField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string CustomAdressTypeDescription {
			get {
				return this.customAdressTypeDescriptionField;
			}
			set {
				this.customAdressTypeDescriptionField = value;
			}
		}

		/// <summary>
		/// XmlArray with IsNullable true writes a null array as a nil wrapper element. An empty
		/// array is written as an empty wrapper with no items, so a reader of the XML can tell null
		/// from empty.
		/// </summary>
		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		public WdEContact[] EContacts {
			get {
				return this.eContactsField;
			}
			set {
				this.eContactsField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Number {
			get {
				return this.numberField;
			}
			set {
				this.numberField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string PostalCode {
			get {
				return this.postalCodeField;
			}
			set {
				this.postalCodeField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Province {
			get {
				return this.provinceField;
			}
			set {
				this.provinceField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Street {
			get {
				return this.streetField;
			}
			set {
				this.streetField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Typology {
			get {
				return this.typologyField;
			}
			set {
				this.typologyField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Village {
			get {
				return this.villageField;
			}
			set {
				this.villageField = value;
			}
		}
	}

	/// <summary>
	/// Customer record holding an array of WdAddress entries. CustomerType is its only value-type
	/// member and the only one paired with a Specified flag.
	/// </summary>
	[Serializable]
	public class WdCustomer {

		private WdAddress[] addressesField;

		private string codiceFiscaleField;

		private string companyField;

		private WdCustomerType customerTypeField;

		private bool customerTypeFieldSpecified;

		private string firstNameField;

		private string internalCodeField;

		private string lastNameField;

		private string mnemonicCodeField;

		private string partitaIvaField;

		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		public WdAddress[] Addresses {
			get {
				return this.addressesField;
			}
			set {
				this.addressesField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string CodiceFiscale {
			get {
				return this.codiceFiscaleField;
			}
			set {
				this.codiceFiscaleField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Company {
			get {
				return this.companyField;
			}
			set {
				this.companyField = value;
			}
		}

		public WdCustomerType CustomerType {
			get {
				return this.customerTypeField;
			}
			set {
				this.customerTypeField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CustomerTypeSpecified {
			get {
				return this.customerTypeFieldSpecified;
			}
			set {
				this.customerTypeFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string FirstName {
			get {
				return this.firstNameField;
			}
			set {
				this.firstNameField = value;
			}
		}

		/// <summary>
		/// InternalCode has no IsNullable attribute, unlike the strings around it. A null value is
		/// therefore left out of the XML rather than written as nil.
		/// </summary>
		public string InternalCode {
			get {
				return this.internalCodeField;
			}
			set {
				this.internalCodeField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string LastName {
			get {
				return this.lastNameField;
			}
			set {
				this.lastNameField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string MnemonicCode {
			get {
				return this.mnemonicCodeField;
			}
			set {
				this.mnemonicCodeField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string PartitaIva {
			get {
				return this.partitaIvaField;
			}
			set {
				this.partitaIvaField = value;
			}
		}
	}

	/// <summary>
	/// Operator record. A false Active is written only if ActiveSpecified is true; otherwise the
	/// element is absent and a reader gets the default false with ActiveSpecified false.
	/// </summary>
	[Serializable]
	public class WdOperator {

		private bool activeField;

		private bool activeFieldSpecified;

		private string eMailField;

		private string faxField;

		private string firstNameField;

		private string infoField;

		private string lastNameField;

		private string loginField;

		private string telField;

		public bool Active {
			get {
				return this.activeField;
			}
			set {
				this.activeField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ActiveSpecified {
			get {
				return this.activeFieldSpecified;
			}
			set {
				this.activeFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string EMail {
			get {
				return this.eMailField;
			}
			set {
				this.eMailField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Fax {
			get {
				return this.faxField;
			}
			set {
				this.faxField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string FirstName {
			get {
				return this.firstNameField;
			}
			set {
				this.firstNameField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string LastName {
			get {
				return this.lastNameField;
			}
			set {
				this.lastNameField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Login {
			get {
				return this.loginField;
			}
			set {
				this.loginField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string Tel {
			get {
				return this.telField;
			}
			set {
				this.telField = value;
			}
		}
	}

	/// <summary>
	/// Request naming a stream item. CheckIfUpToDate starts true, Zipped starts false, and FileDate
	/// is stored as ticks in a private Int64.
	/// </summary>
	[Serializable]
	public class StreamRequest1
	{
		public string Name = "";
		public bool Zipped = false;
		public bool CheckIfUpToDate = true;
		public string ContentCurrentHash = "";

		/// <summary>
		/// Zero ticks maps to DateTime.MinValue, so an unset FileDate reads back as that value.
		/// </summary>
		private Int64 m_FileDate = 0;
		public DateTime FileDate
		{
			get
			{
				// Rebuilds the DateTime from ticks alone, so DateTimeKind is not carried through.
				// A UTC or Local value set here reads back with Kind Unspecified but with the same
				// tick count.
				return new DateTime(m_FileDate);
			}
			set
			{
				// Only the tick count is kept. A serializer that copies fields, as [Serializable]
				// implies, stores this Int64; XmlSerializer would use the public FileDate property
				// instead.
				m_FileDate = value.Ticks;
			}
		}

		/// <summary>
		/// FileDate and the booleans are converted with their default ToString, so the date text
		/// follows the current culture and the booleans print as True or False.
		/// </summary>
		public override string ToString()
		{
			return "Name=" + Name +
				" Zipped=" + Zipped +
				" ContentCurrentHash=" + ContentCurrentHash +
				" CheckIfUpToDate=" + CheckIfUpToDate +
				" FileDate=" + FileDate;
		}


	}


	/// <summary>
	/// Response for a stream item. At its defaults it describes a single, final piece with no
	/// content: IsLastChunk true, NextChunkId empty, Content null, NameExists true and UpToDate
	/// false.
	/// </summary>
	[Serializable]
	public class StreamResponse1
	{
		public bool UpToDate = false;
		Int64 m_ContentDate = 0;
		public string Version = null;
		public byte[] Content = null;
		public bool NameExists = true;

		public bool IsLastChunk = true;
		public string NextChunkId = "";

		/// <summary>
		/// Uses the same tick-based storage as StreamRequest1.FileDate: the setter keeps only
		/// Ticks, and the getter rebuilds a DateTime with Kind Unspecified.
		/// </summary>
		public DateTime ContentDate
		{
			get
			{
				return new DateTime(m_ContentDate);
			}
			set
			{
				m_ContentDate = value.Ticks;
			}
		}
	}
	
	
	
	/// <summary>
	/// Carries only a chunk identifier string, which starts empty.
	/// </summary>
	[Serializable]
	public class NextChunkRequest1
	{
		public string ChunkId = "";
	}

	/// <summary>
	/// Unlike StreamResponse1, an instance left at its defaults reports IsLastChunk false and
	/// NextChunkId null. It marks the end only if IsLastChunk is set explicitly.
	/// </summary>
	[Serializable]
	public class NextChunkResponse1
	{
		public byte[] Content;
		public string NextChunkId = null;
		public bool IsLastChunk = false;
	}
	
	[Serializable]
	public class StreamUpToDateRequest1
	{
		public string Name = "";
		public string ContentCurrentHash = "";

		/// <summary>
		/// Throws a plain System.Exception when Name is null or empty. ContentCurrentHash is not
		/// checked, so an empty hash passes.
		/// </summary>
		public void CheckIsValid()
		{
			if (string.IsNullOrEmpty(Name))
				throw new Exception("Name property is null or empty");
		}

		public override string ToString()
		{
			return "Name=" + Name + " ContentCurrentHash=" + ContentCurrentHash;
		}

	}
	
	
	/// <summary>
	/// Two independent flags, both false by default. Nothing in this class links IsUpToDate to
	/// Exists.
	/// </summary>
	[Serializable]
	public class DataCheckResponse1
	{
		public bool Exists = false;
		public bool IsUpToDate = false;

		public override string ToString()
		{
			return "Exists=" + Exists + " IsUpToDate=" + IsUpToDate;
		}
	}
	

	/// <summary>
	/// Upload piece. IsFirstChunk and IsLastChunk both default to true, so an instance left at its
	/// defaults describes a whole item sent in one piece. Overwrite defaults to false.
	/// </summary>
	[Serializable]
	public class StreamToServerContent1
	{
		public string Name = "";
		public byte[] Content = null;
		public bool IsLastChunk = true;
		public bool IsFirstChunk = true;
		public bool Overwrite = false;



		/// <summary>
		/// Rejects a null or empty Name, then a null Content, each with System.Exception. A
		/// zero-length Content array passes because only null is tested. Name is checked first, so
		/// when both are missing the Name message is the one thrown.
		/// </summary>
		public void CheckIsValid()
		{
			if (string.IsNullOrEmpty(Name))
				throw new Exception("Name property is null or empty");
			if (Content == null)
				throw new Exception("Content property is null");
		}

		
		
		/// <summary>
		/// Content is left out of the summary. Only Name, Overwrite and IsLastChunk appear;
		/// IsFirstChunk is not printed.
		/// </summary>
		public override string ToString()
		{
			return "Name=" + Name + " Overwrite=" + Overwrite + " IsLastChunk=" + IsLastChunk;
		}

	}
	
	/// <summary>
	/// Richiesta economica per gli URL di collegamento alle funzioni online di opere urbanizzazioni
	/// </summary>
	[Serializable]
	public class OpereURLIPSOARequest
	{
		public string StudioId = "";
		public string UserName = "";
		public string Password = "";
		public string OperaId = "";

		/// <summary>
		/// Hides the password. A null or empty Password prints as "Password=", and any other value,
		/// such as "abc", prints as "Password=***", so a log shows whether one was supplied but not
		/// its value. UserName is printed as it is.
		/// </summary>
		public override string ToString()
		{
			return "StudioId=" + StudioId + " UserName=" + UserName + " Password=" + (string.IsNullOrEmpty(Password) ? "" : "***") + " OperaId=" + OperaId;
		}
	}



	/// <summary>
	/// Risposta con gli URL di collegamento alle funzioni online di opere urbanizzazioni
	/// </summary>
	[Serializable]
	public class OpereURLIPSOAResponse
	{
		public string Url = "";
		public string UserName = "";
		public string Password = "";

		/// <summary>
		/// Applies the same rule as the request: Url and UserName appear verbatim, and a non-empty
		/// Password becomes ***.
		/// </summary>
		public override string ToString()
		{
			return "Url=" + Url + " UserName=" + UserName + " Password=" + (string.IsNullOrEmpty(Password) ? "" : "***");
		}

	}


	/// <summary>
	/// Richiesta economica per gli URL di collegamento alle funzioni online di opere ILFISCO (IMU/TASI)
	/// </summary>
	[Serializable]
	public class OpereURLIlFiscoRequest
	{
		public string StudioId = "";
		public string OperaId = "";
		public string UserName = "";
		public string Password = "";
		
		public override string ToString()
		{
			// Uses the same layout as OpereURLIPSOARequest.ToString, with the Password hidden and
			// OperaId printed last, although it is declared second.
			return "StudioId=" + StudioId + " UserName=" + UserName + " Password=" + (string.IsNullOrEmpty(Password) ? "" : "***") + " OperaId=" + OperaId;
		}
	}



	/// <summary>
	/// Risposta con gli URL di collegamento alle funzioni online di opere ILFISCO (IMU/TASI)
	/// </summary>
	[Serializable]
	public class OpereURLIlFiscoResponse
	{
		public string Url = "";
		public string UserName = "";
		public string Password = "";

		/// <summary>
		/// Hides the Password in the same way as the other URL classes, printing Url and UserName
		/// verbatim.
		/// </summary>
		public override string ToString()
		{
			return "Url=" + Url + " UserName=" + UserName + " Password=" + (string.IsNullOrEmpty(Password) ? "" : "***");
		}

	}


	/// <summary>
	/// Conferma della sincronizzazione, se effettuata
	/// </summary>
	[Serializable]
	public class SyncAllFromJaldarelIntegrationResponse
	{
		/// <summary>
		/// False unless a caller sets it, so a newly built response reads as not skipped.
		/// </summary>
		public bool Skipped = false;
	}
	
	
	/// <summary>
	/// Synchronisation options. ExportToSaaSBO defaults to false, ExportClosedEmptyProfiles to
	/// true, and the mode field to the zero value of ConfigurationSyncronizationOptions.
	/// </summary>
	[Serializable]
	public class SyncronizationSettings
	{
		bool m_ExportToSaaSBO = false;

		public bool ExportToSaaSBO
		{
			get
			{
				return m_ExportToSaaSBO;
			}
			set
			{
				m_ExportToSaaSBO = value;
			}
		}

		ConfigurationSyncronizationOptions m_ConfigurationSyncronizationMode;

		public ConfigurationSyncronizationOptions ConfigurationSyncronizationMode
		{
			get
			{
				return m_ConfigurationSyncronizationMode;
			}
			set
			{
				m_ConfigurationSyncronizationMode = value;
			}
		}

		public bool ExportClosedEmptyProfiles = true;

		/// <summary>
		/// The first label is the literal text "m_ExportToSaaSBO=", so anything matching these log
		/// lines must look for that string. The mode is printed by its enum name.
		/// </summary>
		public override string ToString()
		{
			return "m_ExportToSaaSBO=" + m_ExportToSaaSBO
				+ " ExportClosedEmptyProfiles=" + ExportClosedEmptyProfiles
				+ " ConfigurationSyncronizationMode=" + ConfigurationSyncronizationMode;
		}
		
		
		
		/// <summary>
		/// Builds settings from the plugin object by mapping its UserSyncronizationSettings value
		/// case by case. Only the mode is copied, so ExportToSaaSBO and ExportClosedEmptyProfiles
		/// keep their defaults of false and true. A null argument throws NullReferenceException at
		/// the switch.
		/// </summary>
		internal static SyncronizationSettings FromWKSyncronizationSettings(VALLAREX.Cosmo.Interop.Plugins.DataManager.WKSyncronizationSettings pWKSyncronizationSettings)
		{
			SyncronizationSettings res = new SyncronizationSettings();

			switch (pWKSyncronizationSettings.UserSyncronizationSettings)
			{
				// The target member is spelled MasterSelPlugged. Because each case is written out,
				// renaming or adding a member on either enum needs a matching case here.
				case Plugins.DataManager.WKSyncronizationOptions.MasterSelfPlugged:
					res.m_ConfigurationSyncronizationMode = ConfigurationSyncronizationOptions.MasterSelPlugged;
					break;
				case Plugins.DataManager.WKSyncronizationOptions.MasterInJALDARELIntegration:
					res.m_ConfigurationSyncronizationMode = ConfigurationSyncronizationOptions.MasterInJALDARELIntegration;
					break;
				case Plugins.DataManager.WKSyncronizationOptions.None:
					res.m_ConfigurationSyncronizationMode = ConfigurationSyncronizationOptions.None;
					break;
				// Any other value, including a number with no named member, ends here with a
				// System.Exception that includes the value, and no settings are returned.
				default:
					throw new Exception("Unknown value=" + pWKSyncronizationSettings.UserSyncronizationSettings);
			}
			return res;
		}
	
	
	
	}
	
	/// <summary>
	/// Preference and capability flags. Several nested settings objects are created at construction
	/// and exposed through get-only properties, so callers change them in place.
	/// FromWKGlobalPreferencesAndCapabilitiesSettings fills an instance from the plugin-side
	/// settings.
	/// </summary>
	[Serializable]
	public class GlobalPreferencesAncCapabilitiesSettings
	{
		public bool COMmanagerAvailable = false;
		public bool OperatorApplicationPathsAreNumbers = false;
		public bool RequiresTransferOfPluginsCobolPrograms = false;
		public bool RequiresDownloadofJALDARELClientGraficoComponents = false;
		public bool DSDownloadPluggedProductLicenseFromWKinfo = true;

		public string DefaultStudioName = "";

		public bool OperatorStronglySuggestedToProvideEMail = true;


		/// <summary>
		/// Exposed read-only. Only the factory below replaces this instance, and the value it
		/// assigns is non-null, so the property does not return null for instances built by the
		/// constructor or the factory.
		/// </summary>
		private SyncronizationSettings m_SyncronizationSettings = new SyncronizationSettings();
		public SyncronizationSettings SyncronizationSettings
		{
			get
			{
				return m_SyncronizationSettings;
			}
		}




		/// <summary>
		/// Starts at the zero value of ProtectionMode until it is set.
		/// </summary>
		ProtectionMode m_ProtectionMode;

		public ProtectionMode ProtectionMode
		{
			get
			{
				return m_ProtectionMode;
			}
			set
			{
				m_ProtectionMode = value;
			}
		}


		private string preferredLanguageInUnloggedContext = string.Empty;
		
		private bool m_StudioPathsCanBeChanged = true;

		/// <summary>
		/// Created eagerly so the factory can call Initialize on it. The property has no setter, so
		/// every caller sees this same instance.
		/// </summary>
		private VALLAREX.Cosmo.Interop.Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes _dataItemAddressPlaceType = new Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes();
		public Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes DataItemAddressPlaceType
		{
			get
			{
				return _dataItemAddressPlaceType;
			}
		}

		private VALLAREX.Cosmo.Interop.Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes _dataItemCustomerCode = new Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes();
		public Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes DataItemCustomerCode
		{
			get
			{
				return _dataItemCustomerCode;
			}
		}

		private VALLAREX.Cosmo.Interop.Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes _dataItemAddressDescription = new Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes();
		public Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings.DataItemAttributes DataItemAddressDescription
		{
			get
			{
				return _dataItemAddressDescription;
			}
		}


		/// <summary>
		/// Defaults to true. The factory does not copy it, so converted settings always show true
		/// here.
		/// </summary>
		private bool m_showChangePasswordInLoginForm = true;
		public bool ShowChangePasswordInLoginForm
		{
			get
			{
				return m_showChangePasswordInLoginForm;
			}
			set
			{
				m_showChangePasswordInLoginForm = value;
			}
		}




		public string PreferredLanguageInUnloggedContext
		{
			get
			{
				return preferredLanguageInUnloggedContext;
			}
			set
			{
				preferredLanguageInUnloggedContext = value;
			}
		}


		/// <summary>
		/// Defaults to false. The factory overwrites it with the plugin value.
		/// </summary>
		private bool canHandleMoreThenOneStudio = false;
		public bool CanHandleMoreThenOneStudio
		{
			get
			{
				return canHandleMoreThenOneStudio;
			}
			set
			{
				canHandleMoreThenOneStudio = value;
			}
		}


		/// <summary>
		/// Defaults to true, and the factory does not copy it.
		/// </summary>
		public bool StudioPathsCanBeChanged
		{
			get
			{
				return m_StudioPathsCanBeChanged;
			}
			set
			{
				m_StudioPathsCanBeChanged = value;
			}
		}




		/// <summary>
		/// The factory replaces this list as a whole with one built from the plugin settings,
		/// whereas BarManager is merged into.
		/// </summary>
		private FavouriteWebPageList favouriteWebPages = new FavouriteWebPageList();

		public FavouriteWebPageList FavouriteWebPages
		{
			get
			{
				return favouriteWebPages;
			}
			set
			{
				favouriteWebPages = value;
			}
		}


		// #Pannelli Home page
		private bool showHomePageSectionATabProcess = false;

		/// <summary>
		/// These per-section booleans are copied from the plugin settings separately from the
		/// ShowHomePageSections bit set. There is no such boolean for section C.
		/// </summary>
		public bool ShowHomePageSectionATabProcess
		{
			get
			{
				return showHomePageSectionATabProcess;
			}
			set
			{
				showHomePageSectionATabProcess = value;
			}
		}



		private bool showHomePageSectionBTabWeb = false;

		public bool ShowHomePageSectionBTabWeb
		{
			get
			{
				return showHomePageSectionBTabWeb;
			}
			set
			{
				showHomePageSectionBTabWeb = value;
			}
		}




		private bool showHomePageSectionDTabGallevex = false;

		public bool ShowHomePageSectionDTabGallevex
		{
			get
			{
				return showHomePageSectionDTabGallevex;
			}
			set
			{
				showHomePageSectionDTabGallevex = value;
			}
		}

		/// <summary>
		/// Tipo di pannelli mostrati
		/// </summary>
		private HomePageSections showHomePageSections = HomePageSections.None;

		/// <summary>
		/// GET/SET del tipo di pannelli mostrati nella Home Page
		/// </summary>
		public HomePageSections ShowHomePageSections
		{
			get
			{
				return showHomePageSections;
			}
			set
			{
				showHomePageSections = value;
			}
		}
		//-#Pannelli Home page





		private BarManagerSettings barManager = new BarManagerSettings();

		/// <summary>
		/// Get-only. The factory merges the plugin bar settings into this default instance instead
		/// of replacing it.
		/// </summary>
		public BarManagerSettings BarManager
		{
			get
			{
				return barManager;
			}
		}

		/// <summary>
		/// Get-only, and the factory does not touch it, so converted settings carry a default
		/// BillingApplicationAttributes.
		/// </summary>
		private BillingApplicationAttributes _billingApplication = new BillingApplicationAttributes();

		public BillingApplicationAttributes BillingApplication
		{
			get
			{
				return _billingApplication;
			}
		}


		/// <summary>
		/// Three-way capability state. The three properties that use it all default to
		/// notAvailable, and the factory sets none of them.
		/// </summary>
		public enum ThreeStateCapabilitiesEnum
		{
			available,
			notImplemented,
			notAvailable
		}

		private ThreeStateCapabilitiesEnum _billingApplicationDataReportExtract = ThreeStateCapabilitiesEnum.notAvailable;
		public ThreeStateCapabilitiesEnum BillingApplicationDataReportExtract
		{
			get
			{
				return _billingApplicationDataReportExtract;
			}
			set
			{
				_billingApplicationDataReportExtract = value;
			}
		}

		private ThreeStateCapabilitiesEnum _customerDataSheetExtract = ThreeStateCapabilitiesEnum.notAvailable;
		public ThreeStateCapabilitiesEnum CustomerDataSheetExtract
		{
			get
			{
				return _customerDataSheetExtract;
			}
			set
			{
				_customerDataSheetExtract = value;
			}
		}

		private ThreeStateCapabilitiesEnum _operatorTimeFunction = ThreeStateCapabilitiesEnum.notAvailable;
		public ThreeStateCapabilitiesEnum OperatorTimeFunction
		{
			get
			{
				return _operatorTimeFunction;
			}
			set
			{
				_operatorTimeFunction = value;
			}
		}


		/// <summary>
		/// Starts empty, and the factory does not copy it.
		/// </summary>
		private string netupProductName = string.Empty;

		public string NetupProductName
		{
			get
			{
				return netupProductName;
			}
			set
			{
				netupProductName = value;
			}
		}



		/// <summary>
		/// Summarises eight values and reads the mode through the nested SyncronizationSettings,
		/// which is non-null for instances built by the constructor or the factory.
		/// </summary>
		public override string ToString()
		{
			return
				"UserSyncronizationSettings=" + m_SyncronizationSettings.ConfigurationSyncronizationMode
				+ " canHandleMoreThenOneStudio=" + canHandleMoreThenOneStudio
				+ " ProtectionMode=" + m_ProtectionMode
				+ " RequiresTransferOfPluginsCobolPrograms=" + RequiresTransferOfPluginsCobolPrograms
				+ " RequiresDownloadofJALDARELClientGraficoComponents=" + RequiresDownloadofJALDARELClientGraficoComponents
				+ " COMmanagerAvailable=" + COMmanagerAvailable
				+ " OperatorApplicationPathsAreNumbers=" + OperatorApplicationPathsAreNumbers
				+ " DSDownloadPluggedProductLicenseFromWKinfo=" + DSDownloadPluggedProductLicenseFromWKinfo;
		}


		/// <summary>
		/// Creates a new instance and copies plugin values onto it in a fixed order. Members it
		/// does not assign, such as COMmanagerAvailable, DefaultStudioName,
		/// StudioPathsCanBeChanged, ShowChangePasswordInLoginForm, NetupProductName and the billing
		/// and three-state capabilities, keep their constructor defaults. If any step throws, the
		/// exception propagates and no instance is returned.
		/// </summary>
		public static GlobalPreferencesAncCapabilitiesSettings FromWKGlobalPreferencesAndCapabilitiesSettings(VALLAREX.Cosmo.Interop.Plugins.DataManager.WKGlobalPreferencesAndCapabilitiesSettings wkGlobalPreferencesAndCapabilities)
		{
			GlobalPreferencesAncCapabilitiesSettings res = new GlobalPreferencesAncCapabilitiesSettings();

			// ProtectionMode is mapped by name: the plugin value's name is parsed into the local
			// enum, so each plugin member needs a local member with the same name or Enum.Parse
			// throws ArgumentException. A plugin value with no name becomes a numeric string,
			// which Enum.Parse accepts as that number.
			res.ProtectionMode = (ProtectionMode)Enum.Parse(typeof(ProtectionMode), wkGlobalPreferencesAndCapabilities.ProtectionMode.ToString());
			res.ShowHomePageSectionATabProcess = wkGlobalPreferencesAndCapabilities.ShowHomePageSectionATabProcess;
			res.ShowHomePageSectionBTabWeb = wkGlobalPreferencesAndCapabilities.ShowHomePageSectionBTabWeb;
			res.ShowHomePageSectionDTabGallevex = wkGlobalPreferencesAndCapabilities.ShowHomePageSectionDTabGallevex;
			// Set to false whatever the source holds; no plugin value is read for it.
			res.RequiresDownloadofJALDARELClientGraficoComponents = false;
			// The bit set is rebuilt from None by testing the four plugin section flags one at a
			// time, so any other plugin bits are dropped. For example, SectionA|SectionC on the
			// plugin side gives SectionA|SectionC here, and a plugin value holding none of the
			// four gives None.
			res.ShowHomePageSections = HomePageSections.None;
			if ((wkGlobalPreferencesAndCapabilities.ShowHomePageSections & Plugins.DataManager.WKHomePageSections.SectionA) == Plugins.DataManager.WKHomePageSections.SectionA)
			{
				res.ShowHomePageSections |= HomePageSections.SectionA;
			}

			if ((wkGlobalPreferencesAndCapabilities.ShowHomePageSections & Plugins.DataManager.WKHomePageSections.SectionB) == Plugins.DataManager.WKHomePageSections.SectionB)
			{
				res.ShowHomePageSections |= HomePageSections.SectionB;
			}

			if ((wkGlobalPreferencesAndCapabilities.ShowHomePageSections & Plugins.DataManager.WKHomePageSections.SectionC) == Plugins.DataManager.WKHomePageSections.SectionC)
			{
				res.ShowHomePageSections |= HomePageSections.SectionC;
			}

			if ((wkGlobalPreferencesAndCapabilities.ShowHomePageSections & Plugins.DataManager.WKHomePageSections.SectionD) == Plugins.DataManager.WKHomePageSections.SectionD)
			{
				res.ShowHomePageSections |= HomePageSections.SectionD;
			}

			res.CanHandleMoreThenOneStudio = wkGlobalPreferencesAndCapabilities.CanHandleMoreThenOneStudio;
			res.PreferredLanguageInUnloggedContext = wkGlobalPreferencesAndCapabilities.PreferredLanguageInUnloggedContext;
			// Replaces the default list created by the field initialiser with the converted one.
			res.FavouriteWebPages = FavouriteWebPageList.FromWKFavouriteWebPages(wkGlobalPreferencesAndCapabilities.FavouriteWebPages);
			// Merges into the BarManager instance created at construction, because the property
			// has no setter.
			res.BarManager.MergeWithWKBarManagerSettings(wkGlobalPreferencesAndCapabilities.BarManager);
			

			// #VersioniWKSync
			res.m_SyncronizationSettings = SyncronizationSettings.FromWKSyncronizationSettings(wkGlobalPreferencesAndCapabilities.SyncronizationSettings);
			// #VersioniWKSync

			res.DataItemAddressPlaceType.Initialize(wkGlobalPreferencesAndCapabilities.DataItemAddressPlaceType);
			// The DataItem objects are filled in place by Initialize, reusing the instances
			// created at construction. If the synchronisation conversion above throws, these calls
			// never run.
			res.DataItemCustomerCode.Initialize(wkGlobalPreferencesAndCapabilities.DataItemCustomerCode);
			res.DataItemAddressDescription.Initialize(wkGlobalPreferencesAndCapabilities.DataItemAddressDescription);

			return res;
		}


	}

	/// <summary>
	/// Describes a home-page tab. The documented ranges, Index from 0 to 2 and SectionName from A
	/// to D, are not checked by the setters, so any int or string is accepted, and the strings
	/// start as null.
	/// </summary>
	[Serializable]
	public class TABSectionHP
	{
		private int _index;
		private string _descr;
		private string _tabname;
		private string _sectionname;

		/// <summary>
		/// Indice di tab da 0 a 2
		/// </summary>
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}
		}

		/// <summary>
		/// letterale della sezione A-B-C-D
		/// </summary>
		public string SectionName
		{
			get
			{
				return _sectionname;
			}
			set
			{
				_sectionname = value;
			}
		}

		/// <summary>
		/// Nome del Tab
		/// </summary>
		public string TabName
		{
			get
			{
				return _tabname;
			}
			set
			{
				_tabname = value;
			}
		}

		/// <summary>
		/// Descrizione del Tab
		/// </summary>
		public string Descrizione
		{
			get
			{
				return _descr;
			}
			set
			{
				_descr = value;
			}
		}

	}



}
