namespace CALSARIO.Library.Controls.InputBoard
{
    /// <summary>
    /// Ausrichtung eines Wortes auf dem Spielbrett.
    /// </summary>
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
