/*
 * Hosts a WCF service in a console process, reached over WSHttpBinding at a fixed localhost URL.
 * Each client session gets its own CommService, which stores the last posted message and echoes it
 * back from GetMessage. Main builds the host, opens it, and keeps it listening until a key is
 * pressed.
 */
using System;
using System.ServiceModel;

namespace WizardService
{
    /// <summary>
    /// PerSession keeps recvdMsg per client session, so GetMessage returns what that same session
    /// last posted.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class CommService : ICommService
    {
        private string recvdMsg;

        private CommService()
        {
            Console.Write("\n  Service Object Created");
        }

        public void PostMessage(string msg)
        {
            Console.Write("\n  server received \"{0}\"", msg);

            recvdMsg = msg;
        }

        public string GetMessage()
        {
            // Before any PostMessage in the session, recvdMsg is null and the reply is just
            // "sending back ".
            return "sending back " + recvdMsg;
        }
    }

    public class Server
    {
        static ServiceHost CreateHost(string url)
        {
            WSHttpBinding binding = new WSHttpBinding();

            Uri baseAddress = new Uri(url);
            ServiceHost host = new ServiceHost(typeof(CommService), new Uri[] { baseAddress });
            // The endpoint address equals the base address, so clients call the contract at the
            // url itself.
            host.AddServiceEndpoint(typeof(ICommService), binding, baseAddress);
            return host;
        }

        ///////////////////////////////////////////////////
        // host service in console application because you 
        // don't need to create a stand-alone process

        static void Main(string[] args)
        {
            string url = "http://localhost:8080/CommService";
            ServiceHost commServiceHost = null;
            try
            {
                commServiceHost = CreateHost(url);
                commServiceHost.Open();
            }
            catch (Exception ex)
            {
                Console.Write("\n\n {0}\n\n", ex.Message);
                // If creating or opening the host throws, only the message is printed and the
                // program ends without serving.
                return;
            }

            Console.Write("\n  Starting Server with ICommService");
            Console.Write("\n ===================================\n");

            Console.Write("\n  Press a key to exit:\n");
            // The host serves only while Main waits here and is never explicitly closed.
            Console.ReadKey();
        }
    }
}
