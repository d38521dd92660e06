using System.Linq;
using System.IO.Compression;
using System.ServiceModel.Channels;

namespace VALLAREX.Utils.WCF.Encoders
{
	// IDynamicEncoderSelector Interface
	// Summary:
	//     Provides methods that allows to control the state of the entire MessageEncoder
	//     object as well as choose the encoder used for each message, possibly changing
	//     the state of the object or its algorithm based on the outcome of each message
	//     encoding/decoding.
	public interface IDynamicEncoderSelector
	{
		//
		// Summary:
		//     Initialize the instance of the dynamic encoder selector object when an instance
		//     of the dynamic message encoder is initialized.
		//     Called the first time an instance of the message encoder (of which this object
		//     is a component part) is created, with the same encode instance passed to OnSelectEncoder
		//     or OnSelectAlgorithm.
		//
		// Parameters:
		//   encoder:
		//     An initialized DynamicEncoder instance that will use this dynamic encoder selection
		//     object.
		void OnInitialize(DynamicEncoder encoder);
		//
		// Summary:
		//     Select inner encoder instance (Nothing for mixing raw mode) for a given message
		//     before it is encoded, optionally modifying it state information.
		//     Called on each message to encode before encoding it. The implementation can
		//     change the value of the EncoderToUse or AlgorithmToUse parameters or change
		//     any setting of the DynamicEncoder in order to affect the encoding mode or error
		//     handling for a given message.
		void OnSelectEncoder(DynamicEncoderContext context);
		//
		// Summary:
		//     Select inner encode algorithm to use as it participates in the dynamic encoding,
		//     based on the specific encode instance parameter.
		//     The implementation should change the AlgorithmToUse parameter and/or call Reset
		//     to hint to the encoder that the InnerBindingElement and/or State should change
		//     based on its new value in order to choose a new algorithm for the same instance.
		void OnSelectAlgorithm(DynamicEncoderContext context);

		//
		// Summary:
		//     Called each time a message has been encoded or decoded through the dynamic
		//     encoder.
		//     The implementation can change the state of e or its algorithm based on the
		//     outcome of each message encoding/decoding (for instance based on exceptions
		//     raised).
		void OnEncodeComplete(DynamicEncoderContext context);
		//
		// Summary:
		//     Called once for each factory clone created by IChannelFactory CreateChannel<TChannel>(EndpointAddress)
		//     or similar methods on a ChannelFactory cloned from the one with this selector.
		//     The returned value should be an new and independent clone from this object so
		//     that each cloned encoder will create its own copy.
		IDynamicEncoderSelector Clone();
	}
}
