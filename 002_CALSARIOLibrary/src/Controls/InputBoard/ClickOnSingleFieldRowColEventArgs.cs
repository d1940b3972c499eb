/*
 * Carries a clicked input field's row and column, both fixed at construction, to event handlers.
 */
namespace CALSARIO.Library.Controls.InputBoard
{
	public class ClickOnSingleFieldRowColEventArgs : System.EventArgs
	{
		public int Col { get; private set; }
		public int Row { get; private set; }

		public ClickOnSingleFieldRowColEventArgs(int row, int col)
		{
			this.Col = col;
			this.Row = row;
		}
	}
}
