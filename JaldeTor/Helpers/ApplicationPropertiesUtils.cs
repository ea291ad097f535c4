using Xamarin.Forms;

namespace JaldeTor.Helpers
{
    /// <summary>
    /// Reads and writes the app's saved settings (Application.Current.Properties).
    /// </summary>
    public static class ApplicationPropertiesUtils
    {
        public static bool IsPropertyExist(string key) => Application.Current.Properties.ContainsKey(key);

        /// <summary>
        /// The saved value, or the type's default when there is none.
        /// </summary>
        public static T ReadProperty<T>(string key) =>
            Application.Current.Properties.TryGetValue(key, out var value) && value is T typed ? typed : default(T);

        public static void WriteProperty(string key, object value)
        {
            Application.Current.Properties[key] = value;
            Application.Current.SavePropertiesAsync();
        }
    }
}
