/*
 * Recognizes a dynamic-encoding assertion during WCF metadata import and replaces it with a
 * DynamicEncoderMessageBindingElement added to the binding being built.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Xml;
using Microsoft.Services.MidaContexts;
using System.Reflection;

namespace VALLAREX.Utils.WCF.Encoders
{
    /// <summary> Policy importer for dynamic encoding. </summary>
    public class DynamicEncoderPolicyImporter : IPolicyImportExtension
    {
        /// <summary>Class name.</summary>
        public const string CLASSNAME = "DynamicEncoderPolicyImporter";
        [ThreadStatic]
        private static IAssemblyContext _assemblyContext;

        private static IAssemblyContext AssemblyContext
        {
            get { return _assemblyContext ?? (_assemblyContext = Microsoft.Services.MidaContexts.AssemblyContext.GetCtxAssembly(Assembly.GetCallingAssembly())); }
        }

        /// <summary> Creates a policy importer for importing policy for WCF dynamic encoding. </summary>
        public DynamicEncoderPolicyImporter()
        {
        }

        /// <summary> Imports the specified binding level assertion in a given policy.</summary>
        void IPolicyImportExtension.ImportPolicy(MetadataImporter importer, PolicyConversionContext context)
        {
            // Both arguments are required; a null one throws ArgumentNullException before any
            // assertion is examined.
            if (importer == null)
            {
                throw new ArgumentNullException("importer");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            ICollection<XmlElement> assertions = context.GetBindingAssertions();
            foreach (XmlElement assertion in assertions)
            {
                // An assertion matches only when both its namespace URI and its local name equal
                // these exact values, compared case-sensitively.
                if (assertion.NamespaceURI == "http://schemas.microsoft.com/ws/06/2004/mspolicy/netdynamic" && assertion.LocalName == "DynamicEncoding")
                {
                    // Removing the assertion marks it as handled so the import does not report it
                    // as unrecognized; the new element is built with its parameterless
                    // constructor.
                    assertions.Remove(assertion);
                    context.BindingElements.Add(new DynamicEncoderMessageBindingElement());
                    // Leaving the loop right after Remove stops enumeration of the changed
                    // collection, and only the first matching assertion is handled.
                    break;
                }
            }
        }
    }
}
