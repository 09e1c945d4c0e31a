/*
 * Base for wrappers around another IPlayerPrefs: every storage operation is abstract, so a
 * subclass can transform keys or values before passing them to the wrapped instance, and wrappers
 * can be stacked because each is itself an IPlayerPrefs.
 */
namespace SYMETRO.SaveX {
    public abstract class AbstractSaveXDecorator : IPlayerPrefs {
        public AbstractSaveXDecorator(IPlayerPrefs input) {
            this.input = input;
        }

        public abstract bool HasKey(string key);
        public abstract void DeleteKey(string key);
        public abstract void DeleteAll();
        public abstract void Save();

        public abstract void SetInt(string key, int val);
        public abstract void SetLong(string key, long val);
        public abstract void SetString(string key, string val);
        public abstract void SetFloat(string key, float val);


        /// <summary>
        /// Set once by the constructor; subclasses forward to it after their own transformation.
        /// </summary>
        protected IPlayerPrefs input { get; private set; }


        public abstract int GetInt(string key, int defaultValue = 0);
        public abstract long GetLong(string key, long defaultValue = 0);
        public abstract string GetString(string key, string defaultValue = "");
        public abstract float GetFloat(string key, float defaultValue = 0.0f);
    }
}
