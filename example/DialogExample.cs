using System;
using System.Linq;
using System.Windows.Forms;
using ZalsaNia.Cad.Design.Automating;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.UI.Commands;

namespace Example
{
  /// <summary>
  /// The CAD side makes an assembly with two parts and a sub-assembly its current document; a
  /// client asks for a part occurrence. The user's pick is played by a WinForms timer that opens the
  /// list, then chooses the second part (the question accepts at once).
  /// </summary>
  internal static class DialogExample
  {
    public static void Run()
    {
      AssemblyDocument lAssembly = new AssemblyDocument();
      foreach ( string lName in new[] { "Bracket", "Plate" } )
      {
        Program.Include( lAssembly, new PartDocument(), lName );
      }
      Program.Include( lAssembly, new AssemblyDocument(), "Hinge" );
      MenuCommand.CurrentDocument = lAssembly;

      Timer lUser = new Timer { Interval = 1500 };
      lUser.Tick += ( s, e ) =>
      {
        Form lForm = Application.OpenForms.Cast<Form>().Last();
        ComboBox lList = Find( lForm );
        if ( !lList.DroppedDown )
        {
          Console.WriteLine( "Dialog \"" + lForm.Text + "\" offers: " + string.Join( ", ", lList.Items.Cast<ZalsaNia.Cad.Design.DB.NodeEntity>().Select( n => n.Name ) ) );
          lList.DroppedDown = true;
          return;
        }
        lUser.Stop();
        lList.DroppedDown = false;
        lList.SelectedIndex = 1;
      };
      lUser.Start();

      UserQuestion lQuestion = new UserQuestion { Title = "Choose a part", Label = "Part occurrence:", AcceptsAuto = true };
      UserAnswerType lType = ZalsaNiaDesignHost.Assemblies.AskOccurrence( lQuestion, true, false, true, false, false, ElementId.Empty, out ElementId lAnswer );
      lUser.Dispose();

      Console.WriteLine( "AskOccurrence: " + lType + ", " + ElementsHost.FindElement( lAnswer ).Name );
      Console.WriteLine( "Journal on after the dialog: " + Journaling.IsOn );
    }

    private static ComboBox Find( Control inControl )
    {
      return inControl as ComboBox ?? inControl.Controls.Cast<Control>().Select( Find ).FirstOrDefault( c => c != null );
    }
  }
}
