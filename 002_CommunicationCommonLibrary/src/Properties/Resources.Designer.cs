using System.Globalization;
using System.Resources;

namespace CommunicationCommonLibrary.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx, public as PublicResXFileCodeGenerator writes it
    /// because the agent reads the memory maps too. Each string is a whole memory-map XML document.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("CommunicationCommonLibrary.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string RegisterMemoryMap
        {
            get { return ResourceManager.GetString("RegisterMemoryMap", resourceCulture); }
        }

        public static string RegisterMemoryMap_60400
        {
            get { return ResourceManager.GetString("RegisterMemoryMap_60400", resourceCulture); }
        }

        public static string RegisterMemoryMap_60207
        {
            get { return ResourceManager.GetString("RegisterMemoryMap_60207", resourceCulture); }
        }

        public static string RegisterMemoryMap_60205
        {
            get { return ResourceManager.GetString("RegisterMemoryMap_60205", resourceCulture); }
        }

        public static string RegisterMemoryMap_54554
        {
            get { return ResourceManager.GetString("RegisterMemoryMap_54554", resourceCulture); }
        }

        public static string RegisterMemoryMapBeforeFw7
        {
            get { return ResourceManager.GetString("RegisterMemoryMapBeforeFw7", resourceCulture); }
        }

        public static string LogRegisterMemoryMap
        {
            get { return ResourceManager.GetString("LogRegisterMemoryMap", resourceCulture); }
        }

        public static string LogRegisterMemoryMap60300
        {
            get { return ResourceManager.GetString("LogRegisterMemoryMap60300", resourceCulture); }
        }

        public static string LogRegisterMemoryMap60400
        {
            get { return ResourceManager.GetString("LogRegisterMemoryMap60400", resourceCulture); }
        }

        public static string LogRegisterMemoryMapBefore512
        {
            get { return ResourceManager.GetString("LogRegisterMemoryMapBefore512", resourceCulture); }
        }
    }
}
