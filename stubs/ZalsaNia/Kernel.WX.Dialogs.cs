// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Kernel.WX.Dialogs.
namespace ZalsaNia.Kernel.WX.Dialogs
{
  public enum DialogAcceptButtonState
  {
    Relevant
  }

  public enum DialogPreviousButtonVisibility
  {
    Visible,
    Hidden
  }
}
