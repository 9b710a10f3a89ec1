/* Part of the stand-in for the Unity engine: one internal placeholder type in each namespace that the
   game only imports, so that its `using` directives compile. */
namespace UnityEngine.SceneManagement { internal static class Placeholder { } }
namespace UnityEngine.Advertisements { internal static class Placeholder { } }
namespace UnityEngine.UI.Extensions { internal static class Placeholder { } }
namespace Tayx.Graphy { internal static class Placeholder { } }
namespace PathologicalGames { internal static class Placeholder { } }
namespace GALROLIA { internal static class Placeholder { } }
