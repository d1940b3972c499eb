namespace CALSARIO.Library.Collections
{
    /// <summary>
    /// Menge ohne doppelte Einträge (Add, Contains, Clear); die des Frameworks leistet genau das.
    /// </summary>
    public class HashSet<T> : System.Collections.Generic.HashSet<T>
    {
    }
}
