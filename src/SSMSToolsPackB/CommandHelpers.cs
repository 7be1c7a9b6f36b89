using System.Collections.Generic;
using EnvDTE;

/// <summary>
/// Forwards the host's document events to the given delegates. Each events object is kept, because
/// the host stops raising its events once it is collected.
/// </summary>
public class CommandHelpers
{
    public delegate bool DocumentEventCallback(string documentPath, bool readOnly);

    public delegate bool DocumentEventAction(Document document);

    private List<DocumentEvents> advised = new List<DocumentEvents>();

    /// <summary>
    /// A null delegate leaves its event unhooked.
    /// </summary>
    public void Advise(DocumentEvents documentEvents, DocumentEventCallback opening, DocumentEventAction opened, DocumentEventAction closing, DocumentEventAction saved)
    {
        if (opening != null)
            documentEvents.DocumentOpening += (documentPath, readOnly) => opening(documentPath, readOnly);
        if (opened != null)
            documentEvents.DocumentOpened += document => opened(document);
        if (closing != null)
            documentEvents.DocumentClosing += document => closing(document);
        if (saved != null)
            documentEvents.DocumentSaved += document => saved(document);
        advised.Add(documentEvents);
    }
}
