/*
 * Internal and public types for JSON mapping: a writer-context Condition enum, delegates that
 * export an object to a JsonWriter or import one value as another, reflected member metadata with
 * a field flag and type, and a wrapper factory.
 */
namespace LitJson
{
    internal enum Condition : int
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4,
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);

    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    internal struct PropertyMetadata
    {
        public System.Reflection.MemberInfo Info;
        public bool IsField;
        public System.Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
