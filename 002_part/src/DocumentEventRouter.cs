/*
 * Collects document-event hookups. wireUpDocumentEvents bundles a document events object with
 * callbacks for saved, opened-or-closed, opened and closed into a DocumentHandlerEntry and stores
 * it in a list owned by the router. Each of the entry's four forwarding methods calls its matching
 * callback only when that callback is set, so any of them may be passed as null.
 */
using System.Collections.Generic;
using EnvDTE;

[global::System.Runtime.InteropServices.ComVisible(false)]
public partial class DocumentEventRouter {
    public delegate bool DocumentPredicate(Document document);
    public delegate bool DocumentSavingHandler(string document, bool wasModified);

    /// <summary>
    /// Keeps each entry reachable for the router's lifetime; nothing removes entries, and every
    /// repeated wiring adds another one.
    /// </summary>
    private List<DocumentHandlerEntry> m_MyAppDocumentEvents;

    public DocumentEventRouter() {
        m_MyAppDocumentEvents = new List<DocumentHandlerEntry>();
    }

    //Wrap the application Event
    /// <summary>
    /// Wire up the Document Events to be handeled.
    /// </summary>
    public void wireUpDocumentEvents(
                       DocumentEvents documentEvents,
                        DocumentEventRouter.DocumentSavingHandler cbDocumentSaved,
                        DocumentEventRouter.DocumentPredicate cbDocumentOpenedOrClosed,
                        DocumentEventRouter.DocumentPredicate cbDocumentOpened,
                        DocumentEventRouter.DocumentPredicate cbDocumentClosed) {

        DocumentHandlerEntry appDocumentEvents = new DocumentHandlerEntry(
                                                     documentEvents,
                                                     cbDocumentSaved,
                                                     cbDocumentOpenedOrClosed,
                                                     cbDocumentOpened,
                                                     cbDocumentClosed);
        m_MyAppDocumentEvents.Add(appDocumentEvents);
    }

    private partial class DocumentHandlerEntry {
        DocumentEvents m_DocumentEvents;
        private DocumentPredicate _cb_DocumentOpenedOrClosed;
        private DocumentSavingHandler _cb_DocumentSaved;
        private DocumentPredicate _cb_DocumentOpened;
        private DocumentPredicate _cb_DocumentClosed;

        /// <summary>
        /// The callback's bool result is discarded here and in the three methods below, so a
        /// callback's return value has no effect on the event.
        /// </summary>
        private void DocumentSaved(string Document, bool WasModified) {

            if (_cb_DocumentSaved != null)
                _cb_DocumentSaved(Document, WasModified);
        }
        private void DocumentOpened(Document document) {

            if (_cb_DocumentOpened != null)
                _cb_DocumentOpened(document);

        }
        private void DocumentClosed(Document document) {

            if (_cb_DocumentClosed != null)
                _cb_DocumentClosed(document);

        }
        private void DocumentOpenedOrClosed(Document document) {

            if (_cb_DocumentOpenedOrClosed != null)
                _cb_DocumentOpenedOrClosed(document);

        }
    }
}
