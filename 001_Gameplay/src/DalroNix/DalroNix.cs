/*
 * Kinds of JSON values, and a choice of double or single float width.
 */
namespace DalroNix
{
    public enum JObjectKind { Object, Array, String, Number, Boolean, Null };
    public enum FloatSize { Double, Single };
}
