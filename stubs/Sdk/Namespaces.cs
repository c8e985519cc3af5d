// Stand-in for the SDK namespaces that src/ imports but never uses (ShareSDK, TongAgent, SimpleJSON, Utils).
// A namespace reaches another assembly only through a type in it, hence one empty internal class in each.
namespace cn.sharesdk.unity3d { internal static class Imported { } }
namespace TongAgent { internal static class Imported { } }
namespace TongAgent.Model { internal static class Imported { } }
namespace SimpleJSON { internal static class Imported { } }
namespace Utils { internal static class Imported { } }
