/*
 * Describes a configurable operation that serializes to and from XML and is bound to
 * OperationTypeConverter for type conversion.
 */
namespace VALLAREX.Cosmo.Interop
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Xml;

    [TypeConverter(typeof(OperationTypeConverter))]
    public interface IOperation
    {
        OperationType Type { get; }
        IOperation Operation { get; }

        String Key { get; set; }
        Boolean Enabled { get; set; }
        Int32 ID { get; set; }
        String Name { get; set; }
        String Description { get; set; }
        Boolean AutomaticPac { get; set; }
        String SubType { get; set; }
        String IDServizio { get; set; }
        String IDApplicativo { get; set; }
        String IDPAC { get; set; }
        /// <summary>
        /// Read-only, unlike IDPAC, which has a setter.
        /// </summary>
        String PACCodeToCheck { get; }

        ArrayList Parameters { get; }

        void AddParameter(OperationParam pOpeParam);

        System.Xml.XmlNode ToXml(System.Xml.XmlDocument pDoc);
        /// <summary>
        /// Returns OperationBase rather than IOperation, so implementers rely on that base type.
        /// </summary>
        OperationBase FromXml(System.Xml.XmlNode pDoc);
    }
}
