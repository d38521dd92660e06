/*
 * Holds serializable records for cash and bank accounts, with no logic beyond storing values.
 * There is a lookup by code and billing subject, a period summary with opening and closing dates
 * and amounts, and a movement record. The movement record can be filled straight from a Movimento.
 * Nothing here links the three types or computes one value from another.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class CassaBancaQry
  {
    private String _codice;
    private String _soggettofatturante;

    public String Codice
    {
      get { return this._codice; }
      set { this._codice = value; }
    }

    public String Soggettofatturante
    {
      get { return this._soggettofatturante; }
      set { this._soggettofatturante = value; }
    }
  }

  [Serializable()]
  public class CassaBanca
  {
    private String _codice;
    /// <summary>
    /// Dates are kept as raw Int64 ticks. An unset date reads back as DateTime.MinValue, since new
    /// DateTime(0) is 1 January of year 1. Only Ticks is stored, so the DateTimeKind of an assigned
    /// value is lost and every read returns Unspecified.
    /// </summary>
    private Int64 _dataapertura;
    private Int64 _datachiusura;
    private Double _saldoApertura;
    private Double _entrate;
    private Double _uscite;
    /// <summary>
    /// Saldo is stored on its own. Nothing here derives it from SaldoApertura, Entrate and Uscite,
    /// so whoever fills the object must keep them consistent.
    /// </summary>
    private Double _saldo;

    public String Codice
    {
      get { return this._codice; }
      set { this._codice = value; }
    }

    public DateTime DataApertura
    {
      get { return new DateTime(_dataapertura); }
      set { this._dataapertura = value.Ticks; }
    }
    public DateTime DataChiusura
    {
      get { return new DateTime(_datachiusura); }
      set { this._datachiusura = value.Ticks; }
    }
    public Double SaldoApertura
    {
      get { return this._saldoApertura; }
      set { this._saldoApertura = value; }
    }
    public Double Entrate
    {
      get { return this._entrate; }
      set { this._entrate = value; }
    }
    public Double Uscite
    {
      get { return this._uscite; }
      set { this._uscite = value; }
    }
    public Double Saldo
    {
      get { return this._saldo; }
      set { this._saldo = value; }
    }
  }



  [Serializable()]
  public class MovimentoCassaBanca
  {
    private String _trademark;
    private String _idstudio;
    private String _operatore;
    private String _soggettoFatturanteId;
    private String _clienteId;
    /// <summary>
    /// Unlike CassaBanca, this date is kept as a DateTime rather than as ticks.
    /// </summary>
    private DateTime _dataOperazione;
    private String _prestazione;
    private Decimal _importo;
    private Decimal _quantita;
    private String _contoCassa;
    private String _codiceCassa;

    public MovimentoCassaBanca() {}

    /// <summary>
    /// Copies the cash and operation fields of m and takes the studio, billing subject and client
    /// from the parameters. Trademark is not set and stays null. m must be non-null, or reading its
    /// first member throws NullReferenceException.
    /// </summary>
    public MovimentoCassaBanca(String pIdStudio, String pSoggettoFatturanteId, String pIdCliente, Movimento m)
    {
      _clienteId = pIdCliente;
      _codiceCassa = m.CodiceCassa;
      _contoCassa = m.ContoCassa;
      // The operation date is the movement's start date and time.
      _dataOperazione = m.DataOraInizio;
      _soggettoFatturanteId = pSoggettoFatturanteId;
      _idstudio = pIdStudio;
      _importo = m.Importo;
      _operatore = m.OperatoreUsername;
      _prestazione = m.CodicePrestazione;
      _quantita = m.Quantita;
    }

    public String Trademark
    {
      get { return this._trademark; }
      set { this._trademark = value; }
    }
    
    public String Idstudio
    {
      get { return this._idstudio; }
      set { this._idstudio = value; }
    }

    public String Operatore
    {
      get { return this._operatore; }
      set { this._operatore = value; }
    }

    public String SoggettoFatturanteId
    {
      get { return this._soggettoFatturanteId; }
      set { this._soggettoFatturanteId = value; }
    }

    public String ClienteId
    {
      get { return this._clienteId; }
      set { this._clienteId = value; }
    }

    public DateTime DataOperazione
    {
      get { return this._dataOperazione; }
      set { this._dataOperazione = value; }
    }

    public String Prestazione
    {
      get { return this._prestazione; }
      set { this._prestazione = value; }
    }

    public Decimal Importo
    {
      get { return this._importo; }
      set { this._importo = value; }
    }

    public Decimal Quantita
    {
      get { return this._quantita; }
      set { this._quantita = value; }
    }

    public String ContoCassa
    {
      get { return this._contoCassa; }
      set { this._contoCassa = value; }
    }

    public String CodiceCassa
    {
      get { return this._codiceCassa; }
      set { this._codiceCassa = value; }
    }
  }
}
