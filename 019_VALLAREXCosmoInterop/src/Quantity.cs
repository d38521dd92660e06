/*
 * Holds a quantity as a numerator over a denominator. NullableQuantityObject allows a missing
 * numerator and then reports Value as null. QuantityObject hides those members with non-null
 * versions that read a missing numerator as 0, and it adds fractions by cross-multiplication.
 */
using System;
using Math = System.Math;

namespace VALLAREX.Cosmo.Interop
{
	[Serializable()]
	public class NullableQuantityObject
	{
		protected NullableDecimal _num = new NullableDecimal ();
		/// <summary>
		/// Starts at 1. The Den setter maps 0 to 1, but the constructor stores pDen as given.
		/// </summary>
		protected decimal _den = 1;

		public NullableQuantityObject()
		{
		}
		public NullableQuantityObject (decimal? pNum, decimal pDen)
		{
			_num.Set (pNum);
			_den = pDen;
		}

		public void Init (NullableQuantityObject pQuantity)
		{
			_den = pQuantity.Den;
			// A source without a numerator is copied as no value.
			_num.Set (pQuantity.Num);
		}
			
		public decimal? Value {
			get	
			{
				if (_num.HasValue) {
					return _num.Get().Value / _den;
				} else
					return null;
			}
		}

		/// <summary>
		/// Computed the same way as Value.
		/// </summary>
		public decimal? RoundedValue {
			get	
			{
				if (_num.HasValue) {
					return _num.Get().Value / _den;
				} else
					return null;
			}
		}

		public decimal Den {
			get { return _den;}
			set { 
				if (value == 0)
					_den = 1; 
				else
					_den = value; 
			}
		}

		public decimal? Num {
			get { return _num.Get (); }
			set { _num.Set (value); }
		}
	}

	[Serializable()]
	public class QuantityObject : NullableQuantityObject
	{
		decimal _defaultvalue = 0;

		public QuantityObject()
		{
		}

		public QuantityObject (decimal pNum, decimal pDen) : base (pNum, pDen)
		{
		}

		public void Init (decimal pValue)
		{
			_den = 1;
			_num.Set (pValue);
		}

		public void Init (QuantityObject pQuantity)
		{
			base.Init (pQuantity);
		}

		/// <summary>
		/// These members hide rather than override the base ones, so a NullableQuantityObject
		/// reference still gets the nullable versions.
		/// </summary>
		public decimal Value {
			get	
			{
				if (base.Value.HasValue)
					return base.Value.Value;
				else
					return _defaultvalue;
			}
		}

		public decimal? RoundedValue
		{
			get
			{
				if (base.RoundedValue.HasValue)
					return base.RoundedValue.Value;
				else
					return _defaultvalue;
			}
		}

		public decimal Num {
			get	
			{
				if (base.Num.HasValue)
					return _num.Get().Value;
				else
					return _defaultvalue;
			}
			set { _num.Set (value);}
		}

		/// <summary>
		/// Cross-multiplies without reducing, so 1/2 plus 1/3 gives 5/6. Num is computed first
		/// because it needs the old Den.
		/// </summary>
		public void Add (QuantityObject b)
		{
			this.Num = this.Num * b.Den + b.Num * this.Den;
			this.Den = this.Den * b.Den;
		}

	}

}
