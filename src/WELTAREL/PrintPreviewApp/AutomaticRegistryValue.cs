/*
 * Reads and writes one named string value under a per-user registry key. The key path is a
 * localized prefix, then either the printer customization's registry path or a localized fallback,
 * then the printer driver name. Each read or write builds the path again, opens the key (creating
 * it if it does not exist) and closes it afterwards.
 */
namespace WELTAREL.PrintPreviewApp
{
    public class AutomaticRegistryValue
    {
        public bool Roaming { get; private set; }
        public string Name { get; private set; }
        
        /// <summary>
        /// Values created with only a name are marked as roaming.
        /// </summary>
        public AutomaticRegistryValue(string name) : this(name, true)
        {
        }

        private string GetRegistryPath()
        {
            string pathRoute = "";
            PrinterLib.Customize.PrvCap prvcap = PrinterLib.Customize.PrvCapFactory.GetPrvCapData();

            // Without customization data, the localized fallback segment is used in place of the
            // configured registry path.
            if (prvcap == null)
            {
                pathRoute = Locale.CRSET_ID_196.Localize();
            }
            else
            {
                pathRoute = prvcap.Settings.RegistryPath.name.ToString();
            }

            // The localized root segment goes in front of whichever path was chosen.
            pathRoute = Locale.CRSET_ID_197.Localize() + pathRoute;

            return pathRoute;
        }

        public AutomaticRegistryValue(string name, bool isRoaming)
        {
            Name = name;
            Roaming = isRoaming;
        }

        private Microsoft.Win32.RegistryKey GetRegistryRoot()
        {
            // CreateSubKey opens the key if it exists and creates it otherwise, so reading also
            // creates the key. The driver name is read on every call.
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(System.IO.Path.Combine(GetRegistryPath(), PrintPreviewController.Printer.DriverName));
        }

        public string Value
        {
            get
            {
            	string registryValue = "";
                Microsoft.Win32.RegistryKey registryRoot = GetRegistryRoot();

                // A missing value yields null, and a value stored as another registry type makes
                // this cast throw InvalidCastException.
                registryValue = (string)registryRoot.GetValue(Name);
                
                registryRoot.Close();

                return registryValue;
            }
            set
            {
                // Assigning null leaves the stored value as it is.
                if (value == null)
                {
                    // do not write null keys to the registry
                    return;
                }

                Microsoft.Win32.RegistryKey registryRoot = GetRegistryRoot();
                registryRoot.SetValue(Name, value);
                registryRoot.Close();
            }
        }
    }
}
