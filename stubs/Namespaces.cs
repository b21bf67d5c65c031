// Stand-in for namespaces that the scripts import but use nothing from (DOTween, 2dxFX, the notice SDK, LitJson,
// MiniJSON, Unity Ads, Unity UI, Stan's models, GMCore, Global_var). Each holds one internal anchor type so that
// the namespace exists for the using lines.
namespace DG.Tweening { internal static class NamespaceAnchor { } }
namespace _2dxFX { internal static class NamespaceAnchor { } }
namespace com.becomeInteractive.Notice { internal static class NamespaceAnchor { } }
namespace LitJson { internal static class NamespaceAnchor { } }
namespace MiniJSON { internal static class NamespaceAnchor { } }
namespace UnityEngine.Advertisements { internal static class NamespaceAnchor { } }
namespace UnityEngine.UI { internal static class NamespaceAnchor { } }
namespace SA.Common.Models { internal static class NamespaceAnchor { } }
namespace GMCore.Common { internal static class NamespaceAnchor { } }
namespace Global_var { internal static class NamespaceAnchor { } }
