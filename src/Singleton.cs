namespace Util
{
    /// <summary>
    /// Lazy singleton for services: the first read of Instance creates the object and runs its
    /// Init once.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                    instance.Init();
                }
                return instance;
            }
        }

        protected virtual void Init()
        {
        }
    }
}
