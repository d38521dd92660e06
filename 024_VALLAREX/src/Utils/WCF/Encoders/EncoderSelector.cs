/*
 * Implements the selection hooks of a dynamic WCF message encoder. OnInitialize copies the
 * encoder's providers, inner encoders, allowed algorithms and levels into the selector, and Clone
 * copies them as references. For each message, OnSelectEncoder picks the default encoder, and
 * OnSelectAlgorithm decides the provider, algorithm and level. A response without a message header
 * goes uncompressed on the default encoder. Otherwise the first matching provider is chosen and
 * compression is set to Maximum, unless the call's SmartContext carries a disable flag for its
 * side.
 */
namespace VALLAREX.Utils.WCF.Encoders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel.Description;
    using VALLAREX;
    using VALLAREX.Utils;
    using VALLAREX.Utils.Computer;
    using VALLAREX.Utils.Trace;
    using System.ServiceModel.Channels;
    using Microsoft.Services.MidaContexts;
    using System.Reflection;

    public class EncoderSelector:IDynamicEncoderSelector
    {
        public const string CLASSNAME = "EncoderSelector";
        /// <summary>
        /// Configuration key names paired with their default limits, ratios, intervals and sample
        /// counts.
        /// </summary>
        private const string CONFIGVALUE_NOCOMPRESSIONLIMIT = "NoCompressionLimit";
        private const int DEFAULTVALUE_NOCOMPRESSIONLIMIT = -1;
        private const string CONFIGVALUE_FASTCOMPRESSIONLIMIT = "FastCompressionLimit";
        private const int DEFAULTVALUE_FASTCOMPRESSIONLIMIT = -1;
        private const string CONFIGVALUE_NORMALCOMPRESSIONLIMIT = "NormalCompressionLimit";
        private const int DEFAULTVALUE_NORMALCOMPRESSIONLIMIT = int.MaxValue;
        private const string CONFIGVALUE_MAXIMUMCOMPRESSIONLIMIT = "MaximumCompressionLimit";
        private const int DEFAULTVALUE_MAXIMUMCOMPRESSIONLIMIT = -1;
        private const string CONFIGVALUE_COMPRESSIONRATIO_DISABLELIMIT = "CompressionRatioDisableLimit";
        private const float DEFAULTVALUE_COMPRESSIONRATIO_DISABLELIMIT = 1F;
        private const string CONFIGVALUE_COMPRESSIONRATIO_MINMEMORY = "CompressionRatioMinMemory";
        private const int DEFAULTVALUE_COMPRESSIONRATIO_MINMEMORY = 5;
        private const string CONFIGVALUE_COMPRESSIONRATIO_MAXMEMORY = "CompressionRatioMaxMemory";
        private const int DEFAULTVALUE_COMPRESSIONRATIO_MAXMEMORY = 10;
        private const string CONFIGVALUE_COMPRESSIONRATIO_DISABLEINTERVAL = "CompressionRatioDisableInterval";
        private const int DEFAULTVALUE_COMPRESSIONRATIO_DISABLEINTERVAL = 3600;
        private const string CONFIGVALUE_COMPRESSIONRATIO_MEMORYINTERVAL = "CompressionRatioMemoryInterval";
        private const int DEFAULTVALUE_COMPRESSIONRATIO_MEMORYINTERVAL = 18000;
        private const string CONFIGVALUE_COMPRESSIONRATIO_REFRESHINTERVAL = "CompressionRatioRefreshInterval";
        private const int DEFAULTVALUE_COMPRESSIONRATIO_REFRESHINTERVAL = 5;
        private const string CONFIGVALUE_CPU_DISABLELIMIT = "CompressionCPUDisableLimit";
        private const float DEFAULTVALUE_CPU_DISABLELIMIT = 1F;
        private const string CONFIGVALUE_CPU_DISABLEDELTA = "CompressionCPUDisableDelta";
        private const float DEFAULTVALUE_CPU_DISABLEDELTA = 0.05F;
        private const string CONFIGVALUE_CPU_REFRESHINTERVAL = "CompressionCPURefreshInterval";
        private const int DEFAULTVALUE_CPU_REFRESHINTERVAL = 3;
        private const string CONFIGVALUE_CPU_MAXSAMPLES = "CompressionCPUMaxSamples";
        private const int DEFAULTVALUE_CPU_MAXSAMPLES = 3;
        Random _rnd = new Random();

        const float LOWCPU_COMPRESSIONRATIOREFRESH = 0.3F;


        /// <summary>
        /// ThreadStatic, so each thread resolves and caches its own assembly context on first
        /// access.
        /// </summary>
        [ThreadStatic]
        static private IAssemblyContext _assemblyContext;

        private static IAssemblyContext AssemblyContext
        {
            get
            {
                if (_assemblyContext == null)
                {
                    // Resolved lazily from the assembly that calls this getter, then kept for the
                    // rest of the thread's life.
                    _assemblyContext = global::Microsoft.Services.MidaContexts.AssemblyContext.GetCtxAssembly(System.Reflection.Assembly.GetCallingAssembly());
                }
                return _assemblyContext;
            }



        }


        public EncoderSelector()
        {
        }

        public System.Collections.Generic.IDictionary<string, NamedTypeElement> CompressionProviders
        {
            get;
            private set;
        }

        public MessageEncoder DefaultEncoder
        {
            get;
            private set;
        }

        public string DefaultMessageEncoding
        {
            get;
            private set;
        }

        public System.Collections.Generic.IDictionary<string, MessageEncoder> InnerEncoders
        {
            get;
            private set;
        }

        public string Encoders
        {
            get;
            private set;
        }

        public String Providers
        {
            get;
            private set;
        }

        public CompressionAlgorithm Algorithms
        {
            get;
            private set;
        }

        public CompressionLevel Levels
        {
            get;
            private set;
        }

        /// <summary>
        /// Shallow copy: the dictionaries and encoders are shared with the original, not
        /// duplicated.
        /// </summary>
        public IDynamicEncoderSelector Clone()
        {
            EncoderSelector clone = new EncoderSelector
            {
                DefaultEncoder = DefaultEncoder,
                DefaultMessageEncoding = DefaultMessageEncoding,
                Algorithms = Algorithms,
                CompressionProviders = CompressionProviders,
                Encoders = Encoders,
                InnerEncoders = InnerEncoders,
                Levels = Levels,
                Providers = Providers
            };
            return clone;
        }

        public void OnInitialize(DynamicEncoder encoder)
        {
            CompressionProviders = encoder.CompressionProviders;
            DefaultMessageEncoding = encoder.DefaultMessageEncoding;
            DefaultEncoder = encoder.DefaultEncoder;
            InnerEncoders = encoder.InnerEncoders;

            // Inner encoder names are sorted and joined with semicolons; for example, keys text
            // and binary give "binary;text".
            Encoders = string.Join(";", InnerEncoders.Keys.OrderBy(s => s));
            Providers = encoder.Providers;
            Algorithms = encoder.Algorithms;
            Levels = encoder.Levels;
        }

        public void OnSelectEncoder(DynamicEncoderContext context)
        {
            // Always picks the default encoding name and encoder, whatever the message.
            context.Encoder = DefaultMessageEncoding;
            context.MessageEncoder = DefaultEncoder;
        }

        public void OnSelectAlgorithm(DynamicEncoderContext context)
        {
            var message = context.Message;
            var buffer = context.Buffer;
            var header = context.MessageHeader;
            var length = buffer.Count;
            // Copies the configured encoders, providers, algorithms and levels into the context,
            // so the checks below read them from there.
            context.Encoders = Encoders;
            context.Providers = Providers;
            context.Algorithms = Algorithms;
            context.Levels = Levels;
            // A message whose RelatesTo header is set is treated as a response.
            bool isresponse = (message.Headers.RelatesTo != null);
            context.RemoteEndpoint = isresponse && header == null
                            ? "Binary"
                            : context.RemoteEndpoint = "Dynamic";
            // A response with no message header is sent uncompressed through the default encoder
            // and its RemoteEndpoint is marked Binary; every other message is marked Dynamic.
            if (isresponse && header == null)
            {
                context.Provider = null;
                context.Algorithm = CompressionAlgorithm.None;
                context.Level = CompressionLevel.NoCompression;
                context.UseDefaultEncoder = true;
                return;
            }
            // The comma-separated provider list is split without trimming and intersected with the
            // known provider keys; Intersect keeps the order of the list, so the first known
            // provider listed wins. Example: "gzip,deflate" with known deflate and gzip picks
            // gzip, while in "gzip, deflate" the entry " deflate" never matches.
            var providers = context.Providers != null ? context.Providers.Split(',') : null;
            providers = providers != null ? providers.Intersect(CompressionProviders.Keys.OrderBy(s => s)).ToArray() : null;
            // With no list or no match, it falls back to all known providers in sorted order, so
            // the alphabetically first one is used.
            if (context.Providers == null || providers.Length == 0)
            {
                providers = CompressionProviders != null && CompressionProviders.Keys != null ? CompressionProviders.Keys.OrderBy(s => s).ToArray() : null;
            }
            context.Provider = providers != null && providers.Length > 0 ? providers[0] : null;
            // With no provider at all there is no compression, and the reason is recorded in
            // Exclusion.
            if (string.IsNullOrEmpty(context.Provider))
            {
                context.Algorithm = CompressionAlgorithm.None;
                context.Level = CompressionLevel.NoCompression;
                context.Exclusion = "PROVIDER UNAVAILABLE";
                return;
            }
            // Starts at GZip and shifts the flag value right one bit per step until Algorithms
            // contains it; HasFlag of a zero value is always true, so reaching zero ends the loop.
            context.Algorithm = CompressionAlgorithm.GZip;
            while (!context.Algorithms.HasFlag(context.Algorithm))
            {
                context.Algorithm = (CompressionAlgorithm)((int)context.Algorithm >> 1);
            }
            // If the shifting reached None, nothing usable is enabled, so compression is off and
            // the reason is recorded.
            if ((int)context.Algorithm == (int)CompressionAlgorithm.None)
            {
                context.Level = CompressionLevel.NoCompression;
                context.Exclusion = "ALG UNAVAILABLE";
            }
            else
            {
                // Compression defaults to Maximum and is turned off only by the per-call flags
                // below.
                context.Level = CompressionLevel.Maximum;

                // The flags are read from the SmartContext of the current logical call, where
                // WCFDisableCompressionInForThisCall, for example, sets them.
                var sc = global::VALLAREX.Utils.SmartContext.GetSmartContext();

                //per forzare definitivamente che NO NON COMPRIMA
                if (sc.ExtendedInfo.ContainsKey(global::VALLAREX.Utils.SmartContext.WELLKNOWNEXTENDEDINFO_DisableCompressionIn) &&
                    (sc.ExtendedInfo["CallSide"] as string == "Client") )
                {
                    //blocco la codifica durante la richiesta del client
                    using (TraceContext tc = new TraceContext())
                    {
                        // Only key presence is tested, because the flag is stored with a null
                        // value; this branch applies when the ExtendedInfo entry CallSide is the
                        // string Client, i.e. on the outgoing request.
                        context.Level = CompressionLevel.NoCompression;
                        tc.TraceMessage("DisableCompressionIn + CallSide=Client");
                    }

                    
                }
                else
                    if (sc.ExtendedInfo.ContainsKey(global::VALLAREX.Utils.SmartContext.WELLKNOWNEXTENDEDINFO_DisableCompressionOut) &&
                        (sc.ExtendedInfo["CallSide"] as string == "Server"))
                    {
                        //blocco la codifica durante la risposta del server

                        using (TraceContext tc = new TraceContext())
                        {
                            // The Out flag applies only when CallSide is Server, i.e. on the
                            // response, and is checked only when the In case did not match.
                            context.Level = CompressionLevel.NoCompression;
                            tc.TraceMessage("DisableCompressionOut + CallSide=Server");
                        }
                    
                    }
            }
        }

        public void OnEncodeComplete(DynamicEncoderContext context)
        {
        }
        
    }
}
