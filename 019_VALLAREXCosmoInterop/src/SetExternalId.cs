/*
 * Describes a change to an external id: SetType tells whether to leave it, set it or clear it, and
 * ExternalId carries the value used for set.
 */
using System;

namespace VALLAREX.Cosmo.Interop
	{
	[Serializable()]
	public class SetExternalId
		{
		public enum SetTypeEnum
			{
			no = 0,
			set,
			clear
			}
		private SetTypeEnum _setType;
		public SetTypeEnum SetType
			{
			get { return (_setType); }
			set { _setType=value; }
			}

		private string _externalId;
		public string ExternalId
			{
			get { return (_externalId); }
			set { _externalId=value; }
			}

		/// <summary>
		/// Takes only the type; ExternalId stays null.
		/// </summary>
		public SetExternalId(SetTypeEnum pSetType)
			{
			_setType=pSetType;
			}

		/// <summary>
		/// Giving an id selects set.
		/// </summary>
		public SetExternalId(string pExternalId)
			{
			_externalId=pExternalId;
			_setType=SetTypeEnum.set;
			}

		public override string ToString()
			{
			return("Type: "+_setType.ToString()+" ExternalId: "+_externalId);
			}
		}
	}
