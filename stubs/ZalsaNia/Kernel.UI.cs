// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.UI, .UI.Commands and
// .UI.Dialogs, its commands and dialogs on WinForms.
using System;
using System.Windows.Forms;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.UI;
using ZalsaNia.Kernel.UI.Commands;
using ZalsaNia.Kernel.WX.Commands;
using ZalsaNia.Kernel.WX.Dialogs;

namespace ZalsaNia.Kernel.UI
{
  public class Dialog : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Puts the dialog on screen.
    /// </summary>
    public new virtual void Show()
    {
      base.Show();
    }
  }
}

namespace ZalsaNia.Kernel.UI.Commands
{
  public class MenuCommand : Command
  {
    public string Name { get; set; }

    /// <summary>
    /// The CAD program's current document; the CAD program sets it.
    /// </summary>
    public static Document CurrentDocument { get; set; }

    protected virtual bool ModifiesCurrentDocument { get; set; }

    protected virtual void Invoke()
    {
    }

    public void DoInvoke()
    {
      Invoke();
    }

    public Dialog ActiveDialog { get; set; }
  }
}

namespace ZalsaNia.Kernel.UI.Dialogs
{
  /// <summary>
  /// Shown in a small form with accept, cancel and (when visible) previous buttons.
  /// </summary>
  public class DialogPane : Dialog
  {
    public DialogPane( Command inCommand, Document inDocument )
    {
      command = inCommand;
    }

    public DialogPreviousButtonVisibility IsPreviousButtonVisible { get; set; }

    public DialogAcceptButtonState AcceptButtonState { get; set; }

    public bool IsHelpButtonVisible { get; set; }

    public bool IsClosed { get; set; }

    /// <summary>
    /// Puts the pane in its form, shows it and makes it its command's active dialog.
    /// </summary>
    public override void Show()
    {
      MenuCommand lMenuCommand = command as MenuCommand;
      if ( lMenuCommand != null )
      {
        lMenuCommand.ActiveDialog = this;
      }

      form = new Form { Text = lMenuCommand?.Name, FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new System.Drawing.Size( Width, Height + 36 ) };
      FlowLayoutPanel lButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
      lButtons.Controls.Add( MakeButton( "Cancel", ( s, e ) => Close() ) );
      lButtons.Controls.Add( MakeButton( "Accept", ( s, e ) => Accept() ) );
      if ( IsPreviousButtonVisible == DialogPreviousButtonVisibility.Visible )
      {
        lButtons.Controls.Add( MakeButton( "Previous", ( s, e ) => { NotifyPreviousRaw(); Close(); } ) );
      }
      if ( IsHelpButtonVisible )
      {
        lButtons.Controls.Add( MakeButton( "Help", ( s, e ) => { } ) );
      }
      Dock = DockStyle.Top;
      form.Controls.Add( lButtons );
      form.Controls.Add( this );
      form.FormClosed += ( s, e ) => IsClosed = true;
      form.Show();
    }

    protected virtual void OnAccepted( EventArgs e )
    {
    }

    protected virtual void NotifyPreviousRaw()
    {
    }

    /// <summary>
    /// Accepts from code, as the accept button does.
    /// </summary>
    protected void NotifyAccept()
    {
      Accept();
    }

    /// <summary>
    /// Goes through only when every child control validates (an edit that requires a value
    /// refuses to be empty).
    /// </summary>
    private void Accept()
    {
      if ( !ValidateChildren( ValidationConstraints.None ) )
      {
        return;
      }
      OnAccepted( EventArgs.Empty );
      Close();
    }

    private void Close()
    {
      IsClosed = true;
      form.Close();
    }

    private static Button MakeButton( string inText, EventHandler inClick )
    {
      Button lButton = new Button { Text = inText };
      lButton.Click += inClick;
      return lButton;
    }

    private readonly Command command;

    private Form form;
  }
}
