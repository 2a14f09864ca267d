/*
 * Registers the plug-in into a new ServiceRegistry and resolves what it put under
 * IDocumentRetreiver. The tests expect an InventorRetriever, and a null document for both an
 * unrelated process name and "Inventor".
 */
using Finkit.ManicTime.Shared.Plugins;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using Xunit;

namespace Plugins.AutoDeskInventor.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// Each call builds its own registry, so tests share no registrations; Resolve throws
        /// KeyNotFoundException if nothing was registered.
        /// </summary>
        private static IDocumentRetreiver Registered()
        {
            var registry = new ServiceRegistry();
            new PluginRegistrator(registry);
            return registry.Resolve<IDocumentRetreiver>();
        }

        [Fact]
        public void RegistersInventorRetriever()
        {
            Assert.IsType<InventorRetriever>(Registered());
        }

        [Theory]
        [InlineData("notepad")]
        [InlineData("Inventor")]
        public void GivesNoDocumentWithoutInventor(string process)
        {
            Assert.Null(Registered().GetDocumentInfo(new ApplicationInfo { ProcessName = process, WindowTitle = "A" }));
        }
    }
}
