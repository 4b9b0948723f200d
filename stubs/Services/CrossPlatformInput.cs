// Stands in for Unity Standard Assets' CrossPlatformInput, which ManuPanelScript names in a
// `using` but never calls. A namespace reaches another assembly only through a public type in it,
// so this placeholder is the namespace's only content.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class NamespacePlaceholder { }
}
