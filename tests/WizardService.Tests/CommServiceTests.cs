/*
 * Starts a CommService host in-process over net.tcp on localhost port 8081, then calls it through
 * client channels from one factory. It checks that a posted message is echoed back, with a
 * "sending back " prefix, to the channel that posted it. A new channel still gets the bare prefix.
 */
using System;
using System.ServiceModel;
using Xunit;

namespace WizardService.Tests
{
    public class CommServiceTests
    {
        [Fact]
        public void EachSessionGetsBackItsOwnMessage()
        {
            // Mono's WCF lacks WSHttpBinding's message security, so this uses NetTcpBinding without it.
            var binding = new NetTcpBinding(SecurityMode.None);
            var address = new Uri("net.tcp://localhost:8081/CommService");
            var host = new ServiceHost(typeof(CommService), address);
            host.AddServiceEndpoint(typeof(ICommService), binding, address);
            host.Open();
            try
            {
                var factory = new ChannelFactory<ICommService>(binding, new EndpointAddress(address));
                ICommService first = factory.CreateChannel();
                // Before anything is posted, the reply is just the prefix with nothing after it.
                Assert.Equal("sending back ", first.GetMessage());
                first.PostMessage("message #1");
                Assert.Equal("sending back message #1", first.GetMessage());

                // A second channel must not see "message #1" from the first one.
                ICommService second = factory.CreateChannel();
                Assert.Equal("sending back ", second.GetMessage());
                factory.Close();
            }
            finally
            {
                // Closing the host in finally frees port 8081 even when an assertion throws.
                host.Close();
            }
        }
    }
}
