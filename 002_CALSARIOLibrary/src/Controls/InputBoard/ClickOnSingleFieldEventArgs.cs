namespace CALSARIO.Library.Controls.InputBoard
{
	/// <summary>
	///     Wird bei einem Klick auf ein Eingabefeld ausgeloest.
	/// </summary>
	public class ClickOnSingleFieldEventArgs : System.EventArgs
	{
		/// <summary>
		///     Holt die Spalte des Eingabefeldes.
		/// </summary>
		public int Col { get; private set; }

		/// <summary>
		///     Holt die Zeile des Eingabefeldes.
		/// </summary>
		public int Row { get; private set; }

		/// <summary>
		///		Holt oder setzt die Wörter, die sich in der Zeile oder Spalte des angeklickten Kästchens befinden.
		/// </summary>
		public System.Collections.Generic.List<Word> WordsInRowAndCol { get; set; }

		/// <summary>
		///		Holt oder setzt die Ausrichtung des Wortes, in dem das Kästchen liegt.
		/// </summary>
		public System.Collections.Generic.Dictionary<Word, Orientation> WordOrientation { get; set; }

		/// <summary>
		///     Erstellt eine Instanz der Row und Col.
		/// </summary>
		/// <param name="row">
		///     Zeile, in der das Eingabefeld liegt.
		/// </param>
		/// <param name="col">
		///     Spalte, in der das Eingabefeld liegt.
		/// </param>
		public ClickOnSingleFieldEventArgs(int row, int col)
		{
			this.Col = col;
			this.Row = row;
		}
	}
}
