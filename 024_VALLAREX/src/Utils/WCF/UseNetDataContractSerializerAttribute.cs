using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace VALLAREX.Utils.WCF
{
    /// <summary>
    /// On a service contract: its operations carry their parameters with full CLR type information
    /// (NetDataContractSerializer) instead of the DataContractSerializer, so both ends share the types
    /// of the interop assembly (Hashtable, ArrayList, DataSet, exceptions...).
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public sealed class UseNetDataContractSerializerAttribute : Attribute, IContractBehavior
    {
        public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            ReplaceSerializer(contractDescription);
        }

        public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            ReplaceSerializer(contractDescription);
        }

        public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
            ReplaceSerializer(contractDescription);
        }

        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        {
            ReplaceSerializer(contractDescription);
        }

        private static void ReplaceSerializer(ContractDescription contractDescription)
        {
            foreach (OperationDescription operation in contractDescription.Operations)
            {
                DataContractSerializerOperationBehavior behavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (!(behavior is NetDataContractSerializerOperationBehavior))
                {
                    if (behavior != null)
                        operation.Behaviors.Remove(behavior);
                    operation.Behaviors.Add(new NetDataContractSerializerOperationBehavior(operation));
                }
            }
        }

        /// <summary>
        /// Mono's WCF does not collect contract behaviours from the contract's attributes and builds the
        /// formatters before applying behaviours: the SmartContext behaviours (client and server) apply this
        /// one through here while the binding parameters are gathered.
        /// </summary>
        internal static void ApplyIfDeclared(ContractDescription contractDescription)
        {
            if (contractDescription.ContractType != null && IsDefined(contractDescription.ContractType, typeof(UseNetDataContractSerializerAttribute)))
                ReplaceSerializer(contractDescription);
        }

        private class NetDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
        {
            public NetDataContractSerializerOperationBehavior(OperationDescription operation) : base(operation)
            {
            }

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                return Env.IsMono ? (XmlObjectSerializer)new BinaryXmlSerializer(name, ns) : new NetDataContractSerializer(name, ns);
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return Env.IsMono ? (XmlObjectSerializer)new BinaryXmlSerializer(name.Value, ns.Value) : new NetDataContractSerializer(name, ns);
            }
        }

        /// <summary>
        /// Mono's NetDataContractSerializer writes ArrayList, Hashtable and object[] but cannot read them
        /// back; under Mono the same full-type copy travels as BinaryFormatter bytes inside the element.
        /// </summary>
        private class BinaryXmlSerializer : XmlObjectSerializer
        {
            private readonly string _name;
            private readonly string _ns;

            public BinaryXmlSerializer(string name, string ns)
            {
                _name = name;
                _ns = ns;
            }

            public override void WriteStartObject(XmlDictionaryWriter writer, object graph)
            {
                writer.WriteStartElement(_name, _ns);
            }

            public override void WriteObjectContent(XmlDictionaryWriter writer, object graph)
            {
                if (graph == null)
                    return;
                using (MemoryStream ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, graph);
                    byte[] bytes = ms.ToArray();
                    writer.WriteBase64(bytes, 0, bytes.Length);
                }
            }

            public override void WriteEndObject(XmlDictionaryWriter writer)
            {
                writer.WriteEndElement();
            }

            public override bool IsStartObject(XmlDictionaryReader reader)
            {
                return reader.IsStartElement(_name, _ns);
            }

            public override object ReadObject(XmlDictionaryReader reader, bool verifyObjectName)
            {
                reader.MoveToContent();
                byte[] bytes = reader.ReadElementContentAsBase64();
                if (bytes.Length == 0)
                    return null;
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    return new BinaryFormatter().Deserialize(ms);
                }
            }
        }
    }
}
