using System;
using System.Windows.Forms;
using ZenleNix;

namespace Example
{
  /// <summary>
  /// The control's start: one form that holds a MelsatiaSkypeControl.
  /// </summary>
  static class Program
  {
    [STAThread]
    static void Main()
    {
      Form Host = new Form();
      Host.Text = "MelsatiaSkypeControl";
      Host.ClientSize = new System.Drawing.Size(776, 425);
      MelsatiaSkypeControl SkypeControl = new MelsatiaSkypeControl();
      SkypeControl.Dock = DockStyle.Fill;
      Host.Controls.Add(SkypeControl);
      Application.Run(Host);
    }
  }
}
