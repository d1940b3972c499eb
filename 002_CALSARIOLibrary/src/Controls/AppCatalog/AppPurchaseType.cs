namespace CALSARIO.Library.Controls.AppCatalog
{
    /// <summary>
    /// Wie eine App im Marketplace erhältlich ist.
    /// </summary>
    public enum AppPurchaseType
    {
        Free,
        Full,
        TrialAndFull
    }
}
