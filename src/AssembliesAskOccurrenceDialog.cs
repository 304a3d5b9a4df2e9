/*
 * Shows a dialog pane that asks the user to choose one node of the document through a node edit
 * control. The constructor maps the UserQuestion options and the accept flags onto the edit and
 * the dialog buttons. The accept and previous overrides record how the user left the dialog in
 * answerType. Answer converts whatever the edit holds at that moment into an ElementId. When the
 * question accepts auto, any change of the edited value accepts the dialog at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZalsaNia.Cad.Design.DB;
using ZalsaNia.Cad.Design.UI.Controls;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.Automating.Host;
using ZalsaNia.Kernel.DB.Documents;
using ZalsaNia.Kernel.GR.Selections;
using ZalsaNia.Kernel.UI.Dialogs;
using ZalsaNia.Kernel.WX.Controls;
using ZalsaNia.Kernel.WX.Dialogs;

namespace ZalsaNia.Cad.Design.Automating.Host
{
	[ToolboxItem( false )]
	[Obfuscation( Exclude=true )]
	internal class AssembliesAskOccurrenceDialog : DialogPane
	{
		public AssembliesAskOccurrenceDialog( ZalsaNia.Kernel.WX.Commands.Command inCommand,
																					Document inDocument,
																					UserQuestion inQuestion,
																					bool inAcceptsPositioned,
																					bool inAcceptsInPlace,
																					bool inAcceptsPart,
																					bool inAcceptsAssembly,
																					bool inAcceptsMechanism,
																					ElementId inSuggestion
																				)
		: base( inCommand, inDocument )
		{
			InitializeComponent();

			if ( inQuestion.Label != null )
			{
				label.Text = inQuestion.Label;
			}

			if ( inQuestion.Prompt != null )
			{
				edit.Prompt = inQuestion.Prompt;
			}

			if ( inQuestion.AllowsEmpty )
			{
				edit.RequiresValue = false;
			}

			if ( inQuestion.AllowsCreation )
			{
				edit.CanCreateEntity = true;
			}

			if ( inQuestion.AllowsPrevious )
			{
				IsPreviousButtonVisible = DialogPreviousButtonVisibility.Visible;
			}

			if ( inQuestion.AllowsNext )
			{
				AcceptButtonState = DialogAcceptButtonState.Relevant;
			}

			acceptsAuto = inQuestion.AcceptsAuto;

			// The placement flags and the kind flags are crossed. For example, in-place true,
			// positioned false, part true and assembly false allows only in-place parts. The
			// mechanism flag stands on its own.
			edit.AcceptsInPlaceParts = inAcceptsInPlace && inAcceptsPart;
			edit.AcceptsInPlaceAssemblies = inAcceptsInPlace && inAcceptsAssembly;
			edit.AcceptsNotInPlaceParts = inAcceptsPositioned && inAcceptsPart;
			edit.AcceptsNotInPlaceAssemblies = inAcceptsPositioned && inAcceptsAssembly;
			edit.AcceptsMechanisms = inAcceptsMechanism;

			// An empty suggestion leaves the edit without an initial value.
			if ( ! inSuggestion.IsEmpty )
			{
				edit.Value = ( NodeEntity ) ElementsHost.FindElement( inSuggestion );
			}
		}

		public UserAnswerType AnswerType
		{
			get
			{
				return answerType;
			}
		}

		public ElementId Answer
		{
			get
			{
				// An empty edit gives ElementId.Empty instead of converting a missing value.
				return edit.IsEmpty ? ElementId.Empty : ElementsHost.MakeElementId( edit.Value );
			}
		}

		protected override void OnAccepted( EventArgs e )
		{
			base.OnAccepted( e );

			// Until the user accepts or goes back, answerType keeps its default value.
			answerType = UserAnswerType.Yes;
		}

		protected override void NotifyPreviousRaw()
		{
			base.NotifyPreviousRaw();

			answerType = UserAnswerType.Previous;
		}

		private void edit_ValueChanged(object inSender, SelectionsEventArgs inE)
		{
			// With auto accept on, the first value the user picks ends the question without a
			// separate confirmation.
			if ( acceptsAuto )
			{
				NotifyAccept();
			}
		}

		/// <summary>
		/// Docks the label and the edit to the bottom and rejects local and non-occurrence nodes.
		/// It also hides the help and previous buttons; the constructor may show the previous
		/// button again afterwards.
		/// </summary>
		private void InitializeComponent()
		{
			label = new ZalsaNia.Kernel.WX.Controls.Label();
			edit = new ZalsaNia.Cad.Design.UI.Controls.DirectNodeEdit();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label.Location = new System.Drawing.Point(0, 0);
			this.label.MinimumSize = new System.Drawing.Size(0, 16);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(317, 16);
			this.label.TabIndex = 0;
			this.label.Text = "Label";
			// 
			// edit
			// 
			this.edit.AcceptsLocalNodes = false;
			this.edit.AcceptsNotOccurrenceNodes = false;
			this.edit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(250)))));
			this.edit.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.edit.Location = new System.Drawing.Point(0, 16);
			this.edit.Name = "edit";
			this.edit.Prompt = "";
			this.edit.Size = new System.Drawing.Size(317, 27);
			this.edit.TabIndex = 1;
			this.edit.ValueChanged += new ZalsaNia.Kernel.GR.Selections.SelectionsEventHandler(this.edit_ValueChanged);
			// 
			// AssembliesAskOccurrenceDialog
			// 
			this.Controls.Add(this.label);
			this.Controls.Add(this.edit);
			this.IsHelpButtonVisible = false;
			this.IsPreviousButtonVisible = ZalsaNia.Kernel.WX.Dialogs.DialogPreviousButtonVisibility.Hidden;
			this.Name = "AssembliesAskOccurrenceDialog";
			this.Size = new System.Drawing.Size(317, 43);
			this.ResumeLayout(false);

		}

		private UserAnswerType answerType;

		private bool acceptsAuto;

		private ZalsaNia.Kernel.WX.Controls.Label label;

		private ZalsaNia.Cad.Design.UI.Controls.DirectNodeEdit edit;
	}
}
