/*
 * Kinds of JSON values, and a choice of double or single float width.
 */
namespace SimpleJSON
{
    public enum JObjectKind { Object, Array, String, Number, Boolean, Null };
    public enum FloatSize { Double, Single };
}
