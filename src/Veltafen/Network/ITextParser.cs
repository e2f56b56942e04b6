/*
 * Parser contract that converts a text string into a value of type T.
 */
namespace Veltafen.Network
{
    public interface ITextParser<T>
    {
        T Parse(string text);
    }
}
