/*
 * Delegates for import conversion, export through a JsonWriter, and creating IJsonWrapper
 * instances.
 */
namespace LitJson
{
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson,TValue> (TJson input);

    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

	public delegate IJsonWrapper WrapperFactory ();
}
