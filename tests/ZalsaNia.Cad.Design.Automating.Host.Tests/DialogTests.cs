/*
 * Drives the occurrence-picking dialog that Assemblies.AskOccurrence shows, from the test's own
 * thread. Ask starts a WinForms timer before the blocking call. Its ticks run while the dialog
 * processes messages, and each tick looks for an open form containing a DirectNodeEdit. Once the
 * form is found, the timer stops and the test's driver reads or sets the combo box and presses
 * buttons, which closes the dialog and lets AskOccurrence return its answer type and element id.
 * The tests also check that journaling is off while the dialog is shown and on again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.DB.Documents;
using ZalsaNia.Cad.Design.DB.Positioning;
using ZalsaNia.Cad.Design.UI.Controls;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.UI.Commands;

namespace ZalsaNia.Cad.Design.Automating.Host.Tests
{
  public class DialogTests : CadTest
  {
    private readonly PartEntity firstPart;
    private readonly PartEntity secondPart;
    private readonly NodeEntity subAssembly;

    /// <summary>
    /// The current document: an assembly that includes two parts and a sub-assembly.
    /// </summary>
    public DialogTests()
    {
      AssemblyDocument lAssembly = new AssemblyDocument();
      firstPart = (PartEntity) Include( lAssembly, new PartDocument(), null, "first" ).Occurrence;
      secondPart = (PartEntity) Include( lAssembly, new PartDocument(), null, "second" ).Occurrence;
      subAssembly = (NodeEntity) Include( lAssembly, new AssemblyDocument(), null, "sub" ).Occurrence;
      // AskOccurrence offers occurrences of the current document; with the flags Ask passes, the
      // list holds the two parts but not the sub-assembly.
      MenuCommand.CurrentDocument = lAssembly;
    }

    /// <summary>
    /// Asks for a positioned part occurrence; once the dialog is on screen, a WinForms timer hands
    /// its form, its edit's list and whether the journal is on to the driver.
    /// </summary>
    private static UserAnswerType Ask( UserQuestion inQuestion, ElementId inSuggestion, Action<Form, ComboBox, bool> inDrive, out ElementId outAnswer )
    {
      // A System.Windows.Forms.Timer ticks on the UI thread through the message loop, so it fires
      // while the dialog is waiting for input.
      Timer lTimer = new Timer { Interval = 50 };
      lTimer.Tick += ( s, e ) =>
      {
        // LastOrDefault takes the most recently opened matching form; returning without one leaves
        // the timer running so the next tick retries.
        Form lForm = Application.OpenForms.Cast<Form>().LastOrDefault( f => Find<DirectNodeEdit>( f ).Any() );
        if ( lForm == null )
        {
          return;
        }
        // The timer stops before driving, so the driver runs once even when the dialog stays open
        // after a refused Accept.
        lTimer.Stop();
        // Journaling.IsOn is sampled while the dialog is open, which is how the tests see it
        // switched off.
        inDrive( lForm, Find<ComboBox>( lForm ).Single(), Journaling.IsOn );
      };
      lTimer.Start();
      try
      {
        return ZalsaNiaDesignHost.Assemblies.AskOccurrence( inQuestion, true, false, true, false, false, inSuggestion, out outAnswer );
      }
      finally
      {
        // The timer is disposed whether the call answers or throws, so no leftover tick can drive
        // a later dialog.
        lTimer.Dispose();
      }
    }

    private static IEnumerable<T> Find<T>( Control inControl ) where T : Control
    {
      // Depth-first search through nested containers: each child is yielded before its own
      // descendants.
      return inControl.Controls.Cast<Control>().SelectMany( c => ( c is T ? new[] { (T) c } : new T[ 0 ] ).Concat( Find<T>( c ) ) );
    }

    private static void Press( Form inForm, string inText )
    {
      // Single throws unless exactly one button carries the text.
      Find<Button>( inForm ).Single( b => b.Text == inText ).PerformClick();
    }

    [Fact]
    public void ChoosingWithAutoAcceptAnswersYesWithTheOccurrence()
    {
      UserQuestion lQuestion = new UserQuestion { Title = "Pick", Label = "Occurrence:", AcceptsAuto = true };
      string lTitle = null;
      bool lLabelled = false;
      object[] lOffered = null;
      // Starting at true means the later false proves that the driver ran and saw journaling off.
      bool lJournalOn = true;
      UserAnswerType lType = Ask( lQuestion, ElementId.Empty, ( f, l, j ) =>
      {
        lTitle = f.Text;
        lLabelled = Find<Label>( f ).Any( x => x.Text == "Occurrence:" );
        lOffered = l.Items.Cast<object>().ToArray();
        lJournalOn = j;
        // With AcceptsAuto, selecting an item alone answers Yes; no button is pressed.
        l.SelectedItem = secondPart;
      }, out ElementId lAnswer );

      Assert.Equal( "Pick", lTitle );
      Assert.True( lLabelled );
      Assert.Equal( new object[] { firstPart, secondPart }, lOffered );
      Assert.False( lJournalOn );
      Assert.True( Journaling.IsOn );
      Assert.Equal( UserAnswerType.Yes, lType );
      Assert.Equal( Id( secondPart ), lAnswer );
    }

    [Fact]
    public void AcceptAnswersTheChosenOrSuggestedOccurrenceAndCancelOrPreviousAnswerEmpty()
    {
      UserQuestion lQuestion = new UserQuestion { AllowsPrevious = true };

      // Accept: a value chosen with the accept button, or left at the suggestion.
      Assert.Equal( UserAnswerType.Yes, Ask( lQuestion, ElementId.Empty, ( f, l, j ) => { l.SelectedItem = firstPart; Press( f, "Accept" ); }, out ElementId lAnswer ) );
      Assert.Equal( Id( firstPart ), lAnswer );
      object lShown = null;
      object[] lOffered = null;
      // The suggestion arrives preselected, and the list still offers each part exactly once.
      Assert.Equal( UserAnswerType.Yes, Ask( lQuestion, Id( secondPart ), ( f, l, j ) => { lShown = l.SelectedItem; lOffered = l.Items.Cast<object>().ToArray(); Press( f, "Accept" ); }, out lAnswer ) );
      Assert.Same( secondPart, lShown );
      Assert.Equal( 2, lOffered.Length );
      Assert.Single( lOffered, firstPart );
      Assert.Single( lOffered, secondPart );
      Assert.Equal( Id( secondPart ), lAnswer );

      // A suggestion that the part-only flags do not admit is still shown and answered.
      Assert.Equal( UserAnswerType.Yes, Ask( lQuestion, Id( subAssembly ), ( f, l, j ) => { lShown = l.SelectedItem; Press( f, "Accept" ); }, out lAnswer ) );
      Assert.Same( subAssembly, lShown );
      Assert.Equal( Id( subAssembly ), lAnswer );

      // Accept with nothing chosen does not go through while a value is required.
      bool lStillOpen = false;
      // Accept with no selection leaves the form visible, so Cancel is pressed to end the call,
      // which then answers None.
      Assert.Equal( UserAnswerType.None, Ask( lQuestion, ElementId.Empty, ( f, l, j ) => { Press( f, "Accept" ); lStillOpen = f.Visible; Press( f, "Cancel" ); }, out lAnswer ) );
      Assert.True( lStillOpen );

      bool lJournalOn = true;
      // Cancel answers None with an empty id even though a part was selected.
      Assert.Equal( UserAnswerType.None, Ask( lQuestion, ElementId.Empty, ( f, l, j ) => { l.SelectedItem = firstPart; lJournalOn = j; Press( f, "Cancel" ); }, out lAnswer ) );
      Assert.Equal( ElementId.Empty, lAnswer );
      Assert.False( lJournalOn );
      Assert.True( Journaling.IsOn );

      lJournalOn = true;
      // Previous, allowed by AllowsPrevious, answers Previous and also discards the selection.
      Assert.Equal( UserAnswerType.Previous, Ask( lQuestion, ElementId.Empty, ( f, l, j ) => { l.SelectedItem = firstPart; lJournalOn = j; Press( f, "Previous" ); }, out lAnswer ) );
      Assert.Equal( ElementId.Empty, lAnswer );
      Assert.False( lJournalOn );
      Assert.True( Journaling.IsOn );
    }

    [Fact]
    public void AcceptWithNothingChosenAnswersEmptyWhenAllowed()
    {
      UserQuestion lQuestion = new UserQuestion { AllowsEmpty = true };
      bool lJournalOn = true;
      // With AllowsEmpty, Accept with nothing selected answers Yes and an empty id.
      UserAnswerType lType = Ask( lQuestion, ElementId.Empty, ( f, l, j ) => { lJournalOn = j; Press( f, "Accept" ); }, out ElementId lAnswer );
      Assert.Equal( UserAnswerType.Yes, lType );
      Assert.Equal( ElementId.Empty, lAnswer );
      Assert.False( lJournalOn );
      Assert.True( Journaling.IsOn );
    }
  }
}
