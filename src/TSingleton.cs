namespace Ixberex
{
    /// <summary>
    /// Plain singleton, made on first use.
    /// </summary>
    public class TSingleton<T> where T : class, new()
    {
        private static T s_Instance;

        public static T S
        {
            get { return s_Instance ?? (s_Instance = new T()); }
        }
    }
}
