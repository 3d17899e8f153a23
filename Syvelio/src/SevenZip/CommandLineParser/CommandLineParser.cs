/*
 * Declares plain data holders for command-line switch parsing: the outcome for one switch, a
 * command's ID string with its post-string mode, and a set of allowed sub-characters. None of them
 * holds parsing logic.
 */
using System.Collections;

namespace SevenZip.CommandLineParser
{
	#region Using directives

	using ListString = System.Collections.ArrayList;

	#endregion

	public class SwitchResult
	{
		public bool ThereIs;
		public bool WithMinus;
		public ListString PostStrings = new ListString();
		public int PostCharIndex;

		public SwitchResult()
		{
			ThereIs = false;
		}
	}

	public class CommandForm
	{
		public string IDString = "";
		public bool PostStringMode;

		public CommandForm(string idString, bool postStringMode)
		{
			IDString = idString;
			PostStringMode = postStringMode;
		}
	}

	class CommandSubCharsSet
	{
		public string Chars = "";
		public bool EmptyAllowed;
	}
}
