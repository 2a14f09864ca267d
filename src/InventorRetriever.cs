using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Finkit.ManicTime.Common.Win32.COM;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using ManicTime.Client.Tracker.Win.EventTracking.Publishers.ApplicationTracking.Handlers.DocumentTracking;


namespace Plugins.AutoDeskInventor
{
    [DocumentRetreiver(DocumentCacheOption = DocumentCacheOption.PerApplicationInstance)]
    public class InventorRetriever : DocumentRetreiverBase
    {
        /// <summary>
        /// HRESULT a COM server returns when it is busy and rejects an incoming call;
        /// GetDocumentInfo catches only this code.
        /// </summary>
        private const uint RPC_E_SERVERCALL_RETRYLATER = 0x8001010A;

        /// <summary>
        /// Case-insensitive substring match, so any process whose name contains "Inventor" in any
        /// casing qualifies.
        /// </summary>
        protected override bool CheckForProcess(ApplicationInfo application)
        {
            return application.ProcessName.Contains("Inventor", StringComparison.OrdinalIgnoreCase);
        }

        protected override DocumentInfo GetDocumentInfo(ApplicationInfo application)
        {
            try
            {
                // Every successful lookup overwrites the entry for this window title, including a
                // null result, so a later busy call can fall back to it.
                return _cache[application.WindowTitle] = getInventorInfo();
            }
            catch (COMException ex) when ((uint)ex.ErrorCode == RPC_E_SERVERCALL_RETRYLATER)
            {
                // While Inventor is busy, the last result seen for the same title is reused; a
                // title never seen before yields null.
                return _cache.GetValueOrDefault(application.WindowTitle);
            }
        }


        private DocumentInfo getInventorInfo()
        {
            // Starts as null so the finally block only releases a COM object that was actually
            // obtained.
            dynamic inventor = null;
            try
            {
                inventor = ProcessCOM.TryGetCOMObject("Inventor");
                var activeDoc = ReflectionDynamicWrapperExtension.AsReflectionDynamic(inventor).ActiveDocument;
                var path = ReflectionDynamicWrapperExtension.AsReflectionDynamic(activeDoc).FullFileName;

                // A null or empty path yields null, and the caller caches that null as well.
                if (string.IsNullOrEmpty(path))
                {
                    return null;
                }

                var info = new DocumentInfo();

                info.DocumentName = Path.GetFileName(path);
                info.DocumentPath = path;
                info.DocumentType = "Inventor";

                return info;
            }
            finally
            {
                if (inventor != null)
                {
                    // Runs on every exit path, including exceptions thrown while reading the
                    // document properties.
                    Marshal.ReleaseComObject(inventor);
                }
            }
        }
        /// <summary>
        /// Keyed by window title and shared across calls on this instance.
        /// </summary>
        private readonly Dictionary<string, DocumentInfo> _cache = new Dictionary<string, DocumentInfo>();
    }
}
