// Plays the host: registers the plug-in and asks it for a document.
#:project ../src/Plugins.AutoDeskInventor.csproj
using Finkit.ManicTime.Shared.Plugins;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;

var registry = new ServiceRegistry();
new Plugins.AutoDeskInventor.PluginRegistrator(registry);
var document = registry.Resolve<IDocumentRetreiver>()
    .GetDocumentInfo(new ApplicationInfo { ProcessName = args[0], WindowTitle = args[1] });
Console.WriteLine(document == null ? "no document"
    : $"{document.DocumentType} {document.DocumentName} {document.DocumentPath}");
