/*
 * Abstract key-value store for saved data, with typed get, set, existence-check and delete
 * operations left to subclasses.
 */
namespace SaveSystem
{
    public abstract class SaveStorage
    {
        /// <summary>
        /// The default's type picks the overload, so GetValue(key, 0) calls the int version and
        /// GetValue(key, 0f) the float one.
        /// </summary>
        public abstract string GetValue(string key, string defValue);
        public abstract int GetValue(string key, int defValue);
        public abstract float GetValue(string key, float defValue);

        public abstract void SetValue(string key, float data);
        public abstract void SetValue(string key, int data);
        public abstract void SetValue(string key, string data);

        public abstract bool HasValue(string key);
        public abstract void DeleteValue(string key);
    }
}
