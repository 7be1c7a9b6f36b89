using System;
using System.Drawing;

/// <summary>
/// One logged query, as the history feature fills it (LogActiveQuery): a, when it ran; b, the
/// query window's title; c, the query text; d, the Windows user who ran it; e, the machine and the
/// connection (server and database) joined into one text; f, the window's colour. The file and
/// database writers read the same fields under their names.
/// </summary>
public struct ActionLogEntry
{
    public DateTime a;

    public string b;

    public string c;

    public string d;

    public string e;

    public Color f;

    /// <summary>The query window's title: the file writer keeps one file per window and day.</summary>
    public string SequenceId
    {
        get { return this.b; }
    }

    public DateTime TimeStarted
    {
        get { return this.a; }
    }

    public DateTime EventArgs
    {
        get { return this.a; }
    }

    public string Script
    {
        get { return this.c; }
    }

    public string Root
    {
        get { return this.c; }
    }

    public string Features
    {
        get { return this.d; }
    }

    /// <summary>The entry holds the machine, server and database as one text (e).</summary>
    public string ServerName
    {
        get { return this.e; }
    }

    public string DatabaseName
    {
        get { return this.e; }
    }

    public string ConnectionString
    {
        get { return this.e; }
    }
}
