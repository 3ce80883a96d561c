using Microsoft.Win32;

namespace NETUtil
{
    public static class AccessRegister
    {
        /// <summary>
        /// Reads the value at position index (in the key's value order, the unnamed default value
        /// counted like the others) of HKEY_LOCAL_MACHINE\keyPath. Null when the key or the value
        /// is missing.
        /// </summary>
        public static string FindRegisterValue(string keyPath, int index)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                if (key == null) return null;
                string[] names = key.GetValueNames();
                if (index < 0 || index >= names.Length) return null;
                object value = key.GetValue(names[index]);
                return value == null ? null : value.ToString();
            }
        }
    }
}
