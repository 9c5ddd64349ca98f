/*
 * Exposes four appSettings values of the running program's config file as strings, read again on
 * each get and null when a key is missing; NudgeUtil joins the CommPool2 port and object URI into
 * a tcp URL.
 */
using System.Configuration;

namespace CALBETEC.Mercury.Common
{
    /// <summary>
    /// System settings from the calling program's config file.
    /// </summary>
    public class GeneralSystemConfiguration
    {
        public string DeliveryServiceNudgePort
        {
            get { return ConfigurationManager.AppSettings["DeliveryServiceNudgePort"]; }
        }

        public string DeliveryServiceNudgeObjectURI
        {
            get { return ConfigurationManager.AppSettings["DeliveryServiceNudgeObjectURI"]; }
        }

        public string CommPool2NudgePort
        {
            get { return ConfigurationManager.AppSettings["CommPool2NudgePort"]; }
        }

        public string CommPool2NudgeObjectURI
        {
            get { return ConfigurationManager.AppSettings["CommPool2NudgeObjectURI"]; }
        }
    }
}
