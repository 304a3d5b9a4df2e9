/*
 * Exposes a menu command that asks the user to pick an occurrence. The constructor only stores the
 * question, the accept flags and the suggested element. Each invocation passes them, unchanged, to
 * a new dialog that it shows over the current document. Any combining of the flags happens in that
 * dialog.
 */
using System.Reflection;
using ZalsaNia.Kernel.Automating;
using ZalsaNia.Kernel.UI;
using ZalsaNia.Kernel.UI.Commands;
using ZalsaNia.Kernel.WX.Commands;
using ZalsaNia.Kernel.WX.Dialogs;

namespace ZalsaNia.Cad.Design.Automating.Host
{
	[Obfuscation( Exclude=true )]
	internal class AssembliesAskOccurrenceCommand : MenuCommand
	{
		public AssembliesAskOccurrenceCommand( UserQuestion inQuestion,
																					 bool inAcceptsPositioned,
																					 bool inAcceptsInPlace,
																					 bool inAcceptsPart,
																					 bool inAcceptsAssembly,
																					 bool inAcceptsMechanism,
																					 ElementId inSuggestion
																				 )
		{
			question = inQuestion;
			acceptsPositioned = inAcceptsPositioned;
			acceptsInPlace = inAcceptsInPlace;
			acceptsPart = inAcceptsPart;
			acceptsAssembly = inAcceptsAssembly;
			acceptsMechanism = inAcceptsMechanism;
			suggestion = inSuggestion;

			// The command name is replaced only when the question carries a title; with a null
			// title, the name the base command already has is kept.
			if ( inQuestion.Title != null )
			{
				Name = inQuestion.Title;
			}
		}

		protected override bool ModifiesCurrentDocument
		{
			get
			{
				// Asking the question never edits the document, so this reports false.
				return false;
			}
		}

		protected override void Invoke()
		{
			// A fresh dialog is built on every invocation, so no answer or selection carries over
			// from a previous run.
			Dialog dialog = new AssembliesAskOccurrenceDialog( this, CurrentDocument, question, acceptsPositioned, acceptsInPlace, acceptsPart, acceptsAssembly, acceptsMechanism, suggestion );
			dialog.Show();
		}

		private UserQuestion question;

		private bool acceptsPositioned;

		private bool acceptsInPlace;

		private bool acceptsPart;

		private bool acceptsAssembly;

		private bool acceptsMechanism;

		private ElementId suggestion;
	}
}
