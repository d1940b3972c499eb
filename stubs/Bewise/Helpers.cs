// Stand-in for Bewise.Phone's Helpers.Colors namespace: imported by the library, no type of it used.
namespace Bewise.Phone.Helpers.Colors { internal class ColorsNamespace { } }
