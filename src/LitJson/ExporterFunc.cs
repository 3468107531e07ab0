/*
 * Delegates that write an object to a JsonWriter. The generic form is typed by T.
 */
namespace LitJson {

    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
