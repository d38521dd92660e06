/*
 * Maps a DataIndexEnum value to a newly built ItemDataAttribute, one fresh instance per call, for
 * five master-data fields.
 */
using System;

namespace VALLAREX.Cosmo.Interop
{
	/// <summary>
	/// DataAttribute with pattern Factory.
	/// </summary>
  [Serializable]
	public class DataAttribute 
	{    
    #region constant

    /// <summary>
    /// masterdataName is the first member and so has value 0, the enum's default.
    /// </summary>
    public enum DataIndexEnum
    {      
      masterdataName
      , masterdataSurname
      , masterdatadenom2
      , masterdatadenom
      , masterdataSign
    }

    #endregion

    #region method

    public static ItemDataAttribute GetDataAttribute(DataIndexEnum pDataIndex)
    {
      ItemDataAttribute dataAttribute = null;

      
      // masterdatadenom2 gets a generic alpha attribute capped at
      // DataAttributes.DataAttributeMasterDataDenom2_maxL (50); any value not listed falls through
      // every case and null is returned.
      switch (pDataIndex)
			{
        case DataIndexEnum.masterdatadenom:
          dataAttribute = new DataAttributeMasterDataDenom();
          break;        
        case DataIndexEnum.masterdatadenom2:
          dataAttribute = new ItemDataAttributeAlpha(DataAttributes.DataAttributeMasterDataDenom2_maxL);
          break;
        case DataIndexEnum.masterdataName:
          dataAttribute = new DataAttributeMasterDataName();
          break;
        case DataIndexEnum.masterdataSign:
          dataAttribute = new DataAttributeMasterDataSign();
          break;
        case DataIndexEnum.masterdataSurname:
          dataAttribute = new DataAttributeMasterDataSurname();
          break;
			}

      return dataAttribute;
    }


    #endregion
	}
}
