/*
 * Untyped list of Customer objects. It is filled either from a DataSet with "Fisiche" and
 * "Giuridiche" tables or from WKCustomer lists. It offers linear lookups by code or by the
 * type-plus-code key. The lookups cast every element to Customer, so the list must hold only
 * Customer instances.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using VALLAREX.Cosmo.Interop.Plugins.DataManagers;
using VALLAREX.Utils.Trace;

namespace VALLAREX.Cosmo.Interop 
{
	/// <summary>
	/// Summary description for Customers.
	/// </summary>
	[Serializable()]  
	public class Customers : ArrayList
	{
		public static Customers FromDatset(DataSet pDS, string pIdStudio)
		{
			using(TraceContext tc = new TraceContext())
			{
			Customers ret = new Customers();
			// A null DataSet gives an empty list. A missing "Fisiche" table is traced and skipped.
			// A missing "Giuridiche" table ends the method with only the physical persons loaded.
			if(pDS==null){tc.TraceMessage("pDS == null");return ret;}
			DataTable dtFisiche = pDS.Tables["Fisiche"];
			if(dtFisiche == null)
			{
				tc.TraceMessage("pDS.Tables['Fisiche']");
			}
			else
			{
				foreach(DataRow dr in dtFisiche.Rows)
				{
					Customer nc = new Customer();
					nc.IdStudio = pIdStudio;
					// Code and type are trimmed, but names and tax ids are kept as stored; DBNull
					// values become "" through ToString.
					nc.Code = dr["codice"].ToString().Trim();
					nc.SubjectType = dr["tipo"].ToString().Trim();
					nc.Surname = dr["cognome"].ToString();
					nc.Name = dr["nome"].ToString();
					nc.FiscalCode = dr["codfis"].ToString();
					ret.Add(nc);
				}
			}
			DataTable dtGiuridiche = pDS.Tables["Giuridiche"];
			if(dtGiuridiche == null){tc.TraceMessage("pDS.Tables['Giuridiche']");return ret;}
			foreach(DataRow dr in dtGiuridiche.Rows)
			{
				Customer nc = new Customer();
				nc.IdStudio = pIdStudio;
				nc.Code = dr["codice"].ToString().Trim();
				nc.SubjectType = dr["tipo"].ToString().Trim();
				nc.CompanyName = dr["ragsoc"].ToString();
				nc.FiscalCode = dr["codfis"].ToString();
				nc.VatNumber = dr["piva"].ToString();
				ret.Add(nc);
			}
			return ret;
			}
		}
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(this.Count.ToString()+ " customers present" + System.Environment.NewLine);
			foreach(Customer c in this)
			{
				sb.Append(c.ToString() + System.Environment.NewLine);
			}
			return sb.ToString();
		}

		public static Customers FromWKCustomers(System.Collections.Generic.IList<WKCustomer> pWKCustomers)
		{
			if(pWKCustomers==null)throw new Exception("pWKCustomers==null");
			Customers ret = new Customers();
			foreach(WKCustomer wc in pWKCustomers)
			{
				ret.Add( Customer.FromWKCustomer(wc) );
			}
			return ret;
		}


		/// <summary>
		/// Returns the first customer whose trimmed Code equals the trimmed pId, or null if none
		/// matches. Both pId and each Code scanned must be non-null.
		/// </summary>
		public Customer FindId( string pId )
		{
			int i=0;
			bool found=false;
			while( i<this.Count && found==false )
			{
				Customer cust = (Customer)this[i];
				if(cust.Code.Trim() == pId.Trim())
					found=true;
				else
					i++;
			}
			if(found)return (Customer)this[i];
			else return null;
		}

		/// <summary>
		/// Matches on SubjectTypeAndCode, which is "" for a customer missing its code or type. An
		/// empty or blank pIdAnagrafico therefore returns the first such customer.
		/// </summary>
		public Customer FindIdAnagrafico( string pIdAnagrafico )
		{
			int i=0;
			bool found=false;
			while( i<this.Count && found==false )
			{
				Customer cust = (Customer)this[i];
				if(cust.SubjectTypeAndCode.Trim() == pIdAnagrafico.Trim())
					found=true;
				else
					i++;
			}
			if(found)return (Customer)this[i];
			else return null;
		}

 
	}
}
