using System;

namespace LibGoogleTool
{
    /// <summary>
    /// One shared instance of T, built on first use through T's private constructor.
    /// </summary>
    public class SingletonBase<T> where T : class
    {
        private static readonly object lockObject = new object();
        protected static T instance;

        public static T GetInstance()
        {
            lock (lockObject)
            {
                if (instance == null)
                {
                    instance = (T)Activator.CreateInstance(typeof(T), true);
                }
                return instance;
            }
        }
    }
}
