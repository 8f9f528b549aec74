/*
 * Connects a WPF window to a WCF CommService over WSHttpBinding and exchanges numbered text
 * messages with it, showing results and errors newest-first in listBox1. The connect button closes
 * any earlier channel factory, builds a new one and retries on exceptions. The call button posts a
 * message and then reads one back through the shared proxy. The factory field is the handle used
 * for teardown, which runs again when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using WizardService;
using System.Threading;

namespace WPFClient
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    string Url = "http://localhost:8080/CommService";
    ICommService proxy = null;
    ChannelFactory<ICommService> factory = null;

    public MainWindow()
    {
      InitializeComponent();
    }

    private ICommService CreateProxy(string url)
    {
      WSHttpBinding binding = new WSHttpBinding();
      EndpointAddress address = new EndpointAddress(url);
      // Kept in a field so CloseProxy can later close or abort it.
      factory = new ChannelFactory<ICommService>(binding, address);
      return factory.CreateChannel();
    }

    // Closing the factory closes its channel and ends the server session; a faulted one is aborted.
    private void CloseProxy()
    {
      if (factory == null)
        return;
      try
      {
        factory.Close();
      }
      catch (Exception)
      {
        factory.Abort();
      }
      factory = null;
    }

    protected override void OnClosed(EventArgs e)
    {
      CloseProxy();
      base.OnClosed(e);
    }

    int tryCount = 0;
    private void connectButton_Click(object sender, RoutedEventArgs e)
    {
      // wait for service to come up
      // count up to 10 exceptions of WCF
      // until service is up

      tryCount = 0;
      msgNumber = 0;
      while (true)
      {
        try
        {
          // The counter rises before each attempt, so the eleventh failure makes tryCount 11 and
          // ends the loop: at most eleven attempts, each failure pausing 100 ms on the UI thread.
          String connect = "connected, try count = " + ++tryCount;
          CloseProxy();
          proxy = CreateProxy(Url);
          listBox1.Items.Insert(0, connect);
          break;
        }
        catch (Exception ex)
        {
          listBox1.Items.Insert(0, ex.Message);
          if (tryCount > 10)
            break;
          Thread.Sleep(100);
        }
      }
    }
    int msgNumber = 0;
    private void callButton_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        String msg = "message #" + ++msgNumber;
        // If connecting never succeeded, proxy is null and the resulting exception is shown in the
        // list.
        proxy.PostMessage(msg);
        msg = proxy.GetMessage();
        listBox1.Items.Insert(0, msg);
      }
      catch (Exception ex)
      {
        listBox1.Items.Insert(0, ex.Message);
      }
    }
  }
}
