/*
 * Declares the two WCF operations the client calls: posting a text message and fetching one.
 */
using System;
using System.ServiceModel;

namespace WizardService
{
  [ServiceContract]
  public interface ICommService
  {
    [OperationContract]
    void PostMessage(String msg);
    [OperationContract]
    String GetMessage();
  }
}
