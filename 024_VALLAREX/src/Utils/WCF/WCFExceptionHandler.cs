using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Runtime.Serialization;

namespace VALLAREX.Utils.WCF
{
    /// <summary>
    /// Added to every channel dispatcher by ServerSmartContextInjectorAttribute.
    /// </summary>
    internal class WCFExceptionHandler : IErrorHandler
    {
        #region IErrorHandler Members

        public bool HandleError(Exception error)
        {
            // Returning true tells WCF the error is handled, so the session and instance context
            // are not aborted because of it.
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message msg)
        {
            using (Trace.TraceContext ctx = new Trace.TraceContext(TraceEventType.Error))
            {
                try
                {
                    // Traccia l'errore nel log
                    ctx.TraceError(error, TraceEventType.Error);

                    // non faccio nulla se sono state gia' fatte le verifiche sulle fault
                    if (error is FaultException)
                        return;

                    // Imposta l'errore di sintassi con la sua descrizione
                    MessageFault l_messageFault = MessageFault.CreateFault(new FaultCode("Sender"), new FaultReason(error.Message), error, new NetDataContractSerializer());
                    // Any exception that is not a FaultException becomes a Sender fault whose
                    // detail is the exception itself. NetDataContractSerializer writes CLR type
                    // names, so the client must be able to load those same types to read the
                    // detail.
                    msg = Message.CreateMessage(version, l_messageFault, null);
                }
                catch (Exception l_ex)
                {
                    // A failure while building the fault is only traced, and msg keeps whatever it
                    // held before.
                    ctx.TraceError(l_ex, TraceEventType.Error);
                }
            }
        }
        #endregion
    }
}
