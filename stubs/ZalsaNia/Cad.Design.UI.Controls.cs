// Stand-in for the CAD program that loads the plug-in: ZalsaNia.Cad.Design.UI.Controls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.GR.Selections;
using ZalsaNia.Kernel.UI.Commands;

namespace ZalsaNia.Cad.Design.UI.Controls
{
  /// <summary>
  /// Lists the current document's occurrences that its Accepts... flags admit; choosing one sets
  /// Value and raises ValueChanged.
  /// </summary>
  public class DirectNodeEdit : System.Windows.Forms.UserControl
  {
    public DirectNodeEdit()
    {
      prompt = new Label { Dock = DockStyle.Left, AutoSize = true };
      list = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
      list.SelectedIndexChanged += ( s, e ) => Choose( list.SelectedItem as NodeEntity );
      Controls.Add( list );
      Controls.Add( prompt );
    }

    public string Prompt
    {
      get { return prompt.Text; }
      set { prompt.Text = value; }
    }

    /// <summary>
    /// Accept does not go through with nothing chosen while true.
    /// </summary>
    public bool RequiresValue { get; set; } = true;

    public bool CanCreateEntity { get; set; }

    public bool AcceptsInPlaceParts { get; set; }

    public bool AcceptsInPlaceAssemblies { get; set; }

    public bool AcceptsNotInPlaceParts { get; set; }

    public bool AcceptsNotInPlaceAssemblies { get; set; }

    public bool AcceptsMechanisms { get; set; }

    public bool AcceptsLocalNodes { get; set; }

    public bool AcceptsNotOccurrenceNodes { get; set; }

    /// <summary>
    /// The chosen node; setting it from code shows it without raising ValueChanged.
    /// </summary>
    public NodeEntity Value
    {
      get { return value; }
      set
      {
        this.value = value;
        ShowValue();
      }
    }

    public bool IsEmpty => Value == null;

    /// <summary>
    /// The current document's occurrences that the flags admit. The CAD side's inclusions are all
    /// positioned, so only the not-in-place flags and the mechanism flag admit any; a mechanism is
    /// an assembly occurrence whose definition is a mechanism.
    /// </summary>
    public IEnumerable<NodeEntity> Nodes
    {
      get
      {
        if ( MenuCommand.CurrentDocument == null )
        {
          return new NodeEntity[ 0 ];
        }
        return MenuCommand.CurrentDocument.Elements.OfType<NodeEntity>().Where( n => n.OccurrenceInfo != null && Admits( n ) ).ToArray();
      }
    }

    public event SelectionsEventHandler ValueChanged;

    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      list.Items.AddRange( Nodes.Where( n => !list.Items.Contains( n ) ).ToArray() );
      ShowValue();
    }

    protected override void OnValidating( CancelEventArgs e )
    {
      base.OnValidating( e );
      e.Cancel = RequiresValue && IsEmpty;
    }

    private bool Admits( NodeEntity inNode )
    {
      if ( inNode is PartEntity )
      {
        return AcceptsNotInPlaceParts;
      }
      AssemblyDocument lDefinition = inNode.OccurrenceInfo.DefinitionDocument as AssemblyDocument;
      return inNode is AssemblyEntity && ( AcceptsNotInPlaceAssemblies || ( AcceptsMechanisms && lDefinition != null && lDefinition.IsMechanism ) );
    }

    private void ShowValue()
    {
      showing = true;
      if ( value != null && !list.Items.Contains( value ) )
      {
        list.Items.Add( value );
      }
      list.SelectedItem = value;
      showing = false;
    }

    private void Choose( NodeEntity inNode )
    {
      if ( showing || inNode == value )
      {
        return;
      }
      value = inNode;
      ValueChanged?.Invoke( this, new SelectionsEventArgs() );
    }

    private readonly Label prompt;

    private readonly ComboBox list;

    private NodeEntity value;

    private bool showing;
  }
}
