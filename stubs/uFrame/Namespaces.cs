// Stand-in for the parts of uFrame and its designer (Invert) that the game only imports: the
// namespaces exist, with nothing in them.
namespace uFrame { }
namespace uFrame.Serialization { }
namespace uFrame.Serialization.Surrogates { }
namespace uFrame.MVVM { }
namespace uFrame.MVVM.Services { }
namespace uFrame.MVVM.ViewModels { }
namespace uFrame.MVVM.Bindings { }
namespace uFrame.Kernel.Serialization { }
namespace uFrame.Systems { }
namespace uFrame.Injectio { }
namespace uFrame.Unity { }
namespace uFrame.Unity.MVVM { }
namespace uFrame.Multiplayer { }
namespace uFrame.MessagingSystem { }
namespace uFrame.Logging { }
namespace uFrame.Logic { }
namespace uFrame.Components { }
namespace uFrame.Components.Events { }
namespace uFrame.ECS.Unity.Events { }
namespace uFrame.ECS.Serialization { }
namespace uFrame.ECS.Implementations { }
namespace Invert.Core { }
namespace Invert.Common { }
namespace Invert.Core.GraphDesigner { }
