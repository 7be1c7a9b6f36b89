/*
 * Holds a priority and label fixed at construction, plus an insertion-ordered list of distinct
 * string entries. An enabled flag latches true once a new entry is added with enable set, and
 * JoinEntries returns the entries as one string.
 */
using System;
using System.Collections.Generic;

internal sealed class SessionState2 {
    private List<String> entries;
    private Int32 priority;
    private String label;
    private Boolean enabled;

    public SessionState2(int priority, String label) {
        this.entries = new List<String>();
        this.SetPriority(priority);
        this.SetLabel(label);
    }

    public Int32 GetPriority() {
        return this.priority;
    }

    private void SetPriority(int value) {
        this.priority = value;
    }

    public String GetLabel() {
        return this.label;
    }

    private void SetLabel(String value) {
        this.label = value;
    }

    public Boolean IsEnabled() {
        return this.enabled;
    }

    private void SetEnabled(Boolean value) {
        this.enabled = value;
    }

    public String JoinEntries() {
        // Entries appear in insertion order, separated by the string from StringTable.fj; an empty
        // list yields an empty string.
        return String.Join(StringTable.fj(51564), this.entries);
    }

    /// <summary>
    /// Duplicates are ignored along with their enable argument, and enabled never returns to false.
    /// Example: adding "a" with false and then "b" with true leaves enabled true.
    /// </summary>
    public void AddEntry(String entry, Boolean enable) {
        if (!this.entries.Contains(entry)) {
            this.entries.Add(entry);
            if (!this.IsEnabled()) {
                this.SetEnabled(enable);
            }
        }
    }
}
