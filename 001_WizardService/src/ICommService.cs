using System.ServiceModel;
/* This interface declares the operations our service
 * wants to expose to the network.  It will be implemented
 * by the service, and its contract will be sent to clients
 * that want to use the CommService
 */
namespace WizardService
{
    /// <summary>
    /// Client proxies are built against this contract, so renaming or changing an operation breaks
    /// existing clients.
    /// </summary>
    [ServiceContract]
    public interface ICommService
    {
        [OperationContract]
        void PostMessage(string msg);

        [OperationContract]
        string GetMessage();
    }
}
