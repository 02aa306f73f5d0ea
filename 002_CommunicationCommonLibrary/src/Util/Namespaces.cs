// Namespaces that some files import but from which nothing is used; they hold no types.
namespace CommunicationCommonLibrary.Event { }
namespace CommunicationCommonLibrary.Misc { }
namespace CommunicationCommonLibrary.Attributes { }
namespace CommunicationCommonLibrary.Configuration { }
namespace CommunicationCommonLibrary.AppResx { }
namespace CommunicationCommonLibrary.Util.Extensions { }
