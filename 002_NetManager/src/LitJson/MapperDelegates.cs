/*
 * Exporter delegates write an object to a JsonWriter, and importer delegates convert an input
 * value; only the generic forms are public.
 */
namespace LitJson
{
    internal delegate void ExporterFunc (object obj, JsonWriter writer);

    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

    internal delegate object ImporterFunc (object input);

    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
