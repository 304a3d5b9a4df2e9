// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.UI.Controls.
using System;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Kernel.GR.Selections;

namespace ZalsaNia.Cad.Design.UI.Controls
{
  public class DirectNodeEdit : System.Windows.Forms.Control
  {
    public string Prompt { get; set; }

    public bool RequiresValue { get; set; }

    public bool CanCreateEntity { get; set; }

    public bool AcceptsInPlaceParts { get; set; }

    public bool AcceptsInPlaceAssemblies { get; set; }

    public bool AcceptsNotInPlaceParts { get; set; }

    public bool AcceptsNotInPlaceAssemblies { get; set; }

    public bool AcceptsMechanisms { get; set; }

    public bool AcceptsLocalNodes { get; set; }

    public bool AcceptsNotOccurrenceNodes { get; set; }

    public NodeEntity Value { get; set; }

    public bool IsEmpty { get; set; }

    public event SelectionsEventHandler ValueChanged;
  }
}
