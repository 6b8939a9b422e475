/*
 * Deletes a registry subkey and its whole tree only when it exists, so a missing subkey is skipped
 * rather than making DeleteSubKeyTree throw.
 */
using Microsoft.Win32;

namespace FSLib.Registry.Classes
{
    public class RegHelper
    {
        public static void DeleteSubKeyTree(RegistryKey parentKey, string name)
        {
            RegistryKey subkey = parentKey.OpenSubKey(name);
            if (subkey != null)
            {
                subkey.Close();
                parentKey.DeleteSubKeyTree(name);
            }
        }
    }
}
