namespace Ixberex
{
    /// <summary>
    /// Holds one save-data object of type T in memory, made on first use.
    /// </summary>
    public static class DataClassHandler<T> where T : class, new()
    {
        public static T data
        {
            get { return TSingleton<T>.S; }
        }
    }
}
