// Stands in for the PathologicalGames plugin (PoolManager), which HitBoxBehavior names in a
// `using` but never calls. A namespace reaches another assembly only through a public type in it,
// so this placeholder is the namespace's only content.
namespace PathologicalGames
{
    public static class NamespacePlaceholder { }
}
