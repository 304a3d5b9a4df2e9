// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.UI, .UI.Commands and
// .UI.Dialogs, its commands and dialogs on WinForms.
using System;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.UI;
using ZalsaNia.Kernel.WX.Commands;
using ZalsaNia.Kernel.WX.Dialogs;

namespace ZalsaNia.Kernel.UI
{
  public class Dialog : System.Windows.Forms.Control
  {
  }
}

namespace ZalsaNia.Kernel.UI.Commands
{
  public class MenuCommand : Command
  {
    public string Name { get; set; }

    protected Document CurrentDocument { get; set; }

    protected virtual bool ModifiesCurrentDocument { get; set; }

    protected virtual void Invoke()
    {
      throw new NotImplementedException();
    }

    public void DoInvoke()
    {
      throw new NotImplementedException();
    }

    public Dialog ActiveDialog { get; set; }
  }
}

namespace ZalsaNia.Kernel.UI.Dialogs
{
  public class DialogPane : Dialog
  {
    public DialogPane( Command inCommand, Document inDocument )
    {
    }

    public DialogPreviousButtonVisibility IsPreviousButtonVisible { get; set; }

    public DialogAcceptButtonState AcceptButtonState { get; set; }

    public bool IsHelpButtonVisible { get; set; }

    public bool IsClosed { get; set; }

    protected virtual void OnAccepted( EventArgs e )
    {
      throw new NotImplementedException();
    }

    protected virtual void NotifyPreviousRaw()
    {
      throw new NotImplementedException();
    }

    protected void NotifyAccept()
    {
      throw new NotImplementedException();
    }
  }
}
