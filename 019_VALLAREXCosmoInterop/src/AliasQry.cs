/*
 * Holds query criteria: a username, two type strings, an ambito, three optional ids (IdPratica,
 * IdContratto, IdRigoContratto), a code, a description, a required flag, an active marker and a
 * value. Each setter compares the incoming value with the stored one and writes only when they
 * differ. A write has no other effect, so properties can be assigned in any order. The three ids
 * are kept in NullableInt holders, which are reached only through their Get and Set calls.
 */
using System;
using System.Collections.Generic;
using VALLAREX.Cosmo.Interop;

namespace VALLAREX.Cosmo.Interop
{
  [Serializable()]
  public class AliasQry
  {
    /// <summary>
    /// Username and Ambito start as empty strings, while the other string fields start as null, so
    /// readers must handle both cases.
    /// </summary>
    private string _username = string.Empty;
    private string _tipo;
    private string _tipoDaCercare;
    private string _ambito = string.Empty;
    /// <summary>
    /// Each id holder is created when the object is built, so the id getters never dereference a
    /// null holder.
    /// </summary>
    private NullableInt _idPratica = new NullableInt();
    private NullableInt _idContratto = new NullableInt();
    private NullableInt _idRigoContratto = new NullableInt();
    private string _codice;
    private string _descrizione;
    private bool _required;
    private string _active;
    private string _valore;

    public int? IdPratica
    {
      get { return _idPratica.Get(); }
      set
      {
        int? l_Value = value;
        int? l_PropValue = _idPratica.Get();

        // A write happens when the unwrapped values differ or when exactly one side is null. For
        // example, setting null over a stored 0 gives 0 equal to 0 but HasValue false against
        // true, so Set(null) runs. Setting 5 over a stored 5 skips the write.
        if (!l_Value.GetValueOrDefault().Equals(l_PropValue.GetValueOrDefault())
          || (l_Value.HasValue != l_PropValue.HasValue))
        {
          _idPratica.Set(value);
        }
      }
    }

    public int? IdContratto
    {
      get { return _idContratto.Get(); }
      set
      {
        int? l_Value = value;
        int? l_PropValue = _idContratto.Get();

        if (!l_Value.GetValueOrDefault().Equals(l_PropValue.GetValueOrDefault())
          || (l_Value.HasValue != l_PropValue.HasValue))
        {
          _idContratto.Set(value);
        }
      }
    }

    public int? IdRigoContratto
    {
      get { return _idRigoContratto.Get(); }
      set
      {
        int? l_Value = value;
        int? l_PropValue = _idRigoContratto.Get();

        if (!l_Value.GetValueOrDefault().Equals(l_PropValue.GetValueOrDefault())
          || (l_Value.HasValue != l_PropValue.HasValue))
        {
          _idRigoContratto.Set(value);
        }
      }
    }

    public string Tipo
    {
      get { return _tipo; }
      set
      {
        // The string != operator compares contents, so assigning an equal string does nothing;
        // null and the empty string count as different.
        if (value != _tipo)
        {
          _tipo = value;
        }
      }
    }

    public string TipoDaCercare
    {
      get { return _tipoDaCercare; }
      set
      {
        if (value != _tipoDaCercare)
        {
          _tipoDaCercare = value;
        }
      }
    }

    public string Valore
    {
      get { return _valore; }
      set
      {
        if (value != _valore)
        {
          _valore = value;
        }
      }
    }

    public string Codice
    {
      get { return _codice; }
      set
      {
        if (value != _codice)
        {
          _codice = value;
        }
      }
    }

    public string Descrizione
    {
      get { return _descrizione; }
      set
      {
        if (value != _descrizione)
        {
          _descrizione = value;
        }
      }
    }

    public bool Required
    {
      get { return _required; }
      set
      {
        if (value != _required)
        {
          _required = value;
        }
      }
    }

    public string Username
    {
      get { return _username; }
      set
      {
        if (value != _username)
        {
          _username = value;
        }
      }
    }

    public string Active
    {
      get { return _active; }
      set
      {
        if (value != _active)
        {
          _active = value;
        }
      }
    }

    public string Ambito
    {
      get { return _ambito; }
      set
      {
        if (value != _ambito)
        {
          _ambito = value;
        }
      }
    }
  }
}
