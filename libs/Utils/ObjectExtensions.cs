/*
 * Wrap the is and as operators; a null obj gives false or null.
 */
namespace Utils
{
    public static class ObjectExtensions
    {
        public static bool Is<T>(this object obj)
        {
            return obj is T;
        }

        public static T As<T>(this object obj) where T : class
        {
            return obj as T;
        }
    }
}
