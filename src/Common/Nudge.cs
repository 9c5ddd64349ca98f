using System;

namespace CALBETEC.Mercury.Components.Nudge
{
    /// <summary>
    /// The Delivery service's remote object: a nudge makes it send pending delivery confirmations.
    /// </summary>
    public interface IDPNudge
    {
        void Nudge();
    }

    /// <summary>
    /// The CommPool2 communications service's remote object.
    /// </summary>
    public interface ICP2Nudge
    {
        void Nudge(CALBETEC.Mercury.Common.CP2NudgeType nudgeType);
    }
}

namespace CALBETEC.Mercury.Common
{
    /// <summary>
    /// What the CommPool2 service is nudged to do.
    /// </summary>
    public enum CP2NudgeType
    {
        SECONDTRY,
        MercMessageOnLoad
    }

    /// <summary>
    /// Nudges other Mercury services over .NET Remoting.
    /// </summary>
    public static class NudgeUtil
    {
        private static readonly Logger Log = new Logger("NudgeUtil");

        /// <summary>
        /// Nudges the CommPool2 service. A nudge is a hint: when the service can't be reached it is logged and dropped.
        /// </summary>
        public static void NudgeCommPool2(CP2NudgeType nudgeType)
        {
            GeneralSystemConfiguration configuration = new GeneralSystemConfiguration();
            string url = "tcp://localhost:" + configuration.CommPool2NudgePort + "/" + configuration.CommPool2NudgeObjectURI;
            try
            {
                Log.Write(LogLevel.TRACE, "Nudging CommPool2 at URL: " + url);
                ((Components.Nudge.ICP2Nudge)Activator.GetObject(typeof(Components.Nudge.ICP2Nudge), url)).Nudge(nudgeType);
            }
            catch (Exception e)
            {
                Log.Write(LogLevel.WARN, string.Format("Unable to nudge CommPool2 ({0}) at URL: {1}", nudgeType, url), e);
            }
        }
    }
}
