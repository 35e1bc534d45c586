/*
 * Starts the Windows Forms app with its splash form as the main form, and shows any escaped
 * exception's full text in a message box.
 */
namespace Spectrum
{
  using System;
  using System.Windows.Forms;

  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      try
      {
        Application.EnableVisualStyles();
        // This must run before any window is created, or it throws.
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new frmSplash());
      }
      catch (System.Exception e)
      {
        MessageBox.Show("Spectrum Has encountered an error:\n\n"+e.ToString());
      }
    }
  }
}
