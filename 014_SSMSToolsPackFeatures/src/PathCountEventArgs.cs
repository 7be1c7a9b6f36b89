/*
 * Event data holding a path string and an integer count, both set once by the constructor through
 * private setters, so handlers can only read them.
 */
using System;

internal sealed class PathCountEventArgs : EventArgs {
    private string path;
    private int count;

    internal PathCountEventArgs(string path, int count) {
        this.SetPath(path);
        this.SetCount(count);
    }

    internal string GetPath() {
        return path;
    }

    private void SetPath(string value) {
        path = value;
    }

    internal int GetCount() {
        return count;
    }

    private void SetCount(int value) {
        count = value;
    }
}
