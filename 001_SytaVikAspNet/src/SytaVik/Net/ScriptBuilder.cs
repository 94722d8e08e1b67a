using System.Text;

namespace SytaVik.Net
{
	/// <summary>
	/// Builds a client script that writes its lines, indented, into the page
	/// </summary>
	public class ScriptBuilder
	{
		readonly StringBuilder Lines = new StringBuilder();

		public ScriptBuilder(string Name)
		{
			this.Name = Name;
		}

		public string Name { get; private set; }

		public int Indent { get; set; }

		/// <summary>
		/// Adds a line, already escaped for a single-quoted JavaScript string
		/// </summary>
		public ScriptBuilder AppendLine(string Line)
		{
			Lines.Append("document.writeln('").Append(' ', Indent * 4).Append(Line).Append("');\n");
			return this;
		}

		public override string ToString()
		{
			return "<script type=\"text/javascript\">\n// " + Name + "\n" + Lines + "</script>\n";
		}
	}
}
