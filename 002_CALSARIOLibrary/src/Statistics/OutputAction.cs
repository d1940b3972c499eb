namespace CALSARIO.Library.Statistics
{
    /// <summary>
    /// Liefert zu einem Element Schlüssel und Wert (z.B. für MultidimensionalAverageOverSum).
    /// </summary>
    public delegate void OutputAction<TIn, TKey, TValue>(TIn item, out TKey key, out TValue value);
}
