// Stand-in for Silverlight's System.Windows.Media.Effects namespace: imported by the library, no type of it used.
namespace System.Windows.Media.Effects { internal class EffectsNamespace { } }
