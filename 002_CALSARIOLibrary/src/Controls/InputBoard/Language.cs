namespace CALSARIO.Library.Controls.InputBoard
{
    /// <summary>
    /// Sprache eines Spielbretts und der Tastatur; als Int32 gespeichert.
    /// </summary>
    public enum Language
    {
        English = 0,
        German = 1
    }
}
