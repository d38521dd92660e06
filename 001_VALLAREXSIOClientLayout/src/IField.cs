/*
 * Field of a layout whose value is read and written as an untyped object.
 */
namespace VALLAREX.SIO.Client.Layout {
    public interface IField {
        object Read();
        void Write(object pValue);
    }
}
