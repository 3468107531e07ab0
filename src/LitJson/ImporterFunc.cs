/*
 * Delegates that convert an input into a value. The generic form types both the input and the
 * result.
 */
namespace LitJson {

    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
