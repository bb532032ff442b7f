// Stands in for Android's Java.Lang: the base class of every Java-backed object.
namespace Java.Lang
{
    public class Object
    {
    }
}
