// Stand-in for two other programs of the Mercury system, the Delivery service and the CommPool2
// communications service: it publishes their nudge objects over .NET Remoting (TCP) at the ports and
// object URIs of its config file and prints each nudge it gets. It does none of their real work.
using System;
using System.Collections;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using CALBETEC.Mercury.Common;
using CALBETEC.Mercury.Components.Nudge;

namespace CALBETEC.Mercury.Stubs.MercuryServices
{
    public class DeliveryServiceNudge : MarshalByRefObject, IDPNudge
    {
        public void Nudge()
        {
            Console.WriteLine("Delivery service nudged");
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public class CommPool2Nudge : MarshalByRefObject, ICP2Nudge
    {
        public void Nudge(CP2NudgeType nudgeType)
        {
            Console.WriteLine("CommPool2 nudged: " + nudgeType);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public static class Program
    {
        public static void Main()
        {
            Publish(new DeliveryServiceNudge(), "DeliveryServiceNudgePort", "DeliveryServiceNudgeObjectURI");
            Publish(new CommPool2Nudge(), "CommPool2NudgePort", "CommPool2NudgeObjectURI");
            Thread.Sleep(Timeout.Infinite);
        }

        private static void Publish(MarshalByRefObject nudge, string portSetting, string uriSetting)
        {
            string port = ConfigurationManager.AppSettings[portSetting];
            string uri = ConfigurationManager.AppSettings[uriSetting];
            Hashtable properties = new Hashtable { { "name", "tcp" + port }, { "port", port }, { "bindTo", "127.0.0.1" } };
            ChannelServices.RegisterChannel(new TcpChannel(properties, null, null), false);
            RemotingServices.Marshal(nudge, uri);
            Console.WriteLine("{0} published at tcp://localhost:{1}/{2}", nudge.GetType().Name, port, uri);
        }
    }
}
